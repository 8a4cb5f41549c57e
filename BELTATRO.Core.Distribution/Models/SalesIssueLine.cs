/*
 * Holds one issued item: its product, unit of measure, item type and three quantities.
 */
using BELTATRO.Core.Codes;

// 판매 출고 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 판매 출고 품목
    /// </summary>
    public class SalesIssueLine : Classes.DomainObject
    {
        /// <summary>
        /// SalesLineID uses the same key name as SalesLine but holds only the number, not a
        /// SalesLine reference.
        /// </summary>
        private int _salesLineID;
        public int SalesLineID { get => _salesLineID; set { _salesLineID = value; OnPropertyChanged("SalesLineID"); } }

        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        private Code _uom;
        public Code UOM { get => _uom; set { _uom = value; OnPropertyChanged("UOM"); } }

        private Code _itemType;
        public Code ItemType { get => _itemType; set { _itemType = value; OnPropertyChanged("ItemType"); } }

        /// <summary>
        /// OrderQty, BackOrderQty and Qty are stored independently. Nothing here derives one from
        /// the others or checks that Qty stays within OrderQty.
        /// </summary>
        private double _orderQty;
        public double OrderQty { get => _orderQty; set { _orderQty = value; OnPropertyChanged("OrderQty"); } }

        private double _backOrderQty;
        public double BackOrderQty { get => _backOrderQty; set { _backOrderQty = value; OnPropertyChanged("BackOrderQty"); } }

        private double _qty;
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }
    }
}
