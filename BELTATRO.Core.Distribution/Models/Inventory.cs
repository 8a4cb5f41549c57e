/*
 * Represents one stock record that holds a product, lot and location together with the current
 * quantity, issue and receipt quantities, and an item type code. Every setter stores the value and
 * calls the inherited OnPropertyChanged with the property name.
 */
using BELTATRO.Core.Codes;

// 제품재고
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 제품재고
    /// </summary>
    public class Inventory : Classes.DomainObject
    {
        private int _inventoryID;
        public int InventoryID { get => _inventoryID; set { _inventoryID = value; OnPropertyChanged("InventoryID"); } }

        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        private Lot _lot;
        public Lot Lot { get => _lot; set { _lot = value; OnPropertyChanged("Lot"); } }

        private Location _location;
        public Location Location { get => _location; set { _location = value; OnPropertyChanged("Location"); } }

        private double _qty;
        /// <summary>
        /// Qty, IssueQty and ReceiptQty are stored separately, and nothing here computes one from
        /// the others.
        /// </summary>
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }

        private double _issueQty;
        public double IssueQty { get => _issueQty; set { _issueQty = value; OnPropertyChanged("IssueQty"); } }

        private double _receiptQty;
        public double ReceiptQty { get => _receiptQty; set { _receiptQty = value; OnPropertyChanged("ReceiptQty"); } }

        private int _purchaseOrderLineID;
        /// <summary>
        /// PurchaseOrderLineID and SalesLineID are plain ints rather than object references, and
        /// they read as 0 until assigned.
        /// </summary>
        public int PurchaseOrderLineID { get => _purchaseOrderLineID; set { _purchaseOrderLineID = value; OnPropertyChanged("PurchaseOrderLineID"); } }

        private int _salesLineID;
        public int SalesLineID { get => _salesLineID; set { _salesLineID = value; OnPropertyChanged("SalesLineID"); } }

        private string _color;
        public string Color { get => _color; set { _color = value; OnPropertyChanged("Color"); } }

        private Code _itemType;
        public Code ItemType { get => _itemType; set { _itemType = value; OnPropertyChanged("ItemType"); } }
    }
}
