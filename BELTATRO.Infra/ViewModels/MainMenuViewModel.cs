/*
 * Holds the logged-in user's menu tree for the main menu and turns a menu choice into a tab in the
 * region named TabRegion. LoadedCommand fills Menu from the menu service. SelectedCommand either
 * moves to the tab already showing the chosen view or creates, registers and navigates to a new
 * one, and announces either case through TabUpdatedEvent. MenuUpdatedEvent, subscribed in the
 * constructor, keeps the displayed tree in step with menus added or edited elsewhere. Navigating
 * here with Command set to Collapse closes the expanded groups.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    public class MainMenuViewModel : BindableBase, INavigationAware
    {
        #region "vars"
        private IMenuService _menuService;
        private IRegionManager _regionManager;
        private ILoginUser _loginUser;
        private IContainerProvider _container;
        private IEventAggregator _eventAggregator;
        private IDialogService _dialogService;
        #endregion

        #region "Command"

        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand<object> SelectedCommand { get; private set; }
        #endregion

        #region "properties"
        /// <summary>
        /// Holds the top-level groups; each group's child items live in its NextLevelMenus.
        /// </summary>
        private ObservableCollection<Menu> _menu = new ObservableCollection<Menu>();
        public ObservableCollection<Menu> Menu
        {
            get { return _menu; }
            set { SetProperty(ref _menu, value); }
        }

        /// <summary>
        /// Flipped on each non-null selection, so the bound view sees a property change every time,
        /// whatever the current value.
        /// </summary>
        private bool _selectionToggle = false;
        public bool SelectionToggle
        {
            get { return _selectionToggle; }
            set { SetProperty(ref _selectionToggle, value); }
        }
        #endregion

        #region "methods"

        public MainMenuViewModel(IContainerProvider container, IMenuService menuService, IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService dialogService, ILoginUser loginUser)
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            SelectedCommand = new DelegateCommand<object>(OnSelect);
            _container = container;
            _menuService = menuService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            _loginUser = loginUser;

            _eventAggregator.GetEvent<MenuUpdatedEvent>().Subscribe(OnUpdate);
        }

        protected void OnLoad()
        {
            GetAllMenus();
        }

        private void OnSelect(object commandParameter)
        {
            if (commandParameter != null)
            {
                Menu menu = commandParameter as Menu;

                // An item without a Privilege, such as a group heading, opens nothing but still
                // flips SelectionToggle.
                if (menu.Privilege != null)
                {
                    IRegion tabRegion = _regionManager.Regions["TabRegion"];
                    bool createNew = true;
                    bool activateNew = true;

                    // Tab 화면에 이미 표시된 화면일 경우 활성화
                    bool viewExists = tabRegion.Views.Any(v => v.GetType().FullName == Type.GetType(menu.Privilege.ViewName).FullName);
                    if (viewExists)
                    {
                        // The index published with MOVE is the view's position in the region's
                        // Views order, for example 1 when the view is the second tab.
                        _eventAggregator.GetEvent<TabUpdatedEvent>().Publish(new EventArgsStrInt("MOVE", tabRegion.Views.ToList().FindIndex(c => c.GetType() == Type.GetType(menu.Privilege.ViewName))));
                        activateNew = false;
                    }

                    if (activateNew)
                    {
                        // A new tab is resolved from the container by the privilege's view type
                        // and must derive from ScopedRegionViewBase.
                        var tab = _container.Resolve(Type.GetType(menu.Privilege.ViewName)) as ScopedRegionViewBase;

                        // Passing true for createRegionManagerScope makes Add return a child
                        // region manager, which the tab keeps so that its own regions stay apart
                        // from those of other tabs.
                        tab.setLocalRegionManager(tabRegion.Add(tab, null, createNew));

                        NavigationParameters nP = new NavigationParameters();
                        nP.Add("Permission", "Sales");

                        _regionManager.RequestNavigate(tabRegion.Name, new Uri(tab.GetType().Name, UriKind.Relative), nP);
                        // ADD carries the view count after the addition, for example 3 when two
                        // tabs were already open.
                        _eventAggregator.GetEvent<TabUpdatedEvent>().Publish(new EventArgsStrInt("ADD", tabRegion.Views.Count()));
                    }
                }

                SelectionToggle = !SelectionToggle;
            }
        }

        // Received from EventAggregator
        private void OnUpdate(EventArgsMenu args)
        {
            // Only New and Update are handled; any other Type leaves the menu tree unchanged.
            switch (args.Type)
            {
                case "New":
                    Menu updatedMenu = args.Menu;

                    if (updatedMenu.ParentMenu == null)
                    {
                        Menu.Add(updatedMenu);
                        Menu.OrderBy(m => m.DisplayOrder);
                    }
                    else
                    {
                        try
                        {
                            // Single finds the parent by MenuID among the displayed groups,
                            // excluding the very instance the event carries as ParentMenu. No
                            // match or several matches throw, and the exception lands in the catch
                            // below.
                            Menu.Single(m => m.MenuID == updatedMenu.ParentMenu.MenuID && m.GetHashCode() != updatedMenu.ParentMenu.GetHashCode()).NextLevelMenus.Add(updatedMenu);
                        }
                        catch (Exception ex)
                        {
                            // GC에 의해 Instance가 삭제되었을 경우 ParentMenu에 Update되지 않으므로 무시
                        }

                        updatedMenu.ParentMenu.NextLevelMenus.OrderBy(m => m.DisplayOrder);
                    }
                    break;

                case "Update":
                    updatedMenu = args.Menu;
                    if (updatedMenu.ParentMenu == null)
                    {
                        // A group keeps its own items (the user's menus with their privileges; the menu
                        // list hangs its own items on the same updated object) and takes the new text.
                        // A menu this user's main menu does not show is skipped.
                        int index = Menu.IndexOf(Menu.Where(m => m.MenuID == updatedMenu.MenuID).FirstOrDefault());
                        // When no group matches, FirstOrDefault yields null, IndexOf then gives
                        // -1, and the update is dropped.
                        if (index < 0) break;

                        Menu[index].MenuTranslation = updatedMenu.MenuTranslation;
                        Menu.OrderBy(m => m.DisplayOrder);
                    }
                    else
                    {
                        int pMenu = Menu.IndexOf(Menu.Where(m => m.MenuID == updatedMenu.ParentMenu.MenuID).FirstOrDefault());
                        // A missing parent gives -1 for both lookups, so the child update is
                        // dropped rather than indexing Menu with -1.
                        int index = pMenu < 0 ? -1 : Menu[pMenu].NextLevelMenus.IndexOf(Menu[pMenu].NextLevelMenus.Where(m => m.MenuID == updatedMenu.MenuID).FirstOrDefault());
                        if (index < 0) break;

                        // Unlike a group, a child is replaced as a whole by the event's object,
                        // not just given its text.
                        Menu[pMenu].NextLevelMenus[index] = updatedMenu;
                        Menu[pMenu].NextLevelMenus.OrderBy(m => m.DisplayOrder);
                    }

                    break;
            }
        }

        // 로그인 후 User의 인가에 따른 Menu를 표시
        private void GetAllMenus()
        {
            // Assigning a new collection through the setter raises a change notification, so the
            // bound menu rebinds to the fresh list.
            Menu = new ObservableCollection<Menu>((_menuService.GetMyMenus(_loginUser)));
        }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets the region reuse this instance for every navigation request
            // aimed at it.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            int viewHashCode = navigationContext.Parameters.GetValue<int>("HashCode");

            // Only Collapse acts; other command values, including none, fall through.
            switch (command)
            {
                case "Collapse":
                    // MainMenu에서는 IsExpanded를 제외한 모든 변수는 삭제되어서는 안된다.
                    Menu.ToList().ForEach(m => {
                        m.IsExpanded = false;
                    });
                    break;
            }
        }
        #endregion
    }
}
