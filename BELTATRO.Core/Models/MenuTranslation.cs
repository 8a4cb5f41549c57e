/*
 * Holds one translated menu title, keyed by its own id and pointing at its menu through MenuID.
 * Each setter stores the value and raises a change notification named after the property, even
 * when the value is unchanged.
 */
namespace BELTATRO.Core.Models
{
    /// <summary>
    /// A menu's title in one culture; Culture is a code of CultureCodes.
    /// </summary>
    public class MenuTranslation : Classes.DomainObject
    {
        #region Variables
        private int _menuTranslationID;
        private int _menuID;
        /// <summary>
        /// The culture is kept as a whole code object, not as its id or text.
        /// </summary>
        private Codes.Code _culture;
        private string _translation;
        #endregion

        #region Properties
        public int MenuTranslationID
        {
            get => _menuTranslationID;
            set { _menuTranslationID = value; OnPropertyChanged(nameof(MenuTranslationID)); }
        }
        public int MenuID
        {
            get => _menuID;
            set { _menuID = value; OnPropertyChanged(nameof(MenuID)); }
        }
        public Codes.Code Culture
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
