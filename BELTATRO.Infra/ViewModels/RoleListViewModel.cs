/*
 * Keeps a searchable list of roles and drives the RoleDetails region beside it only through Prism
 * navigation requests. Each action (load, select, edit, save, cancel, new, delete) builds a
 * NavigationParameters set whose "Command" entry tells the details view what to do. Most of these
 * also carry the selected RoleID and an "EntityCount" of 0 or 1. Every request also carries this
 * instance's identity hash under "HashCode". Every reload in this class goes through
 * GetEntitiesByName, which also chooses the selected row, while _previousEntity remembers the last
 * settled selection so Cancel can restore it.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Infra.ViewModels
{
    public class RoleListViewModel : ListBoxViewModelBase<Role, IRoleService>
    {
        IDialogService _dialogService;

        private bool _chkDelete;
        /// <summary>
        /// Bound flag passed to GetRoles as its second argument; setting it does not reload the
        /// list by itself, OnChecked does.
        /// </summary>
        public bool ChkDelete
        {
            get { return this._chkDelete; }
            set { SetProperty(ref this._chkDelete, value); }
        }

        public RoleListViewModel(IEventAggregator eventAggregator, IRoleService roleService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
            : base(eventAggregator, roleService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            // Role updates published through the event aggregator are handled by the inherited
            // OnUpdate.
            eventAggregator.GetEvent<RoleUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.Roles"];
        }

        protected sealed override void OnLoad()
        {
            // Only the first load does work; once the list holds rows, loading again keeps the
            // current list and selection.
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion(nameof(RoleDetails), typeof(RoleDetails));

                GetEntitiesByName();

                // With no roles there is no selection to trigger navigation, so the details view
                // is sent a Show command explicitly with EntityCount 0.
                if (_entityList.Count == 0)
                {
                    NavigationParameters param = new NavigationParameters();
                    param.Add("Command", "Show");
                    param.Add("EntityCount", 0);
                    // RuntimeHelpers.GetHashCode yields the identity hash of this instance,
                    // ignoring any GetHashCode override, so the value is the same in every request
                    // this object sends.
                    param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                    _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), selectionNavigationCallback, param);
                }
            }
        }

        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SearchText changes trigger a reload, and the ordinal comparison matches the
            // property name exactly.
            if (e != null && string.Equals(e.PropertyName, "SearchText", StringComparison.Ordinal))
            {
                GetEntitiesByName();
            }
        }

        protected sealed override void OnSelectionChanged()
        {
            // A non-empty _status suppresses one navigation: the change is skipped and the flag is
            // cleared below, so the next selection change navigates again.
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Show");
                param.Add("EntityCount", 1);
                param.Add("RoleID", _selectedEntity.RoleID);
                param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), selectionNavigationCallback, param);
            }

            if (_status != "") _status = "";
        }

        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                IsEditable = true;

                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Edit");
                param.Add("RoleID", _selectedEntity.RoleID);
                param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                // Edit navigates without a callback, so nothing runs here after the details view
                // receives the command.
                _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), param);
            }
        }

        protected sealed override void OnSave()
        {
            // IsEditable is cleared before navigating, and saveNavigationCallback runs once the
            // navigation completes.
            IsEditable = false;

            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Save");
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), saveNavigationCallback, param);
        }

        protected sealed override void OnCancel()
        {
            IsEditable = true;

            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Show");

            // Three outcomes: an empty list sends EntityCount 0; a remembered previous role sends
            // the current selection (or that role) with EntityCount 1; otherwise only Command and
            // HashCode are sent.
            if (_entityList.Count == 0)
                param.Add("EntityCount", 0);
            else
            {
                if (_previousEntity != null)
                {
                    // After New the selection may be null, so the role remembered by OnNew is
                    // restored before its RoleID is read.
                    if (_selectedEntity == null)
                        _selectedEntity = _previousEntity;

                    param.Add("RoleID", _selectedEntity.RoleID);
                    param.Add("EntityCount", 1);
                }
            }

            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), selectionNavigationCallback, param);
        }

        protected sealed override void OnNew()
        {
            // Remember the current selection so OnCancel can return to it if the new entry is
            // abandoned.
            _previousEntity = _selectedEntity;
            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "New");
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), newNavigationCallback, param);
        }

        protected sealed override void OnDelete()
        {
            bool result = true;
            IDialogParameters p = new DialogParameters();
            string message = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], _selectedEntity.RoleName);
            p.Add("Message", message);
            // ShowDialog is modal, so the callback has set result before it is tested; only an
            // explicit No stops the deletion.
            _dialogService.ShowDialog("ConfirmationDialog", p,
                delegate(IDialogResult r)
                {
                    if (r.Result == ButtonResult.No) result = false;
                });

            if (!result) return;

            IsEditable = false;
            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Show");
            param.Add("RoleID", _selectedEntity.RoleID);
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            // The details view is pointed at the role being deleted before the service call
            // removes it.
            _regionManager.RequestNavigate(nameof(RoleDetails), nameof(RoleDetails), selectionNavigationCallback, param);

            int i = _entityList.IndexOf(_selectedEntity);

            // Pick the row to select after the reload: a sole row gives -1 (no selection), the
            // first row keeps index 0 so the next role moves into it, and any other row steps back
            // one. Example: deleting index 2 of 4 selects index 1 of the remaining 3.
            if (_entityList.Count == 1)
                i = -1;
            else if (_entityList.Count > 1 && i != 0)
                i = i - 1;

            _service.DeleteRole(_selectedEntity.RoleID);
            GetEntitiesByName();
            
            // When the deleted role was in the list and exactly one row disappears, i is at most
            // the new last index, so the lookup stays in range.
            if (i >= 0)
                SelectedEntity = _entityList[i];
            else
                SelectedEntity = null;
        }

        protected sealed override void OnRefresh()
        {
            GetEntitiesByName();
            IsChanged = false;
        }

        protected sealed override void GetEntitiesByName()
        {
            // GetRoles applies the search text and the ChkDelete flag; the result replaces the
            // whole collection instead of updating it in place.
            EntityList = new System.Collections.ObjectModel.ObservableCollection<Role>(_service.GetRoles(_searchText, ChkDelete));
            // Row count in parentheses, e.g. 7 roles gives "(7)".
            NumberOfRows = "(" + _entityList.Count.ToString() + ")";

            // Selection is only reassigned when rows exist and either nothing is selected or the
            // selection differs from the last settled one.
            if (_entityList.Count >= 1 && (_selectedEntity == null || _selectedEntity != _previousEntity))
            {
                // An _updatedID of 0 means no particular role to return to, so the first row is
                // taken; otherwise the role with that ID is selected (null if the filter hides it)
                // and the ID is reset to 0.
                if (_updatedID == 0)
                {
                    SelectedEntity = _entityList[0];
                    _previousEntity = _selectedEntity;
                }
                else
                {
                    Role current = _entityList.Where(x => x.RoleID == _updatedID).FirstOrDefault();
                    SelectedEntity = current;
                    _previousEntity = _selectedEntity;
                    _updatedID = 0;
                }
            }
        }

        /// <summary>
        /// Checkbox handler: reloads so the new ChkDelete value is applied to the list.
        /// </summary>
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByName();
        }

    }
}
