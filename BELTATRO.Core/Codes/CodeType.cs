/*
 * Describes a code type, which a Code refers to twice: as its CodeType and as its SubCodeType. The
 * code lists name their type by a string such as "UOM", which GetAllCodes passes to the DAL
 * instead of a CodeTypeID.
 */
using System.ComponentModel.DataAnnotations;

namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// A kind of code (UOM, PaymentMethod, ...). A secondary type names its primary type as
    /// ParentCodeType.
    /// </summary>
    public class CodeType : Classes.DomainObject
    {
        #region Variables
        private int _codeTypeID;
        private string _codeTypeName;
        private string _codeTypeDescription;
        private bool _isEditable;
        private bool _isPrimary;
        /// <summary>
        /// Holds the parent object itself, not its ID, so walking ParentCodeType upward follows
        /// references until one is null.
        /// </summary>
        private CodeType _parentCodeType;
        #endregion

        #region Properties
        public int CodeTypeID
        {
            get => _codeTypeID;
            set { _codeTypeID = value; OnPropertyChanged(nameof(CodeTypeID)); }
        }
        /// <summary>
        /// [Required] is only read when something validates this object; the setter itself accepts
        /// null.
        /// </summary>
        [Required]
        public string CodeTypeName
        {
            get => _codeTypeName;
            set { _codeTypeName = value; OnPropertyChanged(nameof(CodeTypeName)); }
        }
        public string CodeTypeDescription
        {
            get => _codeTypeDescription;
            set { _codeTypeDescription = value; OnPropertyChanged(nameof(CodeTypeDescription)); }
        }
        public bool IsEditable
        {
            get => _isEditable;
            set { _isEditable = value; OnPropertyChanged(nameof(IsEditable)); }
        }
        public bool IsPrimary
        {
            get => _isPrimary;
            set { _isPrimary = value; OnPropertyChanged(nameof(IsPrimary)); }
        }
        public CodeType ParentCodeType
        {
            get => _parentCodeType;
            set { _parentCodeType = value; OnPropertyChanged(nameof(ParentCodeType)); }
        }
        #endregion
    }
}
