/*
 * Holds one selectable value of an extra attribute: a reference to that attribute, a translation
 * string, a deleted flag and a lazily created per-culture translation list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

// 추가 속성 값
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 추가 속성 값
    /// </summary>
    public class ExtraAttributeValue : Classes.DomainObject
    {
        private int _extraAttributeValueID;
        public int ExtraAttributeValueID { get => _extraAttributeValueID; set { _extraAttributeValueID = value; OnPropertyChanged("ExtraAttributeValueID"); } }

        private string _extraAttributeValueName;
        /// <summary>
        /// The name is the only Required member, so DataAnnotations validation rejects a null or
        /// empty name.
        /// </summary>
        [Required]
        public string ExtraAttributeValueName { get => _extraAttributeValueName; set { _extraAttributeValueName = value; OnPropertyChanged("ExtraAttributeValueName"); } }

        private string _extraAttributeValueDescription;
        public string ExtraAttributeValueDescription { get => _extraAttributeValueDescription; set { _extraAttributeValueDescription = value; OnPropertyChanged("ExtraAttributeValueDescription"); } }

        private ExtraAttribute _extraAttribute;
        /// <summary>
        /// Links to the whole ExtraAttribute object, whereas its translations link back to this
        /// value only by int ID.
        /// </summary>
        public ExtraAttribute ExtraAttribute { get => _extraAttribute; set { _extraAttribute = value; OnPropertyChanged("ExtraAttribute"); } }

        private string _extraAttributeValueTranslation;
        public string ExtraAttributeValueTranslation { get => _extraAttributeValueTranslation; set { _extraAttributeValueTranslation = value; OnPropertyChanged("ExtraAttributeValueTranslation"); } }

        private bool _deletedFlag;
        public bool DeletedFlag { get => _deletedFlag; set { _deletedFlag = value; OnPropertyChanged("DeletedFlag"); } }

        private ObservableCollection<ExtraAttributeValueTranslation> _extraAttributeValueTranslationList;
        public ObservableCollection<ExtraAttributeValueTranslation> ExtraAttributeValueTranslationList
        {
            // Creates an empty list on the first read, or after null was set, without calling
            // OnPropertyChanged, so readers always get a collection.
            get { if (_extraAttributeValueTranslationList == null) _extraAttributeValueTranslationList = new ObservableCollection<ExtraAttributeValueTranslation>(); return _extraAttributeValueTranslationList; }
            set { _extraAttributeValueTranslationList = value; OnPropertyChanged("ExtraAttributeValueTranslationList"); }
        }
    }
}
