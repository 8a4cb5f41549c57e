/*
 * Receipt header that joins a purchase order's number, vendor and order date with the inventory
 * transaction that records the receipt, its type code and date, plus the receipt lines. Each
 * setter raises a change notification with the property's name.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;

// 구매 입고
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 구매 입고
    /// </summary>
    public class PurchaseReceipt : Classes.DomainObject
    {
        private int _purchaseOrderID;
        public int PurchaseOrderID { get => _purchaseOrderID; set { _purchaseOrderID = value; OnPropertyChanged("PurchaseOrderID"); } }

        private string _purchaseOrderNumber;
        public string PurchaseOrderNumber { get => _purchaseOrderNumber; set { _purchaseOrderNumber = value; OnPropertyChanged("PurchaseOrderNumber"); } }

        private Vendor _vendor;
        public Vendor Vendor { get => _vendor; set { _vendor = value; OnPropertyChanged("Vendor"); } }

        /// <summary>
        /// Not nullable here, unlike PurchaseOrder.OrderedDate, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _orderedDate;
        public DateTime OrderedDate { get => _orderedDate; set { _orderedDate = value; OnPropertyChanged("OrderedDate"); } }

        /// <summary>
        /// Refers to the inventory transaction by ID; the lines carry their own InventTransID,
        /// which no code here compares with this one.
        /// </summary>
        private int _inventTransID;
        public int InventTransID { get => _inventTransID; set { _inventTransID = value; OnPropertyChanged("InventTransID"); } }

        private Code _transactionType;
        public Code TransactionType { get => _transactionType; set { _transactionType = value; OnPropertyChanged("TransactionType"); } }

        private DateTime _transactionDate;
        public DateTime TransactionDate { get => _transactionDate; set { _transactionDate = value; OnPropertyChanged("TransactionDate"); } }

        private ObservableCollection<PurchaseReceiptLine> _purchaseReceiptLine;
        public ObservableCollection<PurchaseReceiptLine> PurchaseReceiptLine
        {
            // Created empty on first read, with no notification; assigning null yields a new empty
            // collection on the next read.
            get { if (_purchaseReceiptLine == null) _purchaseReceiptLine = new ObservableCollection<PurchaseReceiptLine>(); return _purchaseReceiptLine; }
            set { _purchaseReceiptLine = value; OnPropertyChanged("PurchaseReceiptLine"); }
        }
    }
}
