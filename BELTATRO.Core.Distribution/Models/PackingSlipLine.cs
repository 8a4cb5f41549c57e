/*
 * Links a sales line and a picking list line to a shipped quantity and its inventory transaction
 * lines, each setter raising a change notification.
 */
using System.Collections.ObjectModel;

// 출고 전표 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 출고 전표 품목
    /// </summary>
    public class PackingSlipLine : Classes.DomainObject
    {
        private SalesLine _salesLine;
        public SalesLine SalesLine { get => _salesLine; set { _salesLine = value; OnPropertyChanged("SalesLine"); } }

        private PickingListLine _pickingListLine;
        public PickingListLine PickingListLine { get => _pickingListLine; set { _pickingListLine = value; OnPropertyChanged("PickingListLine"); } }

        private double _qty;
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }

        private ObservableCollection<InventTransLine> _listOfInventTransLine;
        public ObservableCollection<InventTransLine> ListOfInventTransLine
        {
            // Created empty on first read, so callers always get a collection; this lazy creation
            // raises no change notification, and a null assigned through the setter is replaced by
            // a new empty list on the next read.
            get { if (_listOfInventTransLine == null) _listOfInventTransLine = new ObservableCollection<InventTransLine>(); return _listOfInventTransLine; }
            set { _listOfInventTransLine = value; OnPropertyChanged("ListOfInventTransLine"); }
        }
    }
}
