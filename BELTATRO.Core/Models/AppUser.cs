/*
 * Holds one application user's account data as observable properties on a DomainObject subclass.
 * Each setter stores the new value and then calls the inherited OnPropertyChanged with the
 * property's name. There is no equality check, so assigning the same value again still raises a
 * notification. Three properties carry [Required], which only takes effect when a DataAnnotations
 * validator is run over the object.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace BELTATRO.Core.Models
{
    public class AppUser : Classes.DomainObject
    {
        #region Variables
        private int _appUserID;
        private string _userAccount;
        private string _salt;
        private string _password;
        private string _name;
        private string _email;
        private string _employeeNumber;
        private OrganizationalUnit _organizationalUnit;
        private bool _deletedFlag;
        private ObservableCollection<Role> _roleList;
        #endregion

        #region Properties
        public int AppUserID
        {
            get => _appUserID;
            set
            {
                _appUserID = value;
                OnPropertyChanged(nameof(AppUserID));
            }
        }
        /// <summary>
        /// By default [Required] rejects null, empty and whitespace-only strings, so an account of
        /// "" fails validation just as null does.
        /// </summary>
        [Required]
        public string UserAccount
        {
            get => _userAccount;
            set
            {
                _userAccount = value;
                OnPropertyChanged(nameof(UserAccount));
            }
        }
        /// <summary>
        /// Salt and Password are stored exactly as given; this class does no hashing or comparison
        /// on them.
        /// </summary>
        public string Salt
        {
            get => _salt;
            set
            {
                _salt = value;
                OnPropertyChanged(nameof(Salt));
            }
        }
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }
        [Required]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
        public string EmployeeNumber
        {
            get => _employeeNumber;
            set
            {
                _employeeNumber = value;
                OnPropertyChanged(nameof(EmployeeNumber));
            }
        }
        [Required]
        public OrganizationalUnit OrganizationalUnit
        {
            get => _organizationalUnit;
            set
            {
                _organizationalUnit = value;
                OnPropertyChanged(nameof(OrganizationalUnit));
            }
        }
        /// <summary>
        /// Setting this flag only changes the stored value; the object itself stays in memory and
        /// in any collection that holds it.
        /// </summary>
        public bool DeletedFlag
        {
            get => _deletedFlag;
            set
            {
                _deletedFlag = value;
                OnPropertyChanged(nameof(DeletedFlag));
            }
        }
        public ObservableCollection<Role> RoleList
        {
            // Creates an empty collection on first read, so this getter never returns null. After
            // the setter assigns null, the next read builds a fresh empty list without raising a
            // notification.
            get => _roleList ?? (_roleList = new ObservableCollection<Role>());
            set
            {
                _roleList = value;
                OnPropertyChanged(nameof(RoleList));
            }
        }
        #endregion
    }
}
