/*
 * Shows one role in the details region and edits its privilege list in response to navigation
 * commands from the role list. ConfirmNavigationRequest first decides whether a command may
 * proceed. OnNavigatedTo then loads, creates, unlocks or saves the role, and publishes a
 * RoleUpdatedEvent after a save. Privileges are not removed outright when saved: each carries a
 * ListAction (Normal, Insert, Delete), and PrivilegeCollection is a view over the role's list
 * whose filter hides Delete entries. OnNew adds privileges picked in the privilege dialog, and
 * OnDelete marks or drops the ticked ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Prism.Regions;
using System.Windows.Data;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;

namespace BELTATRO.Infra.ViewModels
{
    public class RoleDetailsViewModel : ListDetailsViewModelBase<Role, IRoleService>, INavigationAware, IConfirmNavigationRequest
    {
        private IDialogService _dialogService;
        /// <summary>
        /// Default collection view of the current role's PrivilegeList. It is replaced whenever the
        /// list instance changes, so the Delete filter has to be set again each time.
        /// </summary>
        private ICollectionView _privilegeItemCollection;

        public RoleDetailsViewModel(IRoleService roleService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService)
            : base(roleService, loginUser, ea)
        {
            _dialogService = dialogService;
        }

        public ICollectionView PrivilegeCollection
        {
            get => _privilegeItemCollection;
            set
            {
                SetProperty(ref _privilegeItemCollection, value);
            }
        }

        /// <summary>
        /// Hides privileges marked for deletion while keeping them in the underlying list.
        /// </summary>
        private bool Filter(object privilegeItem)
        {
            var privilege = privilegeItem as Privilege;
            if (privilege.Action == ListAction.Delete) return false;
            return true;
        }

        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool decision = true;
            string command = navigationContext.Parameters.GetValue<string>("Command");

            // With unsaved changes, any command except Save asks the user first, and a No answer
            // vetoes navigation. For Save, navigation is refused when _entity.ValidateProperties()
            // returns true.
            if (IsChanged && !command.Equals("Save"))
            {
                IDialogParameters p = new DialogParameters();
                p.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", p, r =>
                {
                    if (r.Result == ButtonResult.No) decision = false;
                });
            }
            else if (command.Equals("Save"))
            {
                if (_entity.ValidateProperties())
                {
                    decision = false;
                }
            }

            continuationCallback(decision);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            // The sender's hash code is passed into the RoleUpdatedEvent args published after a
            // save.
            int hashCode = navigationContext.Parameters.GetValue<int>("HashCode");
            Role entity = null;

            switch (command)
            {
                case "New":
                    IsReadOnly = false;
                    Entity = new Role();
                    _entity.setEventHandler(_propertyChangedEventHandler);
                    PrivilegeCollection = CollectionViewSource.GetDefaultView(_entity.PrivilegeList);
                    IsChanged = false;
                    break;
                case "Show":
                    // EntityCount 0 means the list has no rows. In that case only Nothing is set,
                    // and the view below is rebuilt from whatever _entity already holds.
                    if(navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        int roleID = navigationContext.Parameters.GetValue<int>("RoleID");
                        entity = _entityService.GetRoleByID(roleID);
                        Entity = entity;
                        _entity.setEventHandler(_propertyChangedEventHandler);
                        Nothing = false;
                    }

                    IsReadOnly = true;
                    PrivilegeCollection = CollectionViewSource.GetDefaultView(_entity.PrivilegeList);
                    PrivilegeCollection.Filter = new Predicate<object>(Filter);
                    IsChanged = false;
                    break;
                case "Edit":
                    IsReadOnly = false;
                    IsChanged = false;
                    break;
                case "Save":
                    // RoleID 0 marks a role not yet stored, so it is added. A nonzero returned ID
                    // is written back and published as "NEW"; a zero ID leaves IsReadOnly and
                    // IsChanged as they were and publishes nothing.
                    if (_entity.RoleID == 0)
                    {
                        var newRoleID = _entityService.AddRole(_entity, _loginUser);

                        if (newRoleID != 0)
                        {
                            _entity.RoleID = newRoleID;
                            entity = _entity;
                            IsReadOnly = true;
                            IsChanged = false;
                            _eventAggregator.GetEvent<RoleUpdatedEvent>().Publish(new EventArgsStrInt("NEW", newRoleID, hashCode));
                        }
                    }
                    else
                    {
                        _entityService.UpdateRole(_entity, _loginUser);
                        IsReadOnly = true;
                        IsChanged = false;
                        _eventAggregator.GetEvent<RoleUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.RoleID, hashCode));
                    }

                    PrivilegeCollection = CollectionViewSource.GetDefaultView(_entity.PrivilegeList);
                    Nothing = false;
                    break;
                default:
                    break;
            }
        }

        protected sealed override void OnNew()
        {
            IDialogParameters parameters = new DialogParameters();
            // Privileges already on the role, except those marked Delete, go to the dialog as
            // filters so it marks them InactiveFiltered; deleted ones can therefore be picked
            // again.
            parameters.Add("Filters", Entity.PrivilegeList.Where(p => p.Action != ListAction.Delete).ToList());

            _dialogService.ShowDialog("PrivilegeListDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    IDialogParameters results = r.Parameters;
                    if (Entity.PrivilegeList == null) Entity.PrivilegeList = new ObservableCollection<Privilege>();
                    var selectedPrivileges = results.GetValue<List<Privilege>>("SelectedPrivileges");

                    foreach (Privilege p in selectedPrivileges)
                    {
                        bool exist = false;

                        // A picked privilege already in the list, such as one marked Delete, is
                        // restored to Normal; otherwise it is appended with Insert.
                        foreach (Privilege pl in Entity.PrivilegeList)
                        {
                            if (pl.PrivilegeID == p.PrivilegeID)
                            {
                                exist = true;
                                pl.Action = ListAction.Normal;
                            }
                        }

                        if (exist == false)
                        {
                            p.Action = ListAction.Insert;
                            Entity.PrivilegeList.Add(p);
                        }

                        exist = false;
                    }

                    // Sorting by name builds a new collection, so a fresh default view is taken
                    // and the filter applied again.
                    Entity.PrivilegeList = new ObservableCollection<Privilege>(Entity.PrivilegeList.OrderBy(p => p.PrivilegeName));
                    PrivilegeCollection = CollectionViewSource.GetDefaultView(Entity.PrivilegeList);
                    PrivilegeCollection.Filter = new Predicate<object>(Filter);
                    OnPropertyChanged(new PropertyChangedEventArgs("DetailList"));
                }
            });
        }

        protected sealed override void OnDelete()
        {
            // When nothing is ticked, an information dialog is shown and the list is left
            // unchanged.
            if(!_entity.PrivilegeList.Any(mt => mt.IsSelected))
            {
                DialogParameters p = new DialogParameters();
                var message = (string)Application.Current.Resources["Information.NotSelected"];
                p.Add("Message", message);
                _dialogService.ShowDialog("InformationDialog", p, r =>
                { });

                return;
            }

            // Walks backwards so that removing an item does not shift the indices still to be
            // visited.
            for(var i = Entity.PrivilegeList.Count - 1; i >= 0; i--)
            {
                Privilege p = Entity.PrivilegeList[i];
                if (p.IsSelected)
                {
                    // Normal privileges are only marked Delete and unticked, so the filter hides
                    // them. Insert ones, added through OnNew, are removed from the list. Ticked
                    // items with any other action stay as they are.
                    if (p.Action == ListAction.Normal)
                    {
                        p.Action = ListAction.Delete;
                        p.IsSelected = false;
                    }
                    else if (p.Action == ListAction.Insert)
                    {
                        Entity.PrivilegeList.Remove(p);
                    }
                }
            }

            PrivilegeCollection = CollectionViewSource.GetDefaultView(Entity.PrivilegeList);
            PrivilegeCollection.Filter = new Predicate<object>(Filter);
        }

        protected sealed override void OnRefresh()
        {
           // Re-evaluates the filter over the current list without rebuilding the view.
           PrivilegeCollection.Refresh();
        }
    }
}
