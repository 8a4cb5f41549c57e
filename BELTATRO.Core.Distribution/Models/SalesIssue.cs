/*
 * Holds one issue of goods against a sales order, together with its SalesIssueLine items. The
 * order is carried as copied values (SalesOrderID, SalesOrderNumber and OrderedDate), not as a
 * SalesOrder reference. Changes to the order therefore do not reach an issue that was already
 * built.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;

// 판매 출고
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 판매 출고
    /// </summary>
    public class SalesIssue : Classes.DomainObject
    {
        private int _salesOrderID;
        public int SalesOrderID { get => _salesOrderID; set { _salesOrderID = value; OnPropertyChanged("SalesOrderID"); } }

        private string _salesOrderNumber;
        public string SalesOrderNumber { get => _salesOrderNumber; set { _salesOrderNumber = value; OnPropertyChanged("SalesOrderNumber"); } }

        private DateTime _orderedDate;
        public DateTime OrderedDate { get => _orderedDate; set { _orderedDate = value; OnPropertyChanged("OrderedDate"); } }

        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private Code _transactionType;
        public Code TransactionType { get => _transactionType; set { _transactionType = value; OnPropertyChanged("TransactionType"); } }

        /// <summary>
        /// TransactionDate and OrderedDate are non-nullable, so an unset one reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _transactionDate;
        public DateTime TransactionDate { get => _transactionDate; set { _transactionDate = value; OnPropertyChanged("TransactionDate"); } }

        private Code _inventReason;
        public Code InventReason { get => _inventReason; set { _inventReason = value; OnPropertyChanged("InventReason"); } }

        private ObservableCollection<SalesIssueLine> _salesIssueLine;
        public ObservableCollection<SalesIssueLine> SalesIssueLine
        {
            // The getter makes an empty collection on first read or after null was set, so it
            // never returns null. That creation does not call OnPropertyChanged.
            get { if (_salesIssueLine == null) _salesIssueLine = new ObservableCollection<SalesIssueLine>(); return _salesIssueLine; }
            set { _salesIssueLine = value; OnPropertyChanged("SalesIssueLine"); }
        }
    }
}
