/*
 * A purchase order line whose quantity and unit price edits feed the stored price fields.
 */
using BELTATRO.Core.Codes;

// 발주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 발주 품목. Entering Qty or UnitPrice recomputes SupplyPrice (Qty × UnitPrice) and Vat (10% of
    /// it); TotalPrice is always SupplyPrice + Vat.
    /// </summary>
    public class PurchaseOrderLine : Classes.DomainObject
    {
        private int _purchaseOrderLineID;
        public int PurchaseOrderLineID { get => _purchaseOrderLineID; set { _purchaseOrderLineID = value; OnPropertyChanged("PurchaseOrderLineID"); } }

        private int _purchaseOrderID;
        public int PurchaseOrderID { get => _purchaseOrderID; set { _purchaseOrderID = value; OnPropertyChanged("PurchaseOrderID"); } }

        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        private double _qty;
        /// <summary>
        /// Qty's notification is raised before the prices are recomputed; setting Qty while
        /// UnitPrice is still 0 makes SupplyPrice and Vat 0 until UnitPrice is set.
        /// </summary>
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); CalculatePrice(); } }

        private Code _uom;
        public Code UOM { get => _uom; set { _uom = value; OnPropertyChanged("UOM"); } }

        private double _unitPrice;
        public double UnitPrice { get => _unitPrice; set { _unitPrice = value; OnPropertyChanged("UnitPrice"); CalculatePrice(); } }

        private double _supplyPrice;
        /// <summary>
        /// Setting SupplyPrice directly does not update Vat; a later change of Qty or UnitPrice
        /// overwrites both stored values.
        /// </summary>
        public double SupplyPrice { get => _supplyPrice; set { _supplyPrice = value; OnPropertyChanged("SupplyPrice"); OnPropertyChanged("TotalPrice"); } }

        private double _vat;
        public double Vat { get => _vat; set { _vat = value; OnPropertyChanged("Vat"); OnPropertyChanged("TotalPrice"); } }

        public double TotalPrice => SupplyPrice + Vat;

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        private Code _purchaseStatus;
        public Code PurchaseStatus { get => _purchaseStatus; set { _purchaseStatus = value; OnPropertyChanged("PurchaseStatus"); } }

        /// <summary>
        /// Example: Qty 3 and UnitPrice 1500 give SupplyPrice 4500 and Vat 450, so TotalPrice is
        /// 4950; nothing is rounded, so a SupplyPrice of 4505 gives a Vat of 450.5.
        /// </summary>
        private void CalculatePrice()
        {
            SupplyPrice = Qty * UnitPrice;
            // Reads SupplyPrice just after it was assigned, so this line must stay after the one
            // above.
            Vat = SupplyPrice / 10;
        }
    }
}
