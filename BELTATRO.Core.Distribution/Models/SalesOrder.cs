/*
 * Holds one sales order: its numbers, customer, dates, terms, status codes and totals, plus five
 * list collections. Lines point at entries of ShippingInfos through SalesLine.ShippingInfo, and
 * each process attribute points at a line through SalesLineProcessAttribute.SalesLine. Removing a
 * line or a consignee from one collection leaves those references in place unless the caller
 * clears them. TotalPrice and TotalTax are stored as set, and nothing here sums them from
 * SalesLines.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Models;
using System;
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

        /// <summary>
        /// SalesIssue copies SalesOrderID and SalesOrderNumber instead of referencing the order, so
        /// changing them here does not update an issue that was already built.
        /// </summary>
        private string _salesOrderNumber;
        public string SalesOrderNumber { get => _salesOrderNumber; set { _salesOrderNumber = value; OnPropertyChanged("SalesOrderNumber"); } }

        private string _customerOrderNumber;
        public string CustomerOrderNumber { get => _customerOrderNumber; set { _customerOrderNumber = value; OnPropertyChanged("CustomerOrderNumber"); } }

        /// <summary>
        /// OriginalOrderID holds a plain number, not a SalesOrder reference, and null means none is
        /// set.
        /// </summary>
        private int? _originalOrderID;
        public int? OriginalOrderID { get => _originalOrderID; set { _originalOrderID = value; OnPropertyChanged("OriginalOrderID"); } }

        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        /// <summary>
        /// OrderedDate is non-nullable and reads as DateTime.MinValue until set. The other dates
        /// below are nullable and stay null until set.
        /// </summary>
        private DateTime _orderedDate;
        public DateTime OrderedDate { get => _orderedDate; set { _orderedDate = value; OnPropertyChanged("OrderedDate"); } }

        private DateTime? _requestedDeliveryDate;
        public DateTime? RequestedDeliveryDate { get => _requestedDeliveryDate; set { _requestedDeliveryDate = value; OnPropertyChanged("RequestedDeliveryDate"); } }

        private Code _salesType;
        public Code SalesType { get => _salesType; set { _salesType = value; OnPropertyChanged("SalesType"); } }

        private Code _salesStatus;
        public Code SalesStatus { get => _salesStatus; set { _salesStatus = value; OnPropertyChanged("SalesStatus"); } }

        private Code _cancelReason;
        public Code CancelReason { get => _cancelReason; set { _cancelReason = value; OnPropertyChanged("CancelReason"); } }

        private Code _paymentTerms;
        public Code PaymentTerms { get => _paymentTerms; set { _paymentTerms = value; OnPropertyChanged("PaymentTerms"); } }

        private Code _paymentMethod;
        public Code PaymentMethod { get => _paymentMethod; set { _paymentMethod = value; OnPropertyChanged("PaymentMethod"); } }

        /// <summary>
        /// Taxable is a stored flag only. SalesLine.CalculatePrice adds a tenth as tax whatever
        /// this value is, and TotalTax here is not derived from it.
        /// </summary>
        private bool _taxable;
        public bool Taxable { get => _taxable; set { _taxable = value; OnPropertyChanged("Taxable"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private double _totalTax;
        public double TotalTax { get => _totalTax; set { _totalTax = value; OnPropertyChanged("TotalTax"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        private Code _deliveryMethod;
        public Code DeliveryMethod { get => _deliveryMethod; set { _deliveryMethod = value; OnPropertyChanged("DeliveryMethod"); } }

        /// <summary>
        /// ExpectedShippingDate also exists on each SalesLine, and nothing here copies one to the
        /// other.
        /// </summary>
        private DateTime? _expectedShippingDate;
        public DateTime? ExpectedShippingDate { get => _expectedShippingDate; set { _expectedShippingDate = value; OnPropertyChanged("ExpectedShippingDate"); } }

        private DateTime? _deliveredDate;
        public DateTime? DeliveredDate { get => _deliveredDate; set { _deliveredDate = value; OnPropertyChanged("DeliveredDate"); } }

        private ObservableCollection<SalesLine> _salesLines;
        public ObservableCollection<SalesLine> SalesLines
        {
            // Each collection getter below makes an empty collection on first read or after null
            // was set, so callers may add items without a null check. This lazy creation does not
            // call OnPropertyChanged.
            get { if (_salesLines == null) _salesLines = new ObservableCollection<SalesLine>(); return _salesLines; }
            set { _salesLines = value; OnPropertyChanged("SalesLines"); }
        }

        private ObservableCollection<SalesContact> _salesContacts;
        public ObservableCollection<SalesContact> SalesContacts
        {
            get { if (_salesContacts == null) _salesContacts = new ObservableCollection<SalesContact>(); return _salesContacts; }
            set { _salesContacts = value; OnPropertyChanged("SalesContacts"); }
        }

        /// <summary>
        /// A line stores the ShippingInfo object itself, so editing an entry of this collection
        /// changes what every line holding that same object shows.
        /// </summary>
        private ObservableCollection<ShippingInfo> _shippingInfos;
        public ObservableCollection<ShippingInfo> ShippingInfos
        {
            get { if (_shippingInfos == null) _shippingInfos = new ObservableCollection<ShippingInfo>(); return _shippingInfos; }
            set { _shippingInfos = value; OnPropertyChanged("ShippingInfos"); }
        }

        private ObservableCollection<FileAttach> _fileAttachList;
        public ObservableCollection<FileAttach> FileAttachList
        {
            get { if (_fileAttachList == null) _fileAttachList = new ObservableCollection<FileAttach>(); return _fileAttachList; }
            set { _fileAttachList = value; OnPropertyChanged("FileAttachList"); }
        }

        /// <summary>
        /// The wood pattern, label text and notes of the lines, saved with the order.
        /// </summary>
        private ObservableCollection<SalesLineProcessAttribute> _salesLineProcessAttributes;
        public ObservableCollection<SalesLineProcessAttribute> SalesLineProcessAttributes
        {
            // The attributes sit on the order, not on each SalesLine. To find a line's attribute,
            // match SalesLineProcessAttribute.SalesLine against the line.
            get { if (_salesLineProcessAttributes == null) _salesLineProcessAttributes = new ObservableCollection<SalesLineProcessAttribute>(); return _salesLineProcessAttributes; }
            set { _salesLineProcessAttributes = value; OnPropertyChanged("SalesLineProcessAttributes"); }
        }
    }
}
