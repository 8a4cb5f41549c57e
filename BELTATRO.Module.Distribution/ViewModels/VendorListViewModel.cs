/*
 * Runs the vendor list and steers the details region: each user action becomes a RequestNavigate
 * to "VendorDetails" with a "Command" parameter, which VendorDetailsViewModel acts on. Each
 * request carries RuntimeHelpers.GetHashCode(this), an identity-based value for this instance.
 * VendorUpdatedEvent, which the details view publishes after a save, is routed to the base class's
 * OnUpdate. GetEntitiesByName is the reload path for every action in this class: it rebuilds
 * EntityList from the service and picks the selection. _previousEntity holds the last selection so
 * that Cancel can return to it.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Events;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.ComponentModel;
using System.Windows;
using BELTATRO.Core.Classes;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Linq;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Module.Distribution.Views;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class VendorListViewModel : ListBoxViewModelBase<Vendor, IVendorService>
    {
        IDialogService _dialogService;
        /// <summary>
        /// Passed to GetVendors together with the search text; OnChecked reloads the list so that a
        /// new value takes effect.
        /// </summary>
        private bool _chkDelete;
        public bool ChkDelete
        {
            get { return _chkDelete; }
            set { SetProperty<bool>(ref this._chkDelete, value); }
        }

        public VendorListViewModel(IEventAggregator eventAggregator, IVendorService vendorService,
            IRegionManager regionManager, ILoginUser loginUser,
            IDialogService dialogService)
            : base(eventAggregator, vendorService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            _eventAggregator.GetEvent<VendorUpdatedEvent>().Subscribe(base.OnUpdate);
            _title = (String)Application.Current.Resources["Title.Vendor"];
        }

        #region Event Override
        /// <summary>
        /// Only the first load registers the details view and queries; a later OnLoad with rows
        /// already present does nothing. If the query still finds no vendor, the details view is
        /// told to show its empty state.
        /// </summary>
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("VendorDetails", typeof(VendorDetails));

                GetEntitiesByName();
                if (_entityList.Count == 0)
                {
                    NavigationParameters parameters = new NavigationParameters();
                    parameters.Add("Command", "Show");
                    parameters.Add("EntityCount", 0); // means no vendor
                    parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                    _regionManager.RequestNavigate("VendorDetails", "VendorDetails", selectionNavigationCallback, parameters);
                };
            };
        }

        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to SearchText changes, compared ordinally; other property notifications
            // are ignored.
            if (e != null && string.Equals(e.PropertyName, "SearchText", StringComparison.Ordinal))
            {
                GetEntitiesByName();
            }
        }

        protected sealed override void OnSelectionChanged()
        {
            // A non-empty _status suppresses the Show request for this one change and is cleared
            // below, so the next change navigates again.
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Command", "Show");
                parameters.Add("EntityCount", 1);
                parameters.Add("VendorID", SelectedEntity.VendorID);
                parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("VendorDetails", "VendorDetails", selectionNavigationCallback, parameters);
            };
            if (_status != "") _status = "";
        }

        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                IsEditable = true;
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Command", "Edit");
                parameters.Add("VendorID", SelectedEntity.VendorID);
                parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                // Unlike the other commands this request has no callback, and nothing is sent when
                // no vendor is selected.
                _regionManager.RequestNavigate("VendorDetails", "VendorDetails", parameters);
            };
        }
        protected sealed override void OnSave()
        {
            // 1. Change all items in the list view ReadyOnly, but in this case, 
            //    when adding a new entity to the set view, only the new enity   
            //    should be ReadyOnly and others should be kept in the previous    
            //    mode keeping its previois mode.

            IsEditable = false;

            // 2. call event, Save, and wait Confirm from the detail view, validatity check
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Command", "Save");
            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            // The Save command reaches VendorDetailsViewModel.ConfirmNavigationRequest first,
            // which decides whether the details OnNavigatedTo performs the save.
            _regionManager.RequestNavigate("VendorDetails", "VendorDetails", saveNavigationCallback, parameters);
        }
        protected sealed override void OnCancel()
        {
            IsEditable = true;

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Command", "Show");

            // With rows present but no _previousEntity, neither VendorID nor EntityCount is added.
            // A missing key reads as its default, so the details view sees EntityCount 0 and shows
            // its empty state.
            if (_entityList.Count == 0)
            {
                parameters.Add("EntityCount", 0);
            }
            else
            {
                if (_previousEntity != null)
                {
                    // An empty selection falls back to the vendor held in _previousEntity.
                    if (_selectedEntity == null) _selectedEntity = _previousEntity;
                    parameters.Add("VendorID", SelectedEntity.VendorID);
                    parameters.Add("EntityCount", 1);
                }
            }

            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("VendorDetails", "VendorDetails", selectionNavigationCallback, parameters);
        }
        protected sealed override void OnNew()
        {
            // Keeps the current selection so that OnCancel can return to it.
            _previousEntity = _selectedEntity;

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Command", "New");
            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));

            _regionManager.RequestNavigate("VendorDetails", "VendorDetails", newNavigationCallback, parameters);
        }
        protected sealed override void OnDelete()
        {
            IDialogParameters parameter = new DialogParameters();
            string message = String.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], _selectedEntity.VendorName);
            parameter.Add("Message", message);

            bool confirmed = true;
            // The dialog is modal, so confirmed is final once ShowDialog returns; answering No
            // returns before anything changes.
            _dialogService.ShowDialog("ConfirmationDialog", parameter, r => { if (r.Result == ButtonResult.No) { confirmed = false; } });
            if (!confirmed) return;

            IsEditable = false;
            NavigationParameters parameters = new NavigationParameters();
            // No EntityCount is sent, so the details view reads 0 and shows its empty state.
            parameters.Add("Command", "Show");
            parameters.Add("VendorID", SelectedEntity.VendorID);
            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("VendorDetails", "VendorDetails", selectionNavigationCallback, parameters);

            // Picks the row to select after the reload. For example, with 3 rows and index 2
            // selected, ind becomes 1. With index 0 it stays 0, which after the reload holds the
            // row that came next. With a single row it becomes -1 and nothing is selected.
            int ind = _entityList.IndexOf(_selectedEntity);    // Deriving current selected index
            if (_entityList.Count == 1)
                ind = -1;
            else if (_entityList.Count > 1 && ind != 0) ind--;
            // The deletion is made with the vendor ID and the acting user's AppUserID.
            _service.DeleteVendor(_selectedEntity.VendorID, _loginUser.AppUserID);

            GetEntitiesByName();

            if (ind >= 0)
                SelectedEntity = _entityList[ind];
        }

        /// <summary>
        /// Reloads with the current search text and ChkDelete, then clears IsChanged.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            GetEntitiesByName();
            IsChanged = false;
        }
        #endregion

        #region Command Handler

        /// <summary>
        /// Queries with the search text and ChkDelete and shows the count as "(n)". The selection
        /// is reset only when rows exist and either nothing is selected or the selection differs
        /// from _previousEntity. In that case a pending _updatedID picks the vendor with that ID
        /// and is then consumed; the selection is null if no row matches. Otherwise the first row
        /// is chosen. Either way _previousEntity follows the new selection.
        /// </summary>
        protected sealed override void GetEntitiesByName()
        {
            EntityList = new ObservableCollection<Vendor>(_service.GetVendors(_searchText, ChkDelete));
            NumberOfRows = "(" + _entityList.Count.ToString() + ")";
            if (_entityList.Count >= 1 && (_selectedEntity == null || _selectedEntity != _previousEntity))
                if (_updatedID == 0)   // CurrentID not set with New
                {
                    SelectedEntity = _entityList[0];
                    _previousEntity = _selectedEntity;
                }
                else
                {
                    Vendor vendor = _entityList.Where(x => x.VendorID == _updatedID).FirstOrDefault();
                    SelectedEntity = vendor;
                    _previousEntity = _selectedEntity;
                    _updatedID = 0;
                }
        }

        /// <summary>
        /// Reloads so the current ChkDelete value applies to the query.
        /// </summary>
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByName();
        }

        #endregion
    }
}
