/*
 * One received line of a purchase order: it repeats the order line's product, unit, quantity and
 * prices, and adds the quantity received, the back order quantity, the target location and the
 * lot, with IDs linking the inventory transaction and its line. Each setter raises a change
 * notification with the property's name.
 */
using BELTATRO.Core.Codes;

// 구매 입고 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 구매 입고 품목
    /// </summary>
    public class PurchaseReceiptLine : Classes.DomainObject
    {
        private int _purchaseOrderLineID;
        public int PurchaseOrderLineID { get => _purchaseOrderLineID; set { _purchaseOrderLineID = value; OnPropertyChanged("PurchaseOrderLineID"); } }

        private int _inventTransID;
        public int InventTransID { get => _inventTransID; set { _inventTransID = value; OnPropertyChanged("InventTransID"); } }

        private int _inventTransLineID;
        public int InventTransLineID { get => _inventTransLineID; set { _inventTransLineID = value; OnPropertyChanged("InventTransLineID"); } }

        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        private Code _uom;
        public Code UOM { get => _uom; set { _uom = value; OnPropertyChanged("UOM"); } }

        private double _orderQty;
        public double OrderQty { get => _orderQty; set { _orderQty = value; OnPropertyChanged("OrderQty"); } }

        private double _unitPrice;
        public double UnitPrice { get => _unitPrice; set { _unitPrice = value; OnPropertyChanged("UnitPrice"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        /// <summary>
        /// Unlike in PurchaseOrderLine, SupplyPrice, Vat and TotalPrice are plain stored values; no
        /// setter here recomputes them from quantity or price.
        /// </summary>
        private double _supplyPrice;
        public double SupplyPrice { get => _supplyPrice; set { _supplyPrice = value; OnPropertyChanged("SupplyPrice"); } }

        private double _vat;
        public double Vat { get => _vat; set { _vat = value; OnPropertyChanged("Vat"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        /// <summary>
        /// BackOrderQty, ReceiptQty and OrderQty are stored independently; nothing here derives one
        /// from the others or checks that receipts stay within the order.
        /// </summary>
        private double _backOrderQty;
        public double BackOrderQty { get => _backOrderQty; set { _backOrderQty = value; OnPropertyChanged("BackOrderQty"); } }

        private double _receiptQty;
        public double ReceiptQty { get => _receiptQty; set { _receiptQty = value; OnPropertyChanged("ReceiptQty"); } }

        /// <summary>
        /// Location and lot may be null; this class does not require them.
        /// </summary>
        private Location _locationTo;
        public Location LocationTo { get => _locationTo; set { _locationTo = value; OnPropertyChanged("LocationTo"); } }

        private Lot _lot;
        public Lot Lot { get => _lot; set { _lot = value; OnPropertyChanged("Lot"); } }
    }
}
