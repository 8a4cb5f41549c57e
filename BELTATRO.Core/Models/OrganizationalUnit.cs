/*
 * Models a department record with an id, a required name, a description and a deletion flag. Every
 * setter raises a change notification for its property, whether or not the value changed.
 */
using System.ComponentModel.DataAnnotations;

namespace BELTATRO.Core.Models
{
    /// <summary>
    /// An organizational unit (department) that users belong to.
    /// </summary>
    public class OrganizationalUnit : Classes.DomainObject
    {
        #region Variables
        private int _organizationalUnitID;
        private string _organizationalUnitName;
        private string _organizationalUnitDescription;
        private bool _deletedFlag;
        #endregion

        #region Properties
        public int OrganizationalUnitID
        {
            get => _organizationalUnitID;
            set { _organizationalUnitID = value; OnPropertyChanged(nameof(OrganizationalUnitID)); }
        }
        /// <summary>
        /// DataAnnotations validation rejects a null, empty or whitespace-only name, because
        /// Required keeps its default of not allowing empty strings.
        /// </summary>
        [Required]
        public string OrganizationalUnitName
        {
            get => _organizationalUnitName;
            set { _organizationalUnitName = value; OnPropertyChanged(nameof(OrganizationalUnitName)); }
        }
        public string OrganizationalUnitDescription
        {
            get => _organizationalUnitDescription;
            set { _organizationalUnitDescription = value; OnPropertyChanged(nameof(OrganizationalUnitDescription)); }
        }
        /// <summary>
        /// Only stored here; nothing in this model acts on the flag.
        /// </summary>
        public bool DeletedFlag
        {
            get => _deletedFlag;
            set { _deletedFlag = value; OnPropertyChanged(nameof(DeletedFlag)); }
        }
        #endregion
    }
}
