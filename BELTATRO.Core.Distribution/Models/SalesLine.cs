/*
 * Holds one sales order item and keeps its amounts in step with what is entered. Setting Qty or
 * UnitPrice stores the value, notifies for it, and then calls CalculatePrice, which writes
 * TotalPrice and TotalTax through their own setters so each also notifies. SalesLineForInvoice and
 * SalesLineForShipping derive from this class and share that behaviour.
 */
using BELTATRO.Core.Codes;
using System;

// 수주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 수주 품목. Entering Qty or UnitPrice recomputes TotalPrice (Qty × UnitPrice) and TotalTax
    /// (10% of it).
    /// </summary>
    public class SalesLine : Classes.DomainObject
    {
        private int _salesLineID;
        public int SalesLineID { get => _salesLineID; set { _salesLineID = value; OnPropertyChanged("SalesLineID"); } }

        private Code _salesStatus;
        public Code SalesStatus { get => _salesStatus; set { _salesStatus = value; OnPropertyChanged("SalesStatus"); } }

        private Product _item;
        public Product Item { get => _item; set { _item = value; OnPropertyChanged("Item"); } }

        private Code _itemType;
        public Code ItemType { get => _itemType; set { _itemType = value; OnPropertyChanged("ItemType"); } }

        private double _qty;
        /// <summary>
        /// The Qty notification goes out before CalculatePrice runs, so a listener on Qty still
        /// reads the old TotalPrice and TotalTax at that moment.
        /// </summary>
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); CalculatePrice(); } }

        private Code _uom;
        public Code UOM { get => _uom; set { _uom = value; OnPropertyChanged("UOM"); } }

        private double _backOrderQty;
        public double BackOrderQty { get => _backOrderQty; set { _backOrderQty = value; OnPropertyChanged("BackOrderQty"); } }

        private double _unitPrice;
        public double UnitPrice { get => _unitPrice; set { _unitPrice = value; OnPropertyChanged("UnitPrice"); CalculatePrice(); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        /// <summary>
        /// Assigning TotalTax or TotalPrice directly does not run CalculatePrice, and a later Qty
        /// or UnitPrice change overwrites such a value.
        /// </summary>
        private double _totalTax;
        public double TotalTax { get => _totalTax; set { _totalTax = value; OnPropertyChanged("TotalTax"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private ShippingInfo _shippingInfo;
        public ShippingInfo ShippingInfo { get => _shippingInfo; set { _shippingInfo = value; OnPropertyChanged("ShippingInfo"); } }

        private Code _invoiceStatus;
        public Code InvoiceStatus { get => _invoiceStatus; set { _invoiceStatus = value; OnPropertyChanged("InvoiceStatus"); } }

        private DateTime? _expectedShippingDate;
        public DateTime? ExpectedShippingDate { get => _expectedShippingDate; set { _expectedShippingDate = value; OnPropertyChanged("ExpectedShippingDate"); } }

        private void CalculatePrice()
        {
            // Example: Qty 3 and UnitPrice 1,500 give TotalPrice 4,500 and TotalTax 450, and a
            // zero Qty gives zero for both. TotalPrice is set first because the tax line reads it
            // back. Currency plays no part in the sum.
            TotalPrice = Qty * UnitPrice;
            TotalTax = TotalPrice / 10;
        }
    }
}
