/*
 * Keeps the top-level menu list loaded from IMenuService and drives the "MenuDetails" region by
 * navigating its MenuDetails view with parameters: a Command of Show, NewParent or NewChild, plus
 * EntityCount, MenuID, ParentMenu and this instance's identity hash. Each navigation reports back
 * through selectionNavigationCallback, which either records the selection as the previous one or
 * reverts to it. Changes made in the details view come back as MenuUpdatedEvent and are patched
 * into the list by OnUpdate. OnLoad must run first, because it registers the details view with its
 * region and fills the list.
 */
using BELTATRO.Core;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    public class MenuListViewModel : BindableBase
    {
        #region 생성자, 소멸자

        /// <summary>
        /// Every MenuUpdatedEvent reaches OnUpdate, including events meant for other instances, so
        /// the Cancel branch filters by identity hash.
        /// </summary>
        public MenuListViewModel(IEventAggregator eventAggregator, IMenuService menuService, IRegionManager regionManager, IEventAggregator ea, ILoginUser loginUser)
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            SelectedCommand = new DelegateCommand<object>(OnSelect);
            NewParentCommand = new DelegateCommand(OnNewParent);
            NewChildCommand = new DelegateCommand<int?>(OnNewChild);
            DeleteCommand = new DelegateCommand<object>(OnDelete);

            _eventAggregator = eventAggregator;
            _menuService = menuService;
            _regionManager = regionManager;
            _loginUser = loginUser;

            _eventAggregator.GetEvent<MenuUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.Menu"];
        }
        #endregion

        #region 이벤트 및 델리게이트
        private readonly IEventAggregator _eventAggregator;
        private IMenuService _menuService;
        private IRegionManager _regionManager;
        private ILoginUser _loginUser;
        #endregion

        #region 명령
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand<object> SelectedCommand { get; private set; }
        public DelegateCommand NewParentCommand { get; private set; }
        public DelegateCommand<int?> NewChildCommand { get; private set; }
        public DelegateCommand<object> DeleteCommand { get; private set; }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// Holds only top-level menus; a menu's children sit in its NextLevelMenus. An empty list
        /// also tells OnLoad that nothing has been loaded yet.
        /// </summary>
        private ObservableCollection<Menu> _menu = new ObservableCollection<Menu>();
        protected int _updatedID;
        /// <summary>
        /// Set in OnUpdate to this instance's identity hash, then compared with the hash carried by
        /// a Cancel event.
        /// </summary>
        protected int _hash;

        /// <summary>
        /// 메뉴
        /// </summary>
        public ObservableCollection<Menu> Menu
        {
            get { return _menu; }
            set { SetProperty(ref _menu, value); }
        }

        /// <summary>
        /// 제목
        /// </summary>
        protected string _title;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// 이전에 선택된 메뉴
        /// </summary>
        protected Menu _previousMenu = null;

        /// <summary>
        /// 선택된 메뉴
        /// </summary>
        protected Menu _selectedMenu = null;

        /// <summary>
        /// 상태
        /// </summary>
        protected string _status = "";

        /// <summary>
        /// 수정가능
        /// </summary>
        protected bool _isEditable = false;

        public bool IsEditable
        {
            get { return _isEditable; }
            set { SetProperty(ref _isEditable, value); }
        }

        /// <summary>
        /// 변경
        /// </summary>
        protected bool _isChanged = false;

        public bool IsChanged
        {
            get { return _isChanged; }
            set { SetProperty(ref _isChanged, value); }
        }

        private bool _sortUpdate = false;

        public bool SortUpdate
        {
            get { return _sortUpdate; }
            set { SetProperty(ref _sortUpdate, value); }
        }

        /// <summary>
        /// 선택된 메뉴
        /// </summary>
        public Menu SelectedMenu
        {
            get { return _selectedMenu; }
            set { SetProperty(ref _selectedMenu, value); }
        }

        /// <summary>
        /// 지역 관리자
        /// </summary>
        public IRegionManager LocalRegionManager
        {
            // The setter replaces the region manager that every later navigation request uses.
            get { return _regionManager; }
            set { SetProperty(ref _regionManager, value); }
        }
        #endregion

        #region 명령구현
        /// <summary>
        /// The empty-list check means repeated Loaded events do not register the view or reload
        /// again once menus exist. For example, if the service returns three top-level menus, the
        /// first one is marked selected and shown.
        /// </summary>
        protected void OnLoad()
        {
            if (_menu.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("MenuDetails", typeof(Infra.Views.MenuDetails));
                GetAllMenus();

                if (_menu.Count == 0)
                {
                    var navigationParameters = new NavigationParameters();
                    navigationParameters.Add("Command", "Show");
                    navigationParameters.Add("EntityCount", 0);
                    // RuntimeHelpers.GetHashCode gives an identity hash that ignores any override,
                    // so the details view can tag its events with the instance that opened it.
                    navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                    _regionManager.RequestNavigate("MenuDetails", nameof(Infra.Views.MenuDetails), selectionNavigationCallback, navigationParameters);
                }
                else
                {
                    _menu[0].IsSelected = true;
                    OnSelect(_menu[0]);
                }
            }
        }

        /// <summary>
        /// The parameter must be a Menu. This method only navigates; SelectedMenu is not set here.
        /// </summary>
        private void OnSelect(object commandParameter)
        {
            if (commandParameter != null)
            {
                Menu menu = commandParameter as Menu;
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");
                navigationParameters.Add("EntityCount", 1);
                navigationParameters.Add("MenuID", menu.MenuID);
                // Only top-level entries are searched, so a parent deeper in the tree is not found
                // and null is passed as ParentMenu.
                navigationParameters.Add("ParentMenu", Menu.ToList().Find(m => m.MenuID == menu.ParentMenuID));
                navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("MenuDetails", nameof(Infra.Views.MenuDetails), selectionNavigationCallback, navigationParameters);
            }
        }

        /// <summary>
        /// Unlike Show, this request carries no EntityCount or MenuID, only the command and the
        /// hash.
        /// </summary>
        private void OnNewParent()
        {
            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("Command", "NewParent");
            navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("MenuDetails", nameof(Infra.Views.MenuDetails), selectionNavigationCallback, navigationParameters);
        }

        /// <summary>
        /// The ParentMenuID key is always added, even when it is null. For a parameter of 5, the
        /// top-level entry with MenuID 5 becomes ParentMenu.
        /// </summary>
        private void OnNewChild(int? commandParameter)
        {
            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("Command", "NewChild");
            navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            navigationParameters.Add("ParentMenuID", commandParameter);
            if (commandParameter.HasValue)
            {
                navigationParameters.Add("ParentMenu", Menu.ToList().Find(m => m.MenuID == commandParameter.GetValueOrDefault()));
            }
            else
            {
                // Adding null explicitly keeps the ParentMenu key present for the details view.
                navigationParameters.Add("ParentMenu", null);
            }
            _regionManager.RequestNavigate("MenuDetails", nameof(Infra.Views.MenuDetails), selectionNavigationCallback, navigationParameters);
        }

        /// <summary>
        /// The menu is deleted through the service first; the local list is then trimmed and
        /// reloaded, and the first menu (or the empty view) is shown. The reload and reselection
        /// run even when no menu was passed.
        /// </summary>
        private void OnDelete(object commandParameter)
        {
            if (commandParameter != null)
            {
                Menu menu = commandParameter as Menu;
                _menuService.DeleteMenu(menu.MenuID);

                // A menu with no ParentMenuID is treated as top-level and removed straight from
                // the list.
                if (!menu.ParentMenuID.HasValue)
                {
                    Menu.Remove(menu);
                }
                else
                {
                    // Only top-level entries are searched; a deeper parent is left to the reload
                    // below.
                    Menu parentMenu = Menu.FirstOrDefault(m => m.MenuID == menu.ParentMenuID.GetValueOrDefault());
                    parentMenu?.NextLevelMenus.Remove(menu);
                }
            }

            // The reload replaces the whole collection, so the list matches the service after
            // deletion.
            GetAllMenus();

            if (_menu.Count == 0)
            {
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");
                navigationParameters.Add("EntityCount", 0);
                navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("MenuDetails", nameof(Infra.Views.MenuDetails), selectionNavigationCallback, navigationParameters);
            }
            else
            {
                _menu[0].IsSelected = true;
                OnSelect(_menu[0]);
            }
        }

        #endregion


        #region 이벤트 핸들러
        /// <summary>
        /// args.Type selects the branch. New and Update change the list in place, and Cancel
        /// restores the previous selection. Any other type changes nothing except the SortUpdate
        /// toggle.
        /// </summary>
        protected void OnUpdate(EventArgsMenu args)
        {
            _status = args.Type;
            Menu updatedMenu = args.Menu;
            _hash = RuntimeHelpers.GetHashCode(this);

            switch (_status)
            {
                case "New":
                    // A new top-level menu is appended to the end of the list. A new child is not
                    // added here, so it must already be in its parent's NextLevelMenus.
                    if (updatedMenu.ParentMenu == null)
                    {
                        Menu.Add(updatedMenu);
                        Menu.OrderBy(m => m.DisplayOrder);
                    }
                    else
                    {
                        updatedMenu.ParentMenu.NextLevelMenus.OrderBy(m => m.DisplayOrder);
                    }
                    break;

                case "Update":
                    if (updatedMenu.ParentMenu == null)
                    {
                        // The entry is found by MenuID among top-level menus.
                        int index = Menu.IndexOf(Menu.Where(m => m.MenuID == updatedMenu.MenuID).FirstOrDefault());
                        // The existing child collection is copied onto the incoming object, so
                        // replacing the entry keeps its subtree.
                        updatedMenu.NextLevelMenus = Menu[index].NextLevelMenus;
                        Menu[index] = updatedMenu;
                        Menu.OrderBy(m => m.DisplayOrder);
                    }
                    else
                    {
                        // A child is looked up and replaced only within its own parent's
                        // NextLevelMenus.
                        int index = updatedMenu.ParentMenu.NextLevelMenus.IndexOf(updatedMenu.ParentMenu.NextLevelMenus.Where(m => m.MenuID == updatedMenu.MenuID).FirstOrDefault());
                        updatedMenu.ParentMenu.NextLevelMenus[index] = updatedMenu;
                        updatedMenu.ParentMenu.NextLevelMenus.OrderBy(m => m.DisplayOrder);
                    }
                    break;

                case "Cancel":
                    // Only the instance whose hash matches the event's HashCode reacts, so a
                    // cancel in one details view does not move another list's selection.
                    if (_hash == args.HashCode)
                    {
                        if (_menu.Count == 0)
                        {
                            var navigationParameters = new NavigationParameters();
                            navigationParameters.Add("Command", "Show");
                            navigationParameters.Add("EntityCount", 0);
                            navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                            _regionManager.RequestNavigate("MenuDetails", nameof(Infra.Views.MenuDetails), selectionNavigationCallback, navigationParameters);
                        }
                        else
                        {
                            SelectedMenu = _previousMenu;
                            OnSelect(_previousMenu);
                        }
                    }

                    break;

                default:
                    break;
            }
            // Flipping the flag raises a property change after every event, including unknown
            // types, which the view can observe.
            SortUpdate = !SortUpdate;
        }


        /// <summary>
        /// 선택 변경
        /// </summary>

        protected void selectionNavigationCallback(NavigationResult nr)
        {
            // Result is a nullable bool, and null is treated like false. On success the current
            // selection becomes the one to fall back to and editing is switched off. Otherwise
            // SelectedMenu is reverted to the previous menu.
            var retVal = nr.Result;
            if (retVal.GetValueOrDefault() == true)
            {
                _previousMenu = _selectedMenu;
                IsEditable = false;
            }
            else
            {
                SelectedMenu = _previousMenu;
            }

        }

        /// <summary>
        /// 저장후 선택 변경
        /// </summary>

        protected void saveNavigationCallback(NavigationResult nr)
        {
            // Only an explicit false turns editing back on; true or null leaves IsEditable
            // unchanged.
            var retVal = nr.Result;
            if (retVal == false)
            {
                IsEditable = true;
            }
        }
        #endregion

        /// <summary>
        /// Assigning through the property raises PropertyChanged, so bindings follow the new
        /// collection.
        /// </summary>
        protected void GetAllMenus()
        {
            Menu = new ObservableCollection<Menu>(_menuService.GetAllMenus());
        }
    }
}
