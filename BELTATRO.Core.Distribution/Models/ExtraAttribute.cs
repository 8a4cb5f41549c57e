/*
 * Describes one extra attribute: its name, group, value type, value display settings, default
 * checkbox value, translations and a deleted flag. Its ExtraAttributeTranslation children point
 * back to it through an int ExtraAttributeID, while ExtraAttributeValue objects hold a direct
 * reference to it.
 */
using BELTATRO.Core.Codes;
using System.Collections.ObjectModel;

// 추가 속성
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 추가 속성
    /// </summary>
    public class ExtraAttribute : Classes.DomainObject
    {
        private int _extraAttributeID;
        public int ExtraAttributeID { get => _extraAttributeID; set { _extraAttributeID = value; OnPropertyChanged("ExtraAttributeID"); } }

        private string _extraAttributeName;
        public string ExtraAttributeName { get => _extraAttributeName; set { _extraAttributeName = value; OnPropertyChanged("ExtraAttributeName"); } }

        private string _extraAttributeDescription;
        public string ExtraAttributeDescription { get => _extraAttributeDescription; set { _extraAttributeDescription = value; OnPropertyChanged("ExtraAttributeDescription"); } }

        private Code _extraAttributeGroup;
        public Code ExtraAttributeGroup { get => _extraAttributeGroup; set { _extraAttributeGroup = value; OnPropertyChanged("ExtraAttributeGroup"); } }

        private Code _extraAttributeValueType;
        public Code ExtraAttributeValueType { get => _extraAttributeValueType; set { _extraAttributeValueType = value; OnPropertyChanged("ExtraAttributeValueType"); } }

        /// <summary>
        /// NumberOfLines and DecimalPosition are nullable, so an attribute can leave either one
        /// unset. Nothing here ties them to ExtraAttributeValueType.
        /// </summary>
        private int? _numberOfLines;
        public int? NumberOfLines { get => _numberOfLines; set { _numberOfLines = value; OnPropertyChanged("NumberOfLines"); } }

        private int? _decimalPosition;
        public int? DecimalPosition { get => _decimalPosition; set { _decimalPosition = value; OnPropertyChanged("DecimalPosition"); } }

        private string _unitText;
        public string UnitText { get => _unitText; set { _unitText = value; OnPropertyChanged("UnitText"); } }

        private bool _checkBoxDefaultValue;
        public bool CheckBoxDefaultValue { get => _checkBoxDefaultValue; set { _checkBoxDefaultValue = value; OnPropertyChanged("CheckBoxDefaultValue"); } }

        /// <summary>
        /// This single Translation string sits beside the per-culture list below, and nothing here
        /// keeps the two in step.
        /// </summary>
        private string _translation;
        public string Translation { get => _translation; set { _translation = value; OnPropertyChanged("Translation"); } }

        /// <summary>
        /// This is only a flag; nothing in the class filters out items marked as deleted.
        /// </summary>
        private bool _deletedFlag;
        public bool DeletedFlag { get => _deletedFlag; set { _deletedFlag = value; OnPropertyChanged("DeletedFlag"); } }

        private ObservableCollection<ExtraAttributeTranslation> _extraAttributeTranslationList;
        public ObservableCollection<ExtraAttributeTranslation> ExtraAttributeTranslationList
        {
            // Creates an empty list on the first read, or after null was set, without calling
            // OnPropertyChanged, so the property never hands out null.
            get { if (_extraAttributeTranslationList == null) _extraAttributeTranslationList = new ObservableCollection<ExtraAttributeTranslation>(); return _extraAttributeTranslationList; }
            set { _extraAttributeTranslationList = value; OnPropertyChanged("ExtraAttributeTranslationList"); }
        }
    }
}
