/*
 * Holds a purchase order header: vendor, type and status codes, order date, payment terms and bank
 * details, currency and totals, with its contacts and lines as collections. Each setter stores the
 * value and raises a change notification with the property's name; the two collections are created
 * on first read. The totals are plain stored values that this class never sums from its lines.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

// 발주
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 발주
    /// </summary>
    public class PurchaseOrder : Classes.DomainObject
    {
        private int _purchaseOrderID;
        public int PurchaseOrderID { get => _purchaseOrderID; set { _purchaseOrderID = value; OnPropertyChanged("PurchaseOrderID"); } }

        private string _purchaseOrderNumber;
        public string PurchaseOrderNumber { get => _purchaseOrderNumber; set { _purchaseOrderNumber = value; OnPropertyChanged("PurchaseOrderNumber"); } }

        private Vendor _vendor;
        /// <summary>
        /// Required marks the vendor for DataAnnotations validation; the setter still accepts null.
        /// </summary>
        [Required]
        public Vendor Vendor { get => _vendor; set { _vendor = value; OnPropertyChanged("Vendor"); } }

        private Code _purchaseType;
        public Code PurchaseType { get => _purchaseType; set { _purchaseType = value; OnPropertyChanged("PurchaseType"); } }

        private Code _purchaseStatus;
        public Code PurchaseStatus { get => _purchaseStatus; set { _purchaseStatus = value; OnPropertyChanged("PurchaseStatus"); } }

        /// <summary>
        /// Nullable, so a new order has no date until one is chosen, which lets Required validation
        /// report it as missing instead of holding DateTime.MinValue.
        /// </summary>
        private DateTime? _orderedDate;
        [Required]
        public DateTime? OrderedDate { get => _orderedDate; set { _orderedDate = value; OnPropertyChanged("OrderedDate"); } }

        private Code _paymentTerms;
        public Code PaymentTerms { get => _paymentTerms; set { _paymentTerms = value; OnPropertyChanged("PaymentTerms"); } }

        private Code _paymentMethod;
        public Code PaymentMethod { get => _paymentMethod; set { _paymentMethod = value; OnPropertyChanged("PaymentMethod"); } }

        private string _bankName;
        public string BankName { get => _bankName; set { _bankName = value; OnPropertyChanged("BankName"); } }

        private string _bankAccount;
        public string BankAccount { get => _bankAccount; set { _bankAccount = value; OnPropertyChanged("BankAccount"); } }

        private string _depositor;
        public string Depositor { get => _depositor; set { _depositor = value; OnPropertyChanged("Depositor"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        /// <summary>
        /// Set as given; unlike PurchaseOrderLine.TotalPrice, TotalPrice here is stored and not
        /// derived from TotalSupplyPrice and TotalVat.
        /// </summary>
        private double _totalSupplyPrice;
        public double TotalSupplyPrice { get => _totalSupplyPrice; set { _totalSupplyPrice = value; OnPropertyChanged("TotalSupplyPrice"); } }

        private double _totalVat;
        public double TotalVat { get => _totalVat; set { _totalVat = value; OnPropertyChanged("TotalVat"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private ObservableCollection<PurchaseContact> _purchaseContacts;
        public ObservableCollection<PurchaseContact> PurchaseContacts
        {
            // Lazily created: a read never yields null, creation raises no notification, and a
            // null assigned through the setter becomes a new empty collection on the next read.
            get { if (_purchaseContacts == null) _purchaseContacts = new ObservableCollection<PurchaseContact>(); return _purchaseContacts; }
            set { _purchaseContacts = value; OnPropertyChanged("PurchaseContacts"); }
        }

        private ObservableCollection<PurchaseOrderLine> _purchaseOrderLine;
        public ObservableCollection<PurchaseOrderLine> PurchaseOrderLine
        {
            // Same lazy creation as PurchaseContacts; the lines' own PurchaseOrderID values are
            // not set or checked when they are added here.
            get { if (_purchaseOrderLine == null) _purchaseOrderLine = new ObservableCollection<PurchaseOrderLine>(); return _purchaseOrderLine; }
            set { _purchaseOrderLine = value; OnPropertyChanged("PurchaseOrderLine"); }
        }
    }
}
