/*
 * Pairs one culture with a code's name in that culture; Code.CodeTranslationList holds these
 * entries.
 */
namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// A code's name in one culture; Culture is a code of CultureCodes.
    /// </summary>
    public class CodeTranslation : Classes.DomainObject
    {
        #region Variables
        private int _codeTranslationID;
        /// <summary>
        /// Holds the owning code's CodeID as a plain number rather than a reference. Adding a
        /// translation to a Code's CodeTranslationList does not set it, so it must be assigned to
        /// match separately.
        /// </summary>
        private int _codeID;
        private Code _culture;
        private string _translation;
        #endregion

        #region Properties
        public int CodeTranslationID
        {
            get => _codeTranslationID;
            set { _codeTranslationID = value; OnPropertyChanged(nameof(CodeTranslationID)); }
        }
        public int CodeID
        {
            get => _codeID;
            set { _codeID = value; OnPropertyChanged(nameof(CodeID)); }
        }
        public Code Culture
        {
            get => _culture;
            set { _culture = value; OnPropertyChanged(nameof(Culture)); }
        }
        public string Translation
        {
            get => _translation;
            set { _translation = value; OnPropertyChanged(nameof(Translation)); }
        }
        #endregion
    }
}
