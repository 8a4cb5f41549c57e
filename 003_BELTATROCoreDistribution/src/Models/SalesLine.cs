// 수주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 수주 품목
    /// </summary>
    public class SalesLine : Classes.DomainObject
    {
        private int _salesLineID;
        public int SalesLineID { get => _salesLineID; set { _salesLineID = value; OnPropertyChanged("SalesLineID"); } }

        private Product _item;
        public Product Item { get => _item; set { _item = value; OnPropertyChanged("Item"); } }

        private double _backOrderQty;
        public double BackOrderQty { get => _backOrderQty; set { _backOrderQty = value; OnPropertyChanged("BackOrderQty"); } }
    }
}
