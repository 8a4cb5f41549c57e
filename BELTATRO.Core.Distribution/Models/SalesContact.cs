// 수주 담당자
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 수주 담당자
    /// </summary>
    public class SalesContact : Classes.DomainObject
    {
        /// <summary>
        /// A contact has no link to its order. SalesOrder holds its contacts in SalesContacts, and
        /// SalesContactID is the only key kept here.
        /// </summary>
        private int _salesContactID;
        public int SalesContactID { get => _salesContactID; set { _salesContactID = value; OnPropertyChanged("SalesContactID"); } }

        private string _contactPersonName;
        public string ContactPersonName { get => _contactPersonName; set { _contactPersonName = value; OnPropertyChanged("ContactPersonName"); } }

        private string _title;
        public string Title { get => _title; set { _title = value; OnPropertyChanged("Title"); } }

        /// <summary>
        /// PhoneNumber, MobileNumber, FaxNumber and Email are free strings with no format check.
        /// Null and empty are both accepted, and each assignment calls OnPropertyChanged even when
        /// the value is unchanged.
        /// </summary>
        private string _phoneNumber;
        public string PhoneNumber { get => _phoneNumber; set { _phoneNumber = value; OnPropertyChanged("PhoneNumber"); } }

        private string _mobileNumber;
        public string MobileNumber { get => _mobileNumber; set { _mobileNumber = value; OnPropertyChanged("MobileNumber"); } }

        private string _faxNumber;
        public string FaxNumber { get => _faxNumber; set { _faxNumber = value; OnPropertyChanged("FaxNumber"); } }

        private string _email;
        public string Email { get => _email; set { _email = value; OnPropertyChanged("Email"); } }
    }
}
