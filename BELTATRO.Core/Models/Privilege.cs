/*
 * Models one privilege record: id, required name, description, view name and two flags. Each
 * setter stores its value and raises a change notification named after the property. A role holds
 * a list of these.
 */
using System.ComponentModel.DataAnnotations;

namespace BELTATRO.Core.Models
{
    /// <summary>
    /// A privilege: the right to open one screen, named by ViewName (the assembly-qualified view type).
    /// </summary>
    public class Privilege : Classes.DomainObject
    {
        #region Variables
        private int _privilegeID;
        private string _privilegeName;
        private string _privilegeDescription;
        private string _viewName;
        private bool _isUsedForFieldAlso;
        private bool _deletedFlag;
        #endregion

        #region Properties
        public int PrivilegeID
        {
            get => _privilegeID;
            set { _privilegeID = value; OnPropertyChanged(nameof(PrivilegeID)); }
        }
        /// <summary>
        /// Required rejects a null, empty or whitespace-only name when the model is validated
        /// through DataAnnotations.
        /// </summary>
        [Required]
        public string PrivilegeName
        {
            get => _privilegeName;
            set { _privilegeName = value; OnPropertyChanged(nameof(PrivilegeName)); }
        }
        public string PrivilegeDescription
        {
            get => _privilegeDescription;
            set { _privilegeDescription = value; OnPropertyChanged(nameof(PrivilegeDescription)); }
        }
        /// <summary>
        /// Kept as a plain string; this model does not check that it names an existing type.
        /// </summary>
        public string ViewName
        {
            get => _viewName;
            set { _viewName = value; OnPropertyChanged(nameof(ViewName)); }
        }
        /// <summary>
        /// Stored as is; the model attaches no behaviour to this flag.
        /// </summary>
        public bool IsUsedForFieldAlso
        {
            get => _isUsedForFieldAlso;
            set { _isUsedForFieldAlso = value; OnPropertyChanged(nameof(IsUsedForFieldAlso)); }
        }
        public bool DeletedFlag
        {
            get => _deletedFlag;
            set { _deletedFlag = value; OnPropertyChanged(nameof(DeletedFlag)); }
        }
        #endregion
    }
}
