/*
 * Models a role record with an id, a required name, a description, a deletion flag and the
 * privileges it grants. Scalar setters raise a change notification for their property.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace BELTATRO.Core.Models
{
    /// <summary>
    /// A role: a named set of privileges given to users.
    /// </summary>
    public class Role : Classes.DomainObject
    {
        #region Variables
        private int _roleID;
        private string _roleName;
        private string _roleDescription;
        private bool _deletedFlag;
        private ObservableCollection<Privilege> _privilegeList;
        #endregion

        #region Properties
        public int RoleID
        {
            get => _roleID;
            set { _roleID = value; OnPropertyChanged(nameof(RoleID)); }
        }
        [Required]
        public string RoleName
        {
            get => _roleName;
            set { _roleName = value; OnPropertyChanged(nameof(RoleName)); }
        }
        public string RoleDescription
        {
            get => _roleDescription;
            set { _roleDescription = value; OnPropertyChanged(nameof(RoleDescription)); }
        }
        public bool DeletedFlag
        {
            get => _deletedFlag;
            set { _deletedFlag = value; OnPropertyChanged(nameof(DeletedFlag)); }
        }
        /// <summary>
        /// The getter creates an empty collection on first read without raising a notification, so
        /// it never returns null; assigning null just makes the next read create a fresh empty one.
        /// </summary>
        public ObservableCollection<Privilege> PrivilegeList
        {
            get => _privilegeList ?? (_privilegeList = new ObservableCollection<Privilege>());
            set { _privilegeList = value; OnPropertyChanged(nameof(PrivilegeList)); }
        }
        #endregion
    }
}
