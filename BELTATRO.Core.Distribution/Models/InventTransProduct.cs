/*
 * Records one inventory transaction for a product and lot: its type, date, quantity and reason,
 * the customer or vendor involved, and the locations it moves between. Each setter stores the
 * value and calls OnPropertyChanged.
 */
using BELTATRO.Core.Codes;
using System;

// 제품별 재고 거래
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 제품별 재고 거래
    /// </summary>
    public class InventTransProduct : Classes.DomainObject
    {
        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        private Lot _lot;
        public Lot Lot { get => _lot; set { _lot = value; OnPropertyChanged("Lot"); } }

        private Code _transactionType;
        public Code TransactionType { get => _transactionType; set { _transactionType = value; OnPropertyChanged("TransactionType"); } }

        /// <summary>
        /// There are slots for both a Customer and a Vendor. The class enforces neither of them,
        /// nor which one goes with which TransactionType.
        /// </summary>
        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private Vendor _vendor;
        public Vendor Vendor { get => _vendor; set { _vendor = value; OnPropertyChanged("Vendor"); } }

        private DateTime _transactionDate;
        public DateTime TransactionDate { get => _transactionDate; set { _transactionDate = value; OnPropertyChanged("TransactionDate"); } }

        private Location _locationFrom;
        /// <summary>
        /// LocationFrom and LocationTo are independent of each other; either may be null, and
        /// nothing checks that they differ.
        /// </summary>
        public Location LocationFrom { get => _locationFrom; set { _locationFrom = value; OnPropertyChanged("LocationFrom"); } }

        private Location _locationTo;
        public Location LocationTo { get => _locationTo; set { _locationTo = value; OnPropertyChanged("LocationTo"); } }

        private double _qty;
        /// <summary>
        /// Qty is a double with no sign or range check.
        /// </summary>
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }

        private Code _inventReason;
        public Code InventReason { get => _inventReason; set { _inventReason = value; OnPropertyChanged("InventReason"); } }
    }
}
