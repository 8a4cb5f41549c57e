/*
 * Backs a WPF detail view for one Menu record and its MenuTranslation rows, driven by Prism
 * navigation. OnNavigatedTo reads a Command parameter and either starts a new parent or child
 * menu, loads a stored menu read-only, or switches to edit mode. OnEdit, OnSave and OnCancel then
 * move the view between read-only and editable states. Each translation row carries a ListAction
 * that the delete, save and initialization steps set, and MenuTranslationCollection shows the list
 * with Deleting rows hidden. Leaving or cancelling with pending changes first asks the user, and
 * saves and cancels publish MenuUpdatedEvent with the HashCode received on navigation.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;


namespace BELTATRO.Infra.ViewModels
{
    public class MenuDetailsViewModel : ListDetailsViewModelBase<Menu, IMenuService>, INavigationAware, IConfirmNavigationRequest
    {
        /// <summary>
        /// Shows the confirmation and information dialogs used before leaving, cancelling or
        /// deleting.
        /// </summary>
        IDialogService _dialogService;
        /// <summary>
        /// Supplies the privilege list, which is fetched only the first time it is needed and then
        /// reused.
        /// </summary>
        IPrivilegeService _privilegeService;

        public DelegateCommand EditCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        bool _isNew = false;
        /// <summary>
        /// Reset to false at the start of every navigation, so only the NewParent command leaves it
        /// true; NewChild leaves it false.
        /// </summary>
        public bool IsNew
        {
            get { return _isNew; }
            set { SetProperty(ref _isNew, value); }
        }

        Privilege _selectedPrivilege;
        public Privilege SelectedPrivilege
        {
            get { return _selectedPrivilege; }
            set
            {
                // Setting the selection also closes the privilege editor. Setting it to null
                // clears the menu's own Privilege as well.
                SetProperty(ref _selectedPrivilege, value);
                // The chosen privilege is the one the menu is saved with.
                if (_entity != null) _entity.Privilege = value;
                IsEditingPrivilege = false;
            }
        }

        MenuLevelCodes _menuLevelCodes;
        public MenuLevelCodes MenuLevels
        {
            get { return _menuLevelCodes; }
            set { SetProperty(ref _menuLevelCodes, value); }
        }

        CultureCodes _cultureCodes;
        public CultureCodes Cultures
        {
            get { return _cultureCodes; }
            set { SetProperty(ref _cultureCodes, value); }
        }

        private ObservableCollection<Privilege> _privilegeList= new ObservableCollection<Privilege>();
        public ObservableCollection<Privilege> PrivilegeList
        {
            get { return _privilegeList; }
            set { SetProperty(ref _privilegeList, value); }
        }

        bool _isEditingPrivilege = false;
        /// <summary>
        /// Turned off whenever a privilege is selected, including when the selection is cleared to
        /// null.
        /// </summary>
        public bool IsEditingPrivilege
        {
            get { return _isEditingPrivilege; }
            set { SetProperty(ref _isEditingPrivilege, value); }
        }

        private ICollectionView _menuTranslationCollection;
        public ICollectionView MenuTranslationCollection
        {
            get { return _menuTranslationCollection; }
            set { SetProperty(ref _menuTranslationCollection, value); }
        }

        /// <summary>
        /// Hides translation rows marked Deleting. They stay in MenuTranslationList until saved but
        /// vanish from the grid.
        /// </summary>
        private bool Filter(object menuTranslation)
        {
            if (((menuTranslation as MenuTranslation).Action == ListAction.Deleting)) return false;
            return true;
        }

        public MenuDetailsViewModel(IMenuService menuService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService, IPrivilegeService privilegeService, 
                                MenuLevelCodes menuLevelCodes, CultureCodes cultureCodes)
            : base(menuService, loginUser, ea)
        {
            this.EditCommand = new DelegateCommand(OnEdit);
            this.SaveCommand = new DelegateCommand(OnSave);
            this.CancelCommand = new DelegateCommand(OnCancel);

            // The code lists are stored in the fields directly, so no property change is raised
            // while the object is being constructed.
            this._dialogService = dialogService;
            this._privilegeService = privilegeService;

            //Codes
            this._menuLevelCodes = menuLevelCodes;
            this._cultureCodes = cultureCodes;
        }

        #region INavigationAware
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext)
        {
            return base.IsNavigationTarget(navigationContext);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            //2. Data Navigation
            string command = navigationContext.Parameters.GetValue<string>("Command");
            // Kept in _hashcode and passed back unchanged in every MenuUpdatedEvent this view
            // model publishes.
            _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");
            Menu entity = null;
            int menuID = -1;

            // Cleared before the switch, so an unknown command or an early return still leaves
            // IsNew false.
            IsNew = false;

            switch (command)
            {
                case "NewParent":
                    //2.1.1 new Parent Entity
                    this.IsReadOnly = false;

                    this.Entity = new Menu();
                    // Find returns null when no level code has the CodeName "1", and the new menu
                    // is then left without a level.
                    this.Entity.MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeName.Equals("1"));
                    this.Entity.HasChild = false;
                    this.Entity.setEventHandler(this._propertyChangedEventHandler);
                    // Also writes null into the new menu's Privilege through the setter, so a new
                    // menu starts with no privilege.
                    SelectedPrivilege = null;

                    //MenuTranslation
                    this.MenuTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.MenuTranslationList);


                    //2.1.1.1 Save Button Mode
                    this.IsChanged = false;
                    this.IsNew = true;
                    return;

                case "NewChild":
                    //2.1.2 new Child Entity
                    this.IsReadOnly = false;

                    this.Entity = new Menu();
                    // Same lookup as for a parent menu, but with CodeName "2". The parent ID and
                    // object come from the navigation parameters.
                    this.Entity.MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeName.Equals("2"));
                    this.Entity.ParentMenuID = navigationContext.Parameters.GetValue<int>("ParentMenuID");
                    this.Entity.ParentMenu = navigationContext.Parameters.GetValue<Menu>("ParentMenu");
                    this.Entity.HasChild = false;
                    this.Entity.setEventHandler(this._propertyChangedEventHandler);
                    SelectedPrivilege = null;

                    //MenuTranslation
                    this.MenuTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.MenuTranslationList);


                    //2.1.2.1 Save Button Mode
                    this.IsChanged = false;
                    return;

                case "Show":
                    //2.1.3 변경없이 단순 보기
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)                     //자료가 없는 경우
                    {
                        // When the list sent no rows, no menu is loaded and the view only flags
                        // that there is nothing to show.
                        Nothing = true;
                    }
                    else
                    {
                        menuID = navigationContext.Parameters.GetValue<int>("MenuID");
                        entity = _entityService.GetMenuByID(menuID);

                        this.Entity = entity;
                        this.Entity.setEventHandler(this._propertyChangedEventHandler);
                        // The menu read by ID is given the ParentMenu object passed by the caller,
                        // replacing whatever parent the service returned.
                        this.Entity.ParentMenu = navigationContext.Parameters.GetValue<Menu>("ParentMenu");

                        //Read Privileges
                        if (_privilegeList.Count == 0)
                        {
                            // Fetched only when the list is still empty, so later navigations
                            // reuse the privileges loaded on the first Show.
                            PrivilegeList = new ObservableCollection<Privilege>(_privilegeService.GetPrivileges(""));
                        }
                        //Selected Privilege
                        try
                        {
                            // First throws when no privilege has the menu's PrivilegeID. The catch
                            // then clears the selection, which also sets the menu's Privilege to
                            // null.
                            SelectedPrivilege = PrivilegeList.First(p => p.PrivilegeID == this.Entity.Privilege?.PrivilegeID);
                        }
                        catch
                        {
                            SelectedPrivilege = null;
                        }

                        //MenuTranslation
                        this.MenuTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.MenuTranslationList);
                        // Assigning Filter makes the view re-check every row, so rows already
                        // marked Deleting are hidden at once.
                        this.MenuTranslationCollection.Filter = new Predicate<object>(Filter);

                        this.Nothing = false;
                    }

                    //2.1.3.2 Save Button Mode
                    SetInitialization();
                    this.IsReadOnly = true;
                    this.IsChanged = false;
                    return;
                case "Edit":
                    //2.1.4 변경 모드
                    this.IsReadOnly = false;
                    this.IsChanged = false;
                    return;

                // Any other command leaves the state unchanged, apart from _hashcode and IsNew,
                // which were set before the switch.
                default:

                    return;
            }
        }

        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }
        #endregion

        #region IConfirmNavigationRequest
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Stays true unless the user answers No, so closing the dialog any other way still
            // lets navigation go ahead.
            bool doNavi = true;

            // No question is asked only when IsChanged is false and either there is no menu, or
            // the menu and every translation row are free of Creating, Updating and Deleting. For
            // example, one row still marked Creating brings up the dialog.
            if ((!IsChanged) && ((this.Entity == null) ||
                                    (this.Entity.Action != ListAction.Deleting && this.Entity.Action != ListAction.Creating && this.Entity.Action != ListAction.Updating) &&
                                    !(this.Entity.MenuTranslationList != null && this.Entity.MenuTranslationList.Any(
                                                                                    mt => (mt.Action == ListAction.Deleting || mt.Action == ListAction.Creating) ||
                                                                                            mt.Action == ListAction.Updating))))
            {
            }
            else
            {
                var parameters = new DialogParameters();

                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // Prism's ShowDialog is modal, so the callback has set doNavi before
                // continuationCallback is reached.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                    {
                        doNavi = false;
                    }
                });
            }

            // Passing false keeps the user on this view and discards the navigation request.
            continuationCallback(doNavi);
        }
        #endregion

        #region Button Command
        public void OnEdit()
        {
            // Unlocks the current menu for editing without reloading it.
            this.IsReadOnly = false;
            this.IsChanged = false;
        }

        public void OnSave()
        {
            Menu result = null;

            //Inserting or Updating
            if (_entity.MenuID == 0)
            {
                var i = _entityService.AddMenu(_entity, _loginUser);

                // A non-zero return is taken as the new ID. On zero, the view stays editable and
                // no event is published.
                if (i != 0)
                {
                    _entity.MenuID = i;
                    result = _entity;

                    this.IsReadOnly = true;
                    this.IsChanged = false;
                    // Resets all ListAction flags after the write, so the saved state counts as
                    // unchanged.
                    SetInitialization();
                    // The event tells listeners which menu was added and carries the HashCode from
                    // navigation.
                    _eventAggregator.GetEvent<MenuUpdatedEvent>().Publish(new EventArgsMenu("New", _entity, _hashcode));
                }
            }
            else
            {
                _entityService.UpdateMenu(_entity, _loginUser);

                this.IsReadOnly = true;
                this.IsChanged = false;
                SetInitialization();
                _eventAggregator.GetEvent<MenuUpdatedEvent>().Publish(new EventArgsMenu("Update", _entity, _hashcode));
            }

            // Runs after both branches, including an insert that returned 0.
            this.Nothing = false;
        }

        public void OnCancel()
        {
            bool doCancel = true;

            // Uses the same pending-change test as ConfirmNavigationRequest. The dialog is shown
            // only when something is pending.
            if ((!IsChanged) && ((this.Entity == null) ||
                                    (this.Entity.Action != ListAction.Deleting && this.Entity.Action != ListAction.Creating && this.Entity.Action != ListAction.Updating) &&
                                    !(this.Entity.MenuTranslationList != null && this.Entity.MenuTranslationList.Any(
                                                                                    mt => (mt.Action == ListAction.Deleting || mt.Action == ListAction.Creating) ||
                                                                                            mt.Action == ListAction.Updating))))
            {
            }
            else
            {
                var parameters = new DialogParameters();
                    
                parameters.Add("Message",(string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);

                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                    {
                        doCancel = false;
                    }
                });
            }

            if(doCancel && this.Entity != null)
            {
                // An unsaved menu is dropped. Because Entity is cleared first, the Cancel event is
                // published with a null menu.
                if (this.Entity.MenuID == 0)
                {
                    this.IsChanged = false;

                    this.Entity = null;
                    _eventAggregator.GetEvent<MenuUpdatedEvent>().Publish(new EventArgsMenu("Cancel", Entity, _hashcode));
                }
                else
                { 
                    // The parent is saved first because the freshly read menu replaces Entity, and
                    // the old parent is set on it again afterwards.
                    Menu parent = this.Entity.ParentMenu;
                    // Reloads the stored menu, which throws away every unsaved edit and row flag.
                    Menu ent = _entityService.GetMenuByID(Entity.MenuID);

                    this.Entity = ent;
                    this.Entity.setEventHandler(this._propertyChangedEventHandler);
                    this.Entity.ParentMenu = parent;

                    //Read Privileges
                    if (_privilegeList.Count == 0)
                    {
                        PrivilegeList = new ObservableCollection<Privilege>(_privilegeService.GetPrivileges(""));
                    }
                    //Selected Privilege
                    try
                    {
                        // Same lookup as in Show. When nothing matches, the selection and the
                        // menu's Privilege are cleared.
                        SelectedPrivilege = PrivilegeList.First(p => p.PrivilegeID == this.Entity.Privilege?.PrivilegeID);
                    }
                    catch
                    {
                        SelectedPrivilege = null;
                    }

                    //MenuTranslation
                    this.MenuTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.MenuTranslationList);
                    this.MenuTranslationCollection.Filter = new Predicate<object>(Filter);

                    this.Nothing = false;

                    //2.1.3.2 Save Button Mode
                    SetInitialization();
                    this.IsReadOnly = true;
                    this.IsChanged = false;
                }
            }
        }

        /// <summary>
        /// Called after a load, a save or a cancel. It requires a non-null Entity and
        /// MenuTranslationList.
        /// </summary>
        void SetInitialization()
        {
            this.Entity.Action = ListAction.Initialized;
            this.Entity.IsInitialized = true;

            // Iterates a copy of the list and sets every row to Initialized, including rows still
            // marked Deleting.
            foreach (var menuTranslation in this.Entity.MenuTranslationList.ToList())
            {
                menuTranslation.Action = ListAction.Initialized;
                menuTranslation.IsInitialized = true;
            }
        }
        #endregion

        #region Child Grid Control Commands
        protected sealed override void OnNew()
        {
            // New rows start as Creating, so OnDelete can drop them outright and the
            // pending-change check sees them.
            this.Entity.MenuTranslationList.Add(new MenuTranslation() { Action = ListAction.Creating});
            MenuTranslationCollection = CollectionViewSource.GetDefaultView(Entity.MenuTranslationList);
        }

        protected sealed override void OnDelete()
        {
            // With no row selected, an information dialog is shown and nothing is changed.
            if(!this.Entity.MenuTranslationList.Any(mt => mt.IsSelected == true))
            {
                var parameters = new DialogParameters();
                var message = (string)Application.Current.Resources["Information.NotSelected"];

                parameters.Add("Message", message);

                _dialogService.ShowDialog("InformationDialog", parameters, r =>
                {
                }, "InformDialogWindow");
            }
            else
            { 
                // Remove the only new item
                foreach (var mtrans in this.Entity.MenuTranslationList.ToList())
                {
                    if (mtrans.Action == ListAction.Creating && mtrans.IsSelected == true)
                    {
                        this.Entity.MenuTranslationList.Remove(mtrans);
                    }
                }

                // Stored rows, changed or not, are only marked Deleting and deselected, so the
                // save can remove them.
                foreach (var mtrans in this.Entity.MenuTranslationList)
                {
                    if (mtrans.IsSelected == true)
                    {
                        // Rows already marked Deleting are left as they are. For example, with A
                        // (Creating), B (Initialized) and C (Updating) all selected, A is removed
                        // and B and C become Deleting and are deselected.
                        if (mtrans.Action == ListAction.Initialized || mtrans.Action == ListAction.Updating)
                        {
                            mtrans.Action = ListAction.Deleting;
                            mtrans.IsSelected = false;
                        }
                    }
                }

                //Refresh the MenuTranslationList => re-define collection view due to exists of deleted items.
                MenuTranslationCollection = CollectionViewSource.GetDefaultView(Entity.MenuTranslationList);
                // Assigning the filter again refreshes the view, which is what hides the rows just
                // marked Deleting.
                MenuTranslationCollection.Filter = new Predicate<object>(Filter);
            }
        }

        protected sealed override void OnRefresh()
        {
            // Binds the grid to the current menu's translation list again without setting a
            // filter.
            MenuTranslationCollection = CollectionViewSource.GetDefaultView(Entity.MenuTranslationList);
        }
        #endregion
    }
}
