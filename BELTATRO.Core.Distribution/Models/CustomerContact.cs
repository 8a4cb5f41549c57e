/*
 * Holds one contact person of a customer, with change notification on every setter. It carries no
 * customer ID, so its customer is known only from where it was loaded or from the customerID
 * passed at insert.
 */
using BELTATRO.Core.Codes;

// 고객 담당자
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 고객 담당자
    /// </summary>
    public class CustomerContact : Classes.DomainObject
    {
        private int _customerContactorID;
        public int CustomerContactorID { get => _customerContactorID; set { _customerContactorID = value; OnPropertyChanged("CustomerContactorID"); } }

        private string _contactorName;
        public string ContactorName { get => _contactorName; set { _contactorName = value; OnPropertyChanged("ContactorName"); } }

        private string _position;
        public string Position { get => _position; set { _position = value; OnPropertyChanged("Position"); } }

        private Code _contactPointType;
        public Code ContactPointType { get => _contactPointType; set { _contactPointType = value; OnPropertyChanged("ContactPointType"); } }

        /// <summary>
        /// Phone and Tel are separate numbers, matching the phone and tel arguments of the contact
        /// insert and update calls.
        /// </summary>
        private string _phone;
        public string Phone { get => _phone; set { _phone = value; OnPropertyChanged("Phone"); } }

        private string _tel;
        public string Tel { get => _tel; set { _tel = value; OnPropertyChanged("Tel"); } }

        private string _fax;
        public string Fax { get => _fax; set { _fax = value; OnPropertyChanged("Fax"); } }
    }
}
