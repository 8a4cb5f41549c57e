/*
 * Drives the searchable privilege list and steers the "PrivilegeDetails" region through navigation
 * requests. Each user action builds NavigationParameters with a "Command" of Show, Edit, Save or
 * New plus this instance's hash code, and the details view reacts to them. Save and New pass their
 * own callbacks, which run when navigation completes. GetEntitiesByName reloads the list and picks
 * a selection, and that selection leads OnSelectionChanged to show the chosen privilege. _status
 * and _previousEntity carry state between these steps, such as skipping one selection-driven
 * navigation or restoring the selection after a cancel.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Events;
using BELTATRO.Infra.Views;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    public class PrivilegeListViewModel : ListBoxViewModelBase<Privilege, IPrivilegeService>
    {
        IDialogService _dialogService;

        public PrivilegeListViewModel(IEventAggregator eventAggregator, IPrivilegeService privilegeService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
           : base(eventAggregator, privilegeService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            eventAggregator.GetEvent<PrivilegeUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.Privilege"];
        }

        protected override sealed void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                // The view is registered and the list loaded only while the list is empty. If the
                // service still returns no rows, the details region is shown with EntityCount 0
                // instead of a privilege ID.
                _regionManager.RegisterViewWithRegion("PrivilegeDetails", typeof(PrivilegeDetails));
                GetEntitiesByName();

                NavigationParameters p;
                if (_entityList.Count == 0)
                {
                    p = new NavigationParameters();
                    p.Add("Command", "Show");
                    p.Add("EntityCount", 0);
                    p.Add("HashCode", GetHashCode());
                    _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", selectionNavigationCallback, p);
                }
            }
        }

        protected override sealed void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to SearchText reload the list; other property changes on the sender are
            // ignored.
            if (e != null && string.Equals(e.PropertyName, "SearchText", System.StringComparison.Ordinal))
            {
                GetEntitiesByName();
            }
        }

        protected override sealed void OnSelectionChanged()
        {
            // A non-empty _status suppresses this one navigation and is then cleared, so the next
            // selection change navigates normally.
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters p = new NavigationParameters();
                p.Add("Command", "Show");
                p.Add("EntityCount", 1);
                p.Add("PrivilegeID", _selectedEntity.PrivilegeID);
                p.Add("HashCode", GetHashCode());
                _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", selectionNavigationCallback, p);
            }

            if (_status != "") _status = "";
        }

        protected override sealed void OnEdit()
        {
            if (_selectedEntity != null)
            {
                this.IsEditable = true;
                NavigationParameters p = new NavigationParameters();
                p.Add("Command", "Edit");
                p.Add("PrivilegeID", _selectedEntity.PrivilegeID);
                p.Add("HashCode", GetHashCode());
                _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", p);
            }
        }

        protected override sealed void OnSave()
        {
            this.IsEditable = false;
            NavigationParameters p = new NavigationParameters();
            p.Add("Command", "Save");
            p.Add("HashCode", GetHashCode());
            _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", saveNavigationCallback, p);
        }

        protected override sealed void OnCancel()
        {
            this.IsEditable = true;
            NavigationParameters p = new NavigationParameters();
            p.Add("Command", "Show");

            // With no rows, the details get EntityCount 0. Otherwise the selection falls back to
            // the privilege remembered by OnNew, and when nothing was remembered neither an ID nor
            // a count is sent.
            if (_entityList.Count == 0)
                p.Add("EntityCount", 0);
            else
            {
                if (_previousEntity != null)
                {
                    if (_selectedEntity == null) _selectedEntity = _previousEntity;

                    p.Add("PrivilegeID", _selectedEntity.PrivilegeID);
                    p.Add("EntityCount", 1);
                }
            }

            p.Add("HashCode", GetHashCode());
            _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", selectionNavigationCallback, p);
        }

        protected override sealed void OnNew()
        {
            // Remembers the current selection so OnCancel can show it again if the new entry is
            // abandoned.
            _previousEntity = _selectedEntity;
            NavigationParameters p = new NavigationParameters();
            p.Add("Command", "New");
            p.Add("HashCode", GetHashCode());
            _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", newNavigationCallback, p);
        }

        protected override sealed void OnDelete()
        {
            var result = true;
            IDialogParameters p = new DialogParameters();
            string message = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], new object[]
            {
                _selectedEntity.PrivilegeName
            });
            p.Add("Message", message);
            // Prism's ShowDialog is modal, so the callback has run before result is checked. Any
            // answer other than No, including closing the dialog, goes on to delete.
            _dialogService.ShowDialog("ConfirmationDialog", p, r =>
            {
                if (r.Result == ButtonResult.No) result = false;
            });

            if (result == false) return;

            this.IsEditable = false;
            NavigationParameters n = new NavigationParameters();
            n.Add("Command", "Show");
            n.Add("PrivilegeID", _selectedEntity.PrivilegeID);
            n.Add("HashCode", GetHashCode());
            _regionManager.RequestNavigate("PrivilegeDetails", "PrivilegeDetails", selectionNavigationCallback, n);
            // Picks the row to select after the reload: the item before the deleted one, or the
            // new first row when index 0 was deleted. For example, deleting index 2 of 3 rows
            // selects index 1, while deleting the only row gives -1 and nothing is selected.
            int deletedIndex = _entityList.IndexOf(_selectedEntity);

            if (_entityList.Count == 1)
                deletedIndex = -1;
            else if (_entityList.Count > 1 && deletedIndex != 0)
                deletedIndex -= 1;

            _service.DeletePrivilege(_selectedEntity.PrivilegeID);
            GetEntitiesByName();
            if (deletedIndex >= 0 && deletedIndex < _entityList.Count)
                SelectedEntity = _entityList[deletedIndex];
        }

        protected override sealed void OnRefresh()
        {
            GetEntitiesByName();
            IsChanged = false;
        }

        protected override sealed void GetEntitiesByName()
        {
            EntityList = new ObservableCollection<Privilege>(_service.GetPrivileges(_searchText));
            NumberOfRows = "(" + _entityList.Count.ToString() + ")";

            // The selection is reset only when rows exist and the current selection is missing or
            // differs from _previousEntity. A nonzero _updatedID selects that privilege, or null
            // if it is no longer listed, and is then cleared to 0; otherwise the first row is
            // chosen.
            if (_entityList.Count >= 1 && (_selectedEntity == null || _selectedEntity != _previousEntity))
            {
                if (_updatedID == 0)
                {
                    SelectedEntity = _entityList[0];
                    _previousEntity = _selectedEntity;
                }
                else
                {
                    var selectedPrivilege = _entityList.Where(x => x.PrivilegeID == _updatedID).FirstOrDefault();
                    SelectedEntity = selectedPrivilege;
                    _previousEntity = _selectedEntity;
                    _updatedID = 0;
                }
            }
        }
    }
}
