/*
 * Backs the shell window: it shows the logged-in user's name and organizational unit, tracks the
 * menu's width and collapsed state, and selects tabs in the tab region. The name and unit are
 * refreshed whenever the shared login user raises PropertyChanged, and SelectedIndex follows
 * TabUpdatedEvent messages from the event aggregator. Commands close tabs, open the password and
 * network-drive dialogs in the custom dialog window, and log out by restarting the application.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.App.Views;
using BELTATRO.Core.Interfaces;
using System;
using System.Diagnostics;
using BELTATRO.Core.Events;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using BELTATRO.Core.Infra.Model;

namespace BELTATRO.App.ViewModels
{
    public class MainWindowViewModel : BindableBase
    {
        private readonly ILoginUser _loginUser;
        private IRegionManager _regionManager;
        private IEventAggregator _eventAggregator;
        private IDialogService _dialogService;
        private IAppUserService _appUserService;
        private string _title = "Prism Application";
        public DelegateCommand<object> CloseTabCommand { get; private set; }
        public DelegateCommand MenuCollapseCommand { get; private set; }
        public DelegateCommand MenuExpandCommand { get; private set; }
        public DelegateCommand MenuCollapseOnceCommand { get; private set; }
        public DelegateCommand MenuExpandOnceCommand { get; private set; }
        public DelegateCommand ChangePasswordCommand { get; private set; }
        public DelegateCommand ChangeNetworkDriveInfoCommand { get; private set; }
        public DelegateCommand LogoutCommand { get; private set; }
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _userName = "";
        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        private string _organizationalUnit = "";
        public string OrganizationalUnit
        {
            get { return _organizationalUnit; }
            set { SetProperty(ref _organizationalUnit, value); }
        }

        /// <summary>
        /// Index of the selected tab; set only from TabUpdatedEvent in OnUpdate.
        /// </summary>
        private int _selectedIndex;
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { SetProperty(ref _selectedIndex, value); }
        }

        /// <summary>
        /// 200 is the expanded width and 30 the collapsed width; the menu commands switch between
        /// these two values.
        /// </summary>
        private double _menuWidth = 200;
        public double MenuWidth
        {
            get { return _menuWidth; }
            set { SetProperty(ref _menuWidth, value); }
        }

        /// <summary>
        /// Pinned collapsed state. The "Once" commands read it but never change it, so a temporary
        /// width change leaves it intact.
        /// </summary>
        private bool _isMenuCollapse = false;
        public bool IsMenuCollapse
        {
            get { return _isMenuCollapse; }
            set { SetProperty(ref _isMenuCollapse, value); }
        }

        private AppConfig _appConfig;
        public AppConfig AppConfig
        {
            get { return _appConfig; }
            set { SetProperty(ref _appConfig, value); }
        }

        public MainWindowViewModel(ILoginUser loginUser,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IDialogService dialogService,
            IAppUserService appUserService,
            AppConfig appConfig
            )
        {
            CloseTabCommand = new DelegateCommand<object>(OnExecuteCloseCommand);
            MenuCollapseCommand = new DelegateCommand(OnMenuCollapseCommand);
            MenuExpandCommand = new DelegateCommand(OnMenuExpandCommand);
            MenuCollapseOnceCommand = new DelegateCommand(OnMenuCollapseOnceCommand);
            MenuExpandOnceCommand = new DelegateCommand(OnMenuExpandOnceCommand);
            ChangePasswordCommand = new DelegateCommand(OnChangePasswordCommand);
            ChangeNetworkDriveInfoCommand = new DelegateCommand(OnChangeNetworkDriveInfoCommand);
            LogoutCommand = new DelegateCommand(OnLogout);
            _regionManager = regionManager;
            _loginUser = loginUser;
            // Any property change on the login user refreshes both display strings, whichever
            // property changed.
            _loginUser.PropertyChanged += OnPropertyChanged;
            _eventAggregator = eventAggregator;
            // Tab-adding or tab-moving code publishes this event, and OnUpdate turns it into a tab
            // selection.
            _eventAggregator.GetEvent<TabUpdatedEvent>().Subscribe(OnUpdate);
            _dialogService = dialogService;
            _appUserService= appUserService;
            _appConfig = appConfig;

        }

        private void OnMenuCollapseCommand()
        {
            MenuWidth = 30;
            IsMenuCollapse = true;
            var p = new NavigationParameters();
            // The Collapse parameter is passed to the MainMenu view through navigation, so the
            // menu itself can react to being collapsed.
            p.Add("Command", "Collapse");
            _regionManager.RequestNavigate("MenuRegion", "MainMenu", p);
        }

        /// <summary>
        /// Has an effect only while the menu is pinned collapsed. Example: collapsed with the width
        /// at 200 after an ExpandOnce, this puts it back to 30; when expanded, it does nothing and
        /// the width stays 200.
        /// </summary>
        private void OnMenuCollapseOnceCommand()
        {
            if (IsMenuCollapse)
            {
                MenuWidth = 30;
            }
        }

        private void OnMenuExpandCommand()
        {
            MenuWidth = 200;
            IsMenuCollapse = false;
        }

        private void OnMenuExpandOnceCommand()
        {
            // Mirrors OnMenuCollapseOnceCommand: while pinned collapsed it widens the menu to 200
            // without clearing IsMenuCollapse.
            if (IsMenuCollapse)
            {
                MenuWidth = 200;
            }
        }

        private void OnChangePasswordCommand()
        {
            var d = new DialogParameters();
            // The dialog receives the user record fetched again by the login user's ID, not the
            // login user object itself.
            d.Add("AppUser", _appUserService.GetUserByID(_loginUser.AppUserID));
            d.Add("IsAdminMode", false);
            // The result callback is empty, so nothing here reacts to how the dialog closes.
            _dialogService.ShowDialog("ChangePasswordDialog", d, r => { }, "CustomDialogWindow");
        }

        private void OnLogout()
        {
            // Starts a new copy of the application, which shows the login screen again, then shuts
            // down this one.
            Process.Start(Application.ResourceAssembly.Location);
            Application.Current.Shutdown();
        }

        private void OnChangeNetworkDriveInfoCommand()
        {
            var d = new DialogParameters();
            // Unlike the password dialog, this passes the login user object itself and sets admin
            // mode to true.
            d.Add("AppUser", _loginUser);
            d.Add("IsAdminMode", true);
            _dialogService.ShowDialog("ChangeNetworkDriveInfoDialog", d, r => { }, "CustomDialogWindow");

        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UserName = _loginUser.Name;
            // With no organizational unit set, the display value becomes null.
            OrganizationalUnit = _loginUser.OrganizationalUnit?.OrganizationalUnitName ?? null;
        }

        private void OnExecuteCloseCommand(object tabItem)
        {
            // The tab is deactivated before it is removed from the region.
            _regionManager.Regions["TabRegion"].Deactivate(tabItem);
            _regionManager.Regions["TabRegion"].Remove(tabItem);
        }
        protected void OnUpdate(EventArgsStrInt args)
        {
            var type = args.Type;
            var id = args.ID;

            // The type is compared by its string form, and any type other than ADD or MOVE leaves
            // the selection unchanged. Example: ADD with ID 3 selects index 2, while MOVE with ID
            // 3 selects index 3.
            switch (type.ToString())
            {
                case "ADD":
                    SelectedIndex = id - 1;
                    break;

                case "MOVE":
                    SelectedIndex = id;
                    break;

            }
        }
    }
}
