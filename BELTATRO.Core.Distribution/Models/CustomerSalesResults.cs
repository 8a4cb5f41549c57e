// 고객별 매출 실적
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 고객별 매출 실적
    /// </summary>
    public class CustomerSalesResults : Classes.DomainObject
    {
        /// <summary>
        /// Pairs one customer with a sales total. Nothing here sums anything, so TotalPrice is
        /// whatever the loader sets.
        /// </summary>
        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }
    }
}
