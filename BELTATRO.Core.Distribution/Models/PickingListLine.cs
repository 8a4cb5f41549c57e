/*
 * Holds one line of a picking list: the sales line it serves, a status code, the requested and
 * on-hand quantities and a text of inventory details. PickingListID is a plain number, not a
 * reference back to the owning PickingList object.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using System;
namespace BELTATRO.Core.Distribution.Models
{
    public class PickingListLine : DomainObject
    {
        private int _pickingListLineID;
        private int _pickingListID;
        private SalesLine _salesLine;
        private Code _status;
        private double _requestedQty;
        private double _onHandQty;
        private string _inventoryDetails;

        public int PickingListLineID
        {
            get { return _pickingListLineID; }
            set { _pickingListLineID = value; OnPropertyChanged("PickingListLineID"); }
        }

        public int PickingListID
        {
            get { return _pickingListID; }
            set { _pickingListID = value; OnPropertyChanged("PickingListID"); }
        }

        public SalesLine SalesLine
        {
            get { return _salesLine; }
            set { _salesLine = value; OnPropertyChanged("SalesLine"); }
        }

        public Code Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        public double RequestedQty
        {
            get { return _requestedQty; }
            set { _requestedQty = value; OnPropertyChanged("RequestedQty"); }
        }

        public double OnHandQty
        {
            get { return _onHandQty; }
            set 
            {
                _onHandQty = value;

                if (IsInitialized && Action != ListAction.I)
                    Action = ListAction.U;

                OnPropertyChanged("OnHandQty"); 
            }
        }

        public string InventoryDetails
        {
            get { return _inventoryDetails; }
            set { _inventoryDetails = value; OnPropertyChanged("InventoryDetails"); }
        }
    }
}
