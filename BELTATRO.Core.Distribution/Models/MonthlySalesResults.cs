// 월별 매출 실적
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 월별 매출 실적
    /// </summary>
    public class MonthlySalesResults : Classes.DomainObject
    {
        /// <summary>
        /// Year and month are plain ints with no range check; a month outside 1 to 12 is stored as
        /// given.
        /// </summary>
        private int _salesYear;
        public int SalesYear { get => _salesYear; set { _salesYear = value; OnPropertyChanged("SalesYear"); } }

        private int _salesMonth;
        public int SalesMonth { get => _salesMonth; set { _salesMonth = value; OnPropertyChanged("SalesMonth"); } }

        /// <summary>
        /// The sales amount for that year and month, as a double.
        /// </summary>
        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }
    }
}
