/*
 * Holds a tax invoice header: its type, customer, currency, document and confirmation numbers,
 * modification reason, issue date, totals and cancellation state. Every setter stores the value
 * and calls OnPropertyChanged with its property name.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;

// 세금계산서
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 세금계산서, with the sales lines it covers.
    /// </summary>
    public class Invoice : Classes.DomainObject
    {
        private int _invoiceID;
        public int InvoiceID { get => _invoiceID; set { _invoiceID = value; OnPropertyChanged("InvoiceID"); } }

        private Code _invoiceType;
        public Code InvoiceType { get => _invoiceType; set { _invoiceType = value; OnPropertyChanged("InvoiceType"); } }

        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        private string _documentNumber;
        public string DocumentNumber { get => _documentNumber; set { _documentNumber = value; OnPropertyChanged("DocumentNumber"); } }

        private string _confirmNumber;
        public string ConfirmNumber { get => _confirmNumber; set { _confirmNumber = value; OnPropertyChanged("ConfirmNumber"); } }

        private Code _reasonForModification;
        /// <summary>
        /// Nothing here requires a modification reason to be set.
        /// </summary>
        public Code ReasonForModification { get => _reasonForModification; set { _reasonForModification = value; OnPropertyChanged("ReasonForModification"); } }

        private DateTime _issuedDate;
        public DateTime IssuedDate { get => _issuedDate; set { _issuedDate = value; OnPropertyChanged("IssuedDate"); } }

        private double _totalPrice;
        /// <summary>
        /// TotalPrice, TotalTax and TotalAmount are stored as given. Nothing adds the tax to the
        /// price or sums SalesLines, so whoever changes the lines must update these totals.
        /// </summary>
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private double _totalTax;
        public double TotalTax { get => _totalTax; set { _totalTax = value; OnPropertyChanged("TotalTax"); } }

        private double _totalAmount;
        public double TotalAmount { get => _totalAmount; set { _totalAmount = value; OnPropertyChanged("TotalAmount"); } }

        private bool _cancelled;
        /// <summary>
        /// Cancelled is only a flag; the totals and lines stay in place when it is set.
        /// </summary>
        public bool Cancelled { get => _cancelled; set { _cancelled = value; OnPropertyChanged("Cancelled"); } }

        private ObservableCollection<SalesLineForInvoice> _salesLines;
        public ObservableCollection<SalesLineForInvoice> SalesLines
        {
            // Creates an empty list on the first read, or after null was set, without calling
            // OnPropertyChanged, so code can add sales lines to a fresh invoice directly.
            get { if (_salesLines == null) _salesLines = new ObservableCollection<SalesLineForInvoice>(); return _salesLines; }
            set { _salesLines = value; OnPropertyChanged("SalesLines"); }
        }
    }
}
