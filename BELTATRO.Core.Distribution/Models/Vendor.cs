/*
 * Holds one vendor's master data: identity and business registration, payment terms and method,
 * address and phone numbers, a single inline manager, bank details, a deletion flag and a lazily
 * created list of VendorContact entries. VendorName is the only member marked Required, so
 * DataAnnotations validation accepts a vendor with every other field empty. Each setter stores the
 * value and calls OnPropertyChanged with the property name.
 */
using BELTATRO.Core.Codes;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

// 공급업체
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 공급업체
    /// </summary>
    public class Vendor : Classes.DomainObject
    {
        /// <summary>
        /// VendorID is the numeric key and VendorAccount a separate string. Nothing here relates
        /// the two or keeps either unique.
        /// </summary>
        private int _vendorID;
        public int VendorID { get => _vendorID; set { _vendorID = value; OnPropertyChanged("VendorID"); } }

        private string _vendorAccount;
        public string VendorAccount { get => _vendorAccount; set { _vendorAccount = value; OnPropertyChanged("VendorAccount"); } }

        private string _vendorName;
        /// <summary>
        /// With its default settings, Required fails on null and also on an empty or
        /// whitespace-only string. It is checked only where a validator runs, not in this setter.
        /// </summary>
        [Required]
        public string VendorName { get => _vendorName; set { _vendorName = value; OnPropertyChanged("VendorName"); } }

        private string _vendorDescription;
        public string VendorDescription { get => _vendorDescription; set { _vendorDescription = value; OnPropertyChanged("VendorDescription"); } }

        private Code _paymentTerms;
        public Code PaymentTerms { get => _paymentTerms; set { _paymentTerms = value; OnPropertyChanged("PaymentTerms"); } }

        private Code _paymentMethod;
        public Code PaymentMethod { get => _paymentMethod; set { _paymentMethod = value; OnPropertyChanged("PaymentMethod"); } }

        /// <summary>
        /// The business identifiers and descriptors below are free strings with no format or digit
        /// check. Each setter passes a name string spelled like its property, so renaming a
        /// property means changing that string as well.
        /// </summary>
        private string _bussinessNumber;
        public string BussinessNumber { get => _bussinessNumber; set { _bussinessNumber = value; OnPropertyChanged("BussinessNumber"); } }

        private string _minorBusinessIdentificationNumber;
        public string MinorBusinessIdentificationNumber { get => _minorBusinessIdentificationNumber; set { _minorBusinessIdentificationNumber = value; OnPropertyChanged("MinorBusinessIdentificationNumber"); } }

        private string _bussinessCondition;
        public string BussinessCondition { get => _bussinessCondition; set { _bussinessCondition = value; OnPropertyChanged("BussinessCondition"); } }

        private string _bussinessType;
        public string BussinessType { get => _bussinessType; set { _bussinessType = value; OnPropertyChanged("BussinessType"); } }

        private string _representativeName;
        public string RepresentativeName { get => _representativeName; set { _representativeName = value; OnPropertyChanged("RepresentativeName"); } }

        /// <summary>
        /// The address is split into Zipcode, Address1 and Address2, with nothing here assigning a
        /// meaning to either address part.
        /// </summary>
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

        /// <summary>
        /// Manager, Position and ManagerPhone describe one contact kept on the vendor itself,
        /// separate from the VendorContactor list. Nothing here syncs them with any VendorContact
        /// entry.
        /// </summary>
        private string _manager;
        public string Manager { get => _manager; set { _manager = value; OnPropertyChanged("Manager"); } }

        private string _position;
        public string Position { get => _position; set { _position = value; OnPropertyChanged("Position"); } }

        private string _managerPhone;
        public string ManagerPhone { get => _managerPhone; set { _managerPhone = value; OnPropertyChanged("ManagerPhone"); } }

        private string _bankName;
        public string BankName { get => _bankName; set { _bankName = value; OnPropertyChanged("BankName"); } }

        private string _bankAccount;
        public string BankAccount { get => _bankAccount; set { _bankAccount = value; OnPropertyChanged("BankAccount"); } }

        private string _depositor;
        public string Depositor { get => _depositor; set { _depositor = value; OnPropertyChanged("Depositor"); } }

        /// <summary>
        /// DeletedFlag is a stored bool only: setting it removes nothing, and nothing in this class
        /// reads it.
        /// </summary>
        private bool _deletedFlag;
        public bool DeletedFlag { get => _deletedFlag; set { _deletedFlag = value; OnPropertyChanged("DeletedFlag"); } }

        private ObservableCollection<VendorContact> _vendorContactor;
        public ObservableCollection<VendorContact> VendorContactor
        {
            // The getter never returns null. It makes an empty list on first read or after null
            // was set, without calling OnPropertyChanged.
            get { if (_vendorContactor == null) _vendorContactor = new ObservableCollection<VendorContact>(); return _vendorContactor; }
            set { _vendorContactor = value; OnPropertyChanged("VendorContactor"); }
        }
    }
}
