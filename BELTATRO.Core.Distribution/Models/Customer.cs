/*
 * Holds one customer record as a bindable domain object. Each property keeps its value in a
 * private backing field and, on every set, calls the inherited OnPropertyChanged with the
 * property's name as a string literal. Setters do no equality check, so assigning the same value
 * still makes the call. Classification values such as customer type and payment terms are held as
 * Code objects. The contact list is a collection created on first read.
 */
using BELTATRO.Core.Codes;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

// 고객
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 고객
    /// </summary>
    public class Customer : Classes.DomainObject
    {
        private int _customerID;
        /// <summary>
        /// Every setter in this class passes a hard-coded name to OnPropertyChanged. If a property
        /// is renamed without updating its string, the notification will carry a name that no
        /// longer matches any property.
        /// </summary>
        public int CustomerID { get => _customerID; set { _customerID = value; OnPropertyChanged("CustomerID"); } }

        private string _customerAccount;
        public string CustomerAccount {
            get => _customerAccount;
            set { _customerAccount = value; OnPropertyChanged("CustomerAccount"); }
        }

        private string _customerName;
        /// <summary>
        /// [Required] applies to the property that follows it. DataAnnotations validation rejects a
        /// null, empty or whitespace-only name by default, but the setter itself accepts any value.
        /// </summary>
        [Required]
        public string CustomerName { get => _customerName; set { _customerName = value; OnPropertyChanged("CustomerName"); } }

        private string _customerDescription;
        public string CustomerDescription { get => _customerDescription; set { _customerDescription = value; OnPropertyChanged("CustomerDescription"); } }

        private Code _customerType;
        /// <summary>
        /// CustomerType, InvoiceeType, PaymentTerms and PaymentMethod hold Code references rather
        /// than plain strings. Any of them may stay null, since nothing here sets a default.
        /// </summary>
        public Code CustomerType { get => _customerType; set { _customerType = value; OnPropertyChanged("CustomerType"); } }

        private Code _invoiceeType;
        public Code InvoiceeType { get => _invoiceeType; set { _invoiceeType = value; OnPropertyChanged("InvoiceeType"); } }

        private Code _paymentTerms;
        public Code PaymentTerms { get => _paymentTerms; set { _paymentTerms = value; OnPropertyChanged("PaymentTerms"); } }

        private Code _paymentMethod;
        public Code PaymentMethod { get => _paymentMethod; set { _paymentMethod = value; OnPropertyChanged("PaymentMethod"); } }

        private string _productPrefix;
        public string ProductPrefix { get => _productPrefix; set { _productPrefix = value; OnPropertyChanged("ProductPrefix"); } }

        private string _busRegNumber;
        public string BusRegNumber { get => _busRegNumber; set { _busRegNumber = value; OnPropertyChanged("BusRegNumber"); } }

        private string _minorBusinessIdentificationNumber;
        public string MinorBusinessIdentificationNumber { get => _minorBusinessIdentificationNumber; set { _minorBusinessIdentificationNumber = value; OnPropertyChanged("MinorBusinessIdentificationNumber"); } }

        private string _busCondition;
        public string BusCondition { get => _busCondition; set { _busCondition = value; OnPropertyChanged("BusCondition"); } }

        private string _busType;
        public string BusType { get => _busType; set { _busType = value; OnPropertyChanged("BusType"); } }

        private string _representativeName;
        public string RepresentativeName { get => _representativeName; set { _representativeName = value; OnPropertyChanged("RepresentativeName"); } }

        private string _zipcode;
        public string Zipcode { get => _zipcode; set { _zipcode = value; OnPropertyChanged("Zipcode"); } }

        private string _address1;
        public string Address1 { get => _address1; set { _address1 = value; OnPropertyChanged("Address1"); } }

        private string _address2;
        public string Address2 { get => _address2; set { _address2 = value; OnPropertyChanged("Address2"); } }

        private string _phone;
        public string Phone { get => _phone; set { _phone = value; OnPropertyChanged("Phone"); } }

        private string _fax;
        public string Fax { get => _fax; set { _fax = value; OnPropertyChanged("Fax"); } }

        private string _email;
        public string Email { get => _email; set { _email = value; OnPropertyChanged("Email"); } }

        private string _manager;
        public string Manager { get => _manager; set { _manager = value; OnPropertyChanged("Manager"); } }

        private string _position;
        public string Position { get => _position; set { _position = value; OnPropertyChanged("Position"); } }

        private string _managerPhone;
        public string ManagerPhone { get => _managerPhone; set { _managerPhone = value; OnPropertyChanged("ManagerPhone"); } }

        private bool _deletedFlag;
        /// <summary>
        /// DeletedFlag is a plain bool that starts as false, and nothing in this class filters or
        /// acts on it.
        /// </summary>
        public bool DeletedFlag { get => _deletedFlag; set { _deletedFlag = value; OnPropertyChanged("DeletedFlag"); } }

        private ObservableCollection<CustomerContact> _customerContactor;
        public ObservableCollection<CustomerContact> CustomerContactor 
        { 
            get
            {
                // When the field is null, the getter creates an empty collection, so callers can
                // add contacts without a null check. This creation does not call
                // OnPropertyChanged. A null assigned through the setter only lasts until the next
                // read, which replaces it with a new empty collection.
                if (_customerContactor == null)
                    _customerContactor = new ObservableCollection<CustomerContact>();
                return _customerContactor;
            }
            // Assigning a new collection replaces the whole list and raises the change call for
            // CustomerContactor. Additions and removals inside the collection are reported by the
            // ObservableCollection itself, not by this class.
            set { _customerContactor = value; OnPropertyChanged("CustomerContactor"); } 
        }
    }
}
