/*
 * Holds the header of a picking list: its ID, the sales order it is drawn from, a transaction
 * date, a status code and the observable collection of its lines. Each setter stores the value and
 * then raises OnPropertyChanged with the property's name, and none of them reads or changes
 * Action.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Models
{
    public class PickingList : DomainObject, INotifyPropertyChanged
    {
        private int _pickingListID;
        private SalesOrder _salesOrder;
        private DateTime _transactionDate;
        private Code _status;
        private ObservableCollection<PickingListLine> _istOfPickingListLines;

        public int PickingListID
        {
            get { return _pickingListID; }
            set { _pickingListID = value; OnPropertyChanged("PickingListID"); }
        }

        public SalesOrder SalesOrder
        {
            get { return _salesOrder; }
            set { _salesOrder = value; OnPropertyChanged("SalesOrder"); }
        }

        public DateTime TransactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; OnPropertyChanged("TransactionDate"); }
        }

        public Code Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        /// <summary>
        /// No collection is created here, so this stays null until a caller assigns one. Adding or
        /// removing lines raises the collection's own events, not a notification for this property.
        /// </summary>
        public ObservableCollection<PickingListLine> ListOfPickingListLines
        {
            get { return _istOfPickingListLines; }
            set { _istOfPickingListLines = value; OnPropertyChanged("ListOfPickingListLines"); }
        }
    }
}
