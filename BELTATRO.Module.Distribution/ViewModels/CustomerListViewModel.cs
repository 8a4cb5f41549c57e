/*
 * Lists customers found by search text and drives the CustomerDetails region by navigating to it
 * with a "Command" parameter of Show, New, Edit or Save. Each request also carries
 * RuntimeHelpers.GetHashCode(this), the identity hash of this instance, which the details view
 * sends back in the CustomerUpdatedEvent that OnUpdate is subscribed to. GetEntitiesByName is the
 * one reload path: search, refresh, the checkbox handler and deletion all rebuild EntityList
 * through it and take the selection it sets. Fields such as _selectedEntity, _previousEntity,
 * _status and _updatedID come from the base class.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Module.Distribution.Views;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class CustomerListViewModel : ListBoxViewModelBase<Customer, ICustomerService>
    {
        private IDialogService _dialogService;

        private bool _chkDelete;
        public bool ChkDelete
        {
            get => _chkDelete;
            set => SetProperty(ref _chkDelete, value);
        }
        public CustomerListViewModel(IEventAggregator eventAggregator, ICustomerService customerService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService) : base(eventAggregator, customerService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            eventAggregator.GetEvent<CustomerUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.Customer"];
        }
        /// <summary>
        /// Works only while the list is empty. The details view is registered with its region
        /// before loading, and when the search finds nothing a Show request with EntityCount 0 puts
        /// the details view into its empty state.
        /// </summary>
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("CustomerDetails", typeof(CustomerDetails));
                GetEntitiesByName();
                if (_entityList.Count == 0)
                {
                    NavigationParameters p = new NavigationParameters();
                    p.Add("Command", "Show");
                    p.Add("EntityCount", 0);
                    p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                    _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", selectionNavigationCallback, p);
                }
            }
        }
        /// <summary>
        /// Reloads only for changes of the SearchText property, compared ordinally; other property
        /// names and a null argument are ignored.
        /// </summary>
        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && string.Equals(e.PropertyName, "SearchText", StringComparison.Ordinal))
            {
                GetEntitiesByName();
            }
        }
        /// <summary>
        /// A non-empty _status skips one selection navigation and is then cleared, so the next
        /// selection change navigates again.
        /// </summary>
        protected sealed override void OnSelectionChanged()
        {
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters p = new NavigationParameters();
                p.Add("Command", "Show");
                p.Add("EntityCount", 1);
                p.Add("CustomerID", _selectedEntity.CustomerID);
                p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", selectionNavigationCallback, p);
            }
            if (_status != "") _status = "";

        }
        /// <summary>
        /// Edit is sent without a navigation callback and only when a customer is selected.
        /// </summary>
        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                IsEditable = true;
                NavigationParameters p = new NavigationParameters();
                p.Add("Command", "Edit");
                p.Add("CustomerID", _selectedEntity.CustomerID);
                p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", p);
            }
        }
        /// <summary>
        /// Save is sent whatever the selection; the details view chooses between insert and update
        /// from its own entity.
        /// </summary>
        protected sealed override void OnSave()
        {
            IsEditable = false;
            NavigationParameters p = new NavigationParameters();
            p.Add("Command", "Save");
            p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", saveNavigationCallback, p);
        }
        /// <summary>
        /// An empty list sends EntityCount 0. Otherwise _previousEntity, kept by OnNew and
        /// GetEntitiesByName, fills the selection when nothing is selected; if _previousEntity is
        /// null, neither CustomerID nor EntityCount is added.
        /// </summary>
        protected sealed override void OnCancel()
        {
            IsEditable = true;
            NavigationParameters p = new NavigationParameters();
            p.Add("Command", "Show");
            if (_entityList.Count == 0)
                p.Add("EntityCount", 0);
            else
            {
                if (_previousEntity != null)
                {
                    if (_selectedEntity == null)
                        _selectedEntity = _previousEntity;
                    p.Add("CustomerID", _selectedEntity.CustomerID);
                    p.Add("EntityCount", 1);
                }
            }
            p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", selectionNavigationCallback, p);
        }
        protected sealed override void OnNew()
        {
            // Remembers the current selection so OnCancel can return to it.
            _previousEntity = _selectedEntity;
            NavigationParameters p = new NavigationParameters();
            p.Add("Command", "New");
            p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", newNavigationCallback, p);
        }
        protected sealed override void OnDelete()
        {
            bool isDelete = false;
            IDialogParameters dlgp = new DialogParameters();
            string message = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], _selectedEntity.CustomerName);
            dlgp.Add("Message", message);
            // isDelete becomes true only on a No answer, and that branch does nothing; any other
            // result goes on with the deletion.
            _dialogService.ShowDialog("ConfirmationDialog", dlgp, r =>
            {
                if (r.Result == ButtonResult.No)
                    isDelete = true;
            });
            if (isDelete)
            {
            }
            else
            {
                IsEditable = false;
                NavigationParameters p = new NavigationParameters();
                p.Add("Command", "Show");
                p.Add("CustomerID", _selectedEntity.CustomerID);
                p.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("CustomerDetails", "CustomerDetails", selectionNavigationCallback, p);
                // The new selection is one row up: deleting index 3 of 5 selects index 2 of the
                // reloaded list, deleting index 0 keeps index 0, and deleting the only customer
                // gives -1.
                int index = _entityList.IndexOf(_selectedEntity);
                if (_entityList.Count == 1)
                    index = -1;
                else if (_entityList.Count > 1)
                    if (index != 0)
                        index -= 1;
                _service.DeleteCustomer(_selectedEntity.CustomerID, _loginUser.AppUserID);
                GetEntitiesByName();
                // An index of -1 or one past the end of the reloaded list selects nothing.
                base.SelectedEntity = index >= 0 && index < _entityList.Count ? _entityList[index] : null;
            }
        }
        protected sealed override void OnRefresh()
        {
            GetEntitiesByName();
            IsChanged = false;
        }
        /// <summary>
        /// Replaces EntityList with a fresh collection from the service and shows the count as
        /// text, e.g. "(12)" for twelve rows. A selection is made only when the list has rows and
        /// the selection is empty or differs from _previousEntity: a pending _updatedID picks that
        /// customer and is reset to 0, otherwise the first row is chosen.
        /// </summary>
        protected sealed override void GetEntitiesByName()
        {
            base.EntityList = new ObservableCollection<Customer>(_service.GetCustomers(_searchText, ChkDelete));
            base.NumberOfRows = "(" + _entityList.Count.ToString() + ")";
            if (_entityList.Count >= 1 && ( _selectedEntity == null || _selectedEntity != _previousEntity))
                if (_updatedID == 0)
                {
                    base.SelectedEntity = _entityList[0];
                    _previousEntity = _selectedEntity;
                }
                else
                {
                    // FirstOrDefault gives null when the updated customer is not in the reloaded
                    // list, leaving nothing selected.
                    Customer cust = _entityList.Where(x => x.CustomerID == _updatedID).FirstOrDefault();
                    base.SelectedEntity = cust;
                    _previousEntity = _selectedEntity;
                    _updatedID = 0;
                }
        }
        /// <summary>
        /// Routed event handler that only reloads the list with the current search text and
        /// ChkDelete.
        /// </summary>
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByName();
        }
    }
}
