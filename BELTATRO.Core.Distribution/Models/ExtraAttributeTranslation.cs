/*
 * Holds one culture's translation text for an extra attribute.
 */
using BELTATRO.Core.Codes;

// 추가 속성 번역
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 추가 속성 번역
    /// </summary>
    public class ExtraAttributeTranslation : Classes.DomainObject
    {
        private int _extraAttributeTranslationID;
        public int ExtraAttributeTranslationID { get => _extraAttributeTranslationID; set { _extraAttributeTranslationID = value; OnPropertyChanged("ExtraAttributeTranslationID"); } }

        /// <summary>
        /// Refers to its attribute by a plain int rather than by object reference, so the link
        /// holds only while this value equals the owning ExtraAttribute's ExtraAttributeID.
        /// </summary>
        private int _extraAttributeID;
        public int ExtraAttributeID { get => _extraAttributeID; set { _extraAttributeID = value; OnPropertyChanged("ExtraAttributeID"); } }

        private Code _culture;
        public Code Culture { get => _culture; set { _culture = value; OnPropertyChanged("Culture"); } }

        private string _translation;
        public string Translation { get => _translation; set { _translation = value; OnPropertyChanged("Translation"); } }
    }
}
