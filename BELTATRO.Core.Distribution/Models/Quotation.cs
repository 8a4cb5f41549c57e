/*
 * Holds one quotation as a bindable object. Each setter stores its value and passes the property
 * name to OnPropertyChanged from DomainObject, and QuotationLines collects the QuotationLine
 * items. The header amounts SupplyPrice, Vat and TotalPrice are stored as given. Nothing here sums
 * them from the lines, so code that edits the lines must set them too.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;

// 견적
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 견적
    /// </summary>
    public class Quotation : Classes.DomainObject
    {
        /// <summary>
        /// Every setter in this class calls OnPropertyChanged even when the new value equals the
        /// old one, so assigning the same value still sends a notification.
        /// </summary>
        private int _quotationID;
        public int QuotationID { get => _quotationID; set { _quotationID = value; OnPropertyChanged("QuotationID"); } }

        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private CustomerContact _customerContact;
        public CustomerContact CustomerContact { get => _customerContact; set { _customerContact = value; OnPropertyChanged("CustomerContact"); } }

        private string _contactorName;
        public string ContactorName { get => _contactorName; set { _contactorName = value; OnPropertyChanged("ContactorName"); } }

        private Code _paymentTerms;
        public Code PaymentTerms { get => _paymentTerms; set { _paymentTerms = value; OnPropertyChanged("PaymentTerms"); } }

        private Code _paymentMethod;
        public Code PaymentMethod { get => _paymentMethod; set { _paymentMethod = value; OnPropertyChanged("PaymentMethod"); } }

        /// <summary>
        /// QuotationDate and ExpiryDate are non-nullable, so an unset one reads as
        /// DateTime.MinValue. Nothing here checks that ExpiryDate falls after QuotationDate.
        /// </summary>
        private DateTime _quotationDate;
        public DateTime QuotationDate { get => _quotationDate; set { _quotationDate = value; OnPropertyChanged("QuotationDate"); } }

        private DateTime _expiryDate;
        public DateTime ExpiryDate { get => _expiryDate; set { _expiryDate = value; OnPropertyChanged("ExpiryDate"); } }

        private string _remark;
        public string Remark { get => _remark; set { _remark = value; OnPropertyChanged("Remark"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        private double _supplyPrice;
        public double SupplyPrice { get => _supplyPrice; set { _supplyPrice = value; OnPropertyChanged("SupplyPrice"); } }

        private double _vat;
        public double Vat { get => _vat; set { _vat = value; OnPropertyChanged("Vat"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private Code _quotationStatus;
        public Code QuotationStatus { get => _quotationStatus; set { _quotationStatus = value; OnPropertyChanged("QuotationStatus"); } }

        private ObservableCollection<QuotationLine> _quotationLines;
        public ObservableCollection<QuotationLine> QuotationLines
        {
            // The getter never returns null: it makes an empty collection on first read, and again
            // after the setter stored null. That lazy creation does not call OnPropertyChanged, so
            // bindings learn of the new collection only through a later set.
            get { if (_quotationLines == null) _quotationLines = new ObservableCollection<QuotationLine>(); return _quotationLines; }
            set { _quotationLines = value; OnPropertyChanged("QuotationLines"); }
        }
    }
}
