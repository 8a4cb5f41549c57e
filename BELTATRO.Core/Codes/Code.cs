/*
 * Holds one code as the code lists load and show it. Each setter stores the value and then calls
 * OnPropertyChanged without checking whether the value is equal. Codes.GetAllCodes reassigns the
 * name, description, translation and sub type fields on every refresh, so each refresh raises
 * those notifications for every listed code, even when nothing changed.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// One code of a code type (a unit, a status, a culture, ...), with its name in the current
    /// culture (CodeTranslation) and its translations per culture (CodeTranslationList).
    /// </summary>
    public class Code : Classes.DomainObject
    {
        #region Variables
        /// <summary>
        /// Codes.GetAllCodes matches result rows to listed codes by this ID. If a code's CodeID is
        /// changed, it no longer matches, so the next refresh removes that object and inserts a new
        /// one.
        /// </summary>
        private int _codeID;
        private string _codeName;
        private string _codeDescription;
        private string _codeTranslation;
        /// <summary>
        /// GetAllCodes leaves CodeType, SubCodeType and DeletedFlag unset; only the sub type's ID
        /// and name come from the row.
        /// </summary>
        private CodeType _codeType;
        /// <summary>
        /// This is filled from code_sub_type_id with an as int? cast, so a DBNull cell becomes null
        /// rather than throwing.
        /// </summary>
        private int? _subCodeTypeID;
        private string _subCodeTypeName;
        private CodeType _subCodeType;
        private bool _deletedFlag;
        private ObservableCollection<CodeTranslation> _codeTranslationList;
        #endregion

        #region Properties
        public int CodeID
        {
            get => _codeID;
            set { _codeID = value; OnPropertyChanged(nameof(CodeID)); }
        }
        [Required]
        public string CodeName
        {
            get => _codeName;
            set { _codeName = value; OnPropertyChanged(nameof(CodeName)); }
        }
        public string CodeDescription
        {
            get => _codeDescription;
            set { _codeDescription = value; OnPropertyChanged(nameof(CodeDescription)); }
        }
        public string CodeTranslation
        {
            get => _codeTranslation;
            set { _codeTranslation = value; OnPropertyChanged(nameof(CodeTranslation)); }
        }
        public CodeType CodeType
        {
            get => _codeType;
            set { _codeType = value; OnPropertyChanged(nameof(CodeType)); }
        }
        public int? SubCodeTypeID
        {
            get => _subCodeTypeID;
            set { _subCodeTypeID = value; OnPropertyChanged(nameof(SubCodeTypeID)); }
        }
        public string SubCodeTypeName
        {
            get => _subCodeTypeName;
            set { _subCodeTypeName = value; OnPropertyChanged(nameof(SubCodeTypeName)); }
        }
        public CodeType SubCodeType
        {
            get => _subCodeType;
            set { _subCodeType = value; OnPropertyChanged(nameof(SubCodeType)); }
        }
        public bool DeletedFlag
        {
            get => _deletedFlag;
            set { _deletedFlag = value; OnPropertyChanged(nameof(DeletedFlag)); }
        }
        public ObservableCollection<CodeTranslation> CodeTranslationList
        {
            // The first read creates an empty collection, so after null is assigned, the next read
            // returns a new empty list instead of null.
            get => _codeTranslationList ?? (_codeTranslationList = new ObservableCollection<CodeTranslation>());
            set { _codeTranslationList = value; OnPropertyChanged(nameof(CodeTranslationList)); }
        }
        #endregion
    }
}
