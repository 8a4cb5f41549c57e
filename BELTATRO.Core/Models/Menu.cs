/*
 * Represents one node of a menu tree as observable properties: its level code, texts, required
 * privilege, display order and icon path, plus links up to a parent and down to child menus. Each
 * setter stores the value and then calls the inherited OnPropertyChanged with no equality check.
 * The parent link exists both as ParentMenuID and as the ParentMenu object, and the children live
 * in NextLevelMenus. Nothing in this class keeps these links, or the HasChild flag, in step with
 * one another.
 */
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Models
{
    public class Menu : Classes.DomainObject
    {
        #region Variables
        private int _menuID;
        private Core.Codes.Code _menuLevel;
        private string _menuTitle;
        private string _menuDescription;
        private string _menuTranslation;
        private Privilege _privilege;
        /// <summary>
        /// Nullable, so a menu can have no parent ID; a null here says nothing about whether
        /// ParentMenu is set.
        /// </summary>
        private int? _parentMenuID;
        private Menu _parentMenu;
        /// <summary>
        /// Only stored; no sorting by this value happens here.
        /// </summary>
        private int _displayOrder;
        private string _iconPath;
        private ObservableCollection<MenuTranslation> _menuTranslationList;
        /// <summary>
        /// Created at construction, so a new menu starts with an empty child list. If null is
        /// assigned later, that null is kept and the getter returns it.
        /// </summary>
        private ObservableCollection<Menu> _nextLevelMenus = new ObservableCollection<Menu>();
        private bool _hasChild;
        private bool _isExpanded;
        #endregion

        #region Properties
        public int MenuID
        {
            get => _menuID;
            set
            {
                _menuID = value;
                OnPropertyChanged(nameof(MenuID));
            }
        }

        public Core.Codes.Code MenuLevel
        {
            get => _menuLevel;
            set
            {
                _menuLevel = value;
                OnPropertyChanged(nameof(MenuLevel));
            }
        }
        public string MenuTitle
        {
            get => _menuTitle;
            set
            {
                _menuTitle = value;
                OnPropertyChanged(nameof(MenuTitle));
            }
        }
        public string MenuDescription
        {
            get => _menuDescription;
            set
            {
                _menuDescription = value;
                OnPropertyChanged(nameof(MenuDescription));
            }
        }
        /// <summary>
        /// A single translated text kept apart from MenuTranslationList; neither one is filled from
        /// the other.
        /// </summary>
        public string MenuTranslation
        {
            get => _menuTranslation;
            set
            {
                _menuTranslation = value;
                OnPropertyChanged(nameof(MenuTranslation));
            }
        }

        public Privilege Privilege
        {
            get => _privilege;
            set
            {
                _privilege = value;
                OnPropertyChanged(nameof(Privilege));
            }
        }
        public int? ParentMenuID
        {
            get => _parentMenuID;
            set
            {
                _parentMenuID = value;
                OnPropertyChanged(nameof(ParentMenuID));
            }
        }
        public Menu ParentMenu
        {
            get => _parentMenu;
            set
            {
                _parentMenu = value;
                OnPropertyChanged(nameof(ParentMenu));
            }
        }
        public int DisplayOrder
        {
            get => _displayOrder;
            set
            {
                _displayOrder = value;
                OnPropertyChanged(nameof(DisplayOrder));
            }
        }
        public string IconPath
        {
            get => _iconPath;
            set
            {
                _iconPath = value;
                OnPropertyChanged(nameof(IconPath));
            }
        }

        public ObservableCollection<Menu> NextLevelMenus
        {
            get => _nextLevelMenus;
            set
            {
                _nextLevelMenus = value;
                OnPropertyChanged(nameof(NextLevelMenus));
            }
        }

        public ObservableCollection<MenuTranslation> MenuTranslationList
        {
            // Creates an empty list on first read, so this getter never returns null, unlike
            // NextLevelMenus after a null assignment.
            get => _menuTranslationList ?? (_menuTranslationList = new ObservableCollection<MenuTranslation>());
            set
            {
                _menuTranslationList = value;
                OnPropertyChanged(nameof(MenuTranslationList));
            }
        }

        /// <summary>
        /// A stored flag, not a computed one: a menu with items in NextLevelMenus still reports
        /// false until someone sets this.
        /// </summary>
        public bool HasChild
        {
            get => _hasChild;
            set
            {
                _hasChild = value;
                OnPropertyChanged(nameof(HasChild));
            }
        }

        /// <summary>
        /// Holds view state only; changing it does not touch NextLevelMenus.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }
        #endregion
    }
}
