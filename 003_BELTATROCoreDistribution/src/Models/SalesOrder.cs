using System.Collections.ObjectModel;

// 수주
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 수주
    /// </summary>
    public class SalesOrder : Classes.DomainObject
    {
        private int _salesOrderID;
        public int SalesOrderID { get => _salesOrderID; set { _salesOrderID = value; OnPropertyChanged("SalesOrderID"); } }

        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private ObservableCollection<SalesLine> _salesLines;
        public ObservableCollection<SalesLine> SalesLines
        {
            get { if (_salesLines == null) _salesLines = new ObservableCollection<SalesLine>(); return _salesLines; }
            set { _salesLines = value; OnPropertyChanged("SalesLines"); }
        }
    }
}
