/*
 * Holds one culture's translation text for an extra attribute value, with change notification on
 * each setter.
 */
using BELTATRO.Core.Codes;

// 추가 속성 값 번역
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 추가 속성 값 번역
    /// </summary>
    public class ExtraAttributeValueTranslation : Classes.DomainObject
    {
        private int _extraAttributeValueTranslationID;
        public int ExtraAttributeValueTranslationID { get => _extraAttributeValueTranslationID; set { _extraAttributeValueTranslationID = value; OnPropertyChanged("ExtraAttributeValueTranslationID"); } }

        private int _extraAttributeValueID;
        /// <summary>
        /// Points to its value by a plain int ID, which must equal the owning ExtraAttributeValue's
        /// ExtraAttributeValueID. The parent's list and this ID are not kept in sync here.
        /// </summary>
        public int ExtraAttributeValueID { get => _extraAttributeValueID; set { _extraAttributeValueID = value; OnPropertyChanged("ExtraAttributeValueID"); } }

        private Code _culture;
        public Code Culture { get => _culture; set { _culture = value; OnPropertyChanged("Culture"); } }

        private string _translation;
        public string Translation { get => _translation; set { _translation = value; OnPropertyChanged("Translation"); } }
    }
}
