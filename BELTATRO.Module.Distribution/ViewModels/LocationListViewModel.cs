/*
 * Lists locations that match the search text and drives a LocationDetails view through region
 * navigation. Each request passes a "Command" parameter (Show, Edit, New or Save), plus the
 * location ID and this view model's hash code. The details view answers a Save with
 * LocationUpdatedEvent, which the constructor subscribes to. _previousEntity remembers the last
 * settled selection so that Cancel after New can restore it. GetEntitiesByName reselects after
 * each reload, preferring a pending _updatedID.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Events;
using BELTATRO.Core.Classes;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.ComponentModel;
using System.Windows;
using System.Linq;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class LocationListViewModel: ListBoxViewModelBase<Location, ILocationService>
    {
        private IDialogService _dialogService;
        /// <summary>
        /// Passed to GetLocations as the second argument. OnChecked reloads the list so that a
        /// change takes effect.
        /// </summary>
        private bool _chkDelete = false;
		public bool ChkDelete
		{
			get { return _chkDelete; }
			set { SetProperty(ref _chkDelete, value); }
		}


		public LocationListViewModel(IEventAggregator eventAggregator, ILocationService locationService, IDialogService dialogService, IRegionManager regionManager, ILoginUser loginUser) : base(eventAggregator, locationService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            eventAggregator.GetEvent<LocationUpdatedEvent>().Subscribe(base.OnUpdate);

            _title = (string)System.Windows.Application.Current.Resources["Title.Location"];
        }
        /// <summary>
        /// Runs only while the list is empty. It registers the details view and queries the
        /// service; if the result is still empty, the details region is told to show nothing
        /// (EntityCount 0).
        /// </summary>
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("LocationDetails", typeof(BELTATRO.Module.Distribution.Views.LocationDetails));
                this.GetEntitiesByName();

                if (_entityList.Count == 0)
                {
                    NavigationParameters param = new NavigationParameters();
                    param.Add("Command", "Show");
                    param.Add("EntityCount", 0);
                    param.Add("HashCode", this.GetHashCode());

                    _regionManager.RequestNavigate("LocationDetails", "LocationDetails", base.selectionNavigationCallback, param);
                }
            }
        }
        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SearchText changes reload the list; other property changes are ignored here.
            if (e != null && string.Equals(e.PropertyName, "SearchText", StringComparison.Ordinal))
            {
                this.GetEntitiesByName();
            }
        }
        protected sealed override void OnSelectionChanged()
        {
            // A non-empty _status suppresses the details navigation for this one selection change
            // and is then cleared, so the next change navigates again.
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Show");
                param.Add("EntityCount", 1);
                param.Add("LocationID", _selectedEntity.LocationID);
                param.Add("HashCode", this.GetHashCode());

                _regionManager.RequestNavigate("LocationDetails", "LocationDetails", base.selectionNavigationCallback, param);
            }

            if (_status != "")
                _status = "";
        }
        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                base.IsEditable = true;

                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Edit");
                param.Add("LocationID", _selectedEntity.LocationID);
                param.Add("HashCode", this.GetHashCode());

                _regionManager.RequestNavigate("LocationDetails", "LocationDetails", param);
            }
        }
        protected sealed override void OnSave()
        {
            // Editing is switched off before the request. The details view validates in
            // ConfirmNavigationRequest and may refuse, and saveNavigationCallback receives the
            // navigation result.
            base.IsEditable = false;

            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Save");
            param.Add("HashCode", this.GetHashCode());

            _regionManager.RequestNavigate("LocationDetails", "LocationDetails", base.saveNavigationCallback, param);
        }
        /// <summary>
        /// Returns the details view to read-only Show. With an empty list it sends EntityCount 0.
        /// Otherwise, when a previous selection exists and nothing is selected (as after New), that
        /// row is restored and its ID is sent.
        /// </summary>
        protected sealed override void OnCancel()
        {
            base.IsEditable = true;

            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Show");

            if (_entityList.Count == 0)
                param.Add("EntityCount", 0);
            else
            {
                if (_previousEntity != null && _previousEntity != null)
                {
                    if (_selectedEntity == null)
                        _selectedEntity = _previousEntity;
                    param.Add("LocationID", _selectedEntity.LocationID);
                    param.Add("EntityCount", 1);
                }
            }
            param.Add("HashCode", this.GetHashCode());

            _regionManager.RequestNavigate("LocationDetails", "LocationDetails", base.selectionNavigationCallback, param);
        }
        protected sealed override void OnNew()
        {
            // Remembered so that OnCancel can restore it if the new entry is abandoned.
            _previousEntity = _selectedEntity;

            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "New");
            param.Add("HashCode", this.GetHashCode());

            _regionManager.RequestNavigate("LocationDetails", "LocationDetails", base.newNavigationCallback, param);
        }
        protected sealed override void OnDelete()
        {
            IDialogParameters parameters = new DialogParameters();
            // The confirmation text is a resource format string with the location name filled in.
            string message = string.Format((string)System.Windows.Application.Current.Resources["Question.DeletionConfirmation"], this._selectedEntity.LocationName);
            parameters.Add("Message", message);
            _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
            {
                // Only OK deletes; any other result leaves everything unchanged.
                if (r.Result == ButtonResult.OK)
                {
                    base.IsEditable = false;

                    NavigationParameters param = new NavigationParameters();
                    param.Add("Command", "Show");
                    param.Add("LocationID", _selectedEntity.LocationID);
                    param.Add("HashCode", this.GetHashCode());

                    // The details view is switched back to read-only Show before the row is
                    // deleted.
                    _regionManager.RequestNavigate("LocationDetails", "LocationDetails", base.selectionNavigationCallback, param);

                    // Picks the row to select after the delete: the one before the deleted row, or
                    // index 0 when the first row is deleted, which after the reload is the row
                    // that followed it. For example, with five rows, deleting index 3 selects
                    // index 2, and deleting the only row gives -1.
                    int index = _entityList.IndexOf(_selectedEntity);

                    if (_entityList.Count == 1)
                        index = -1;
                    else if (_entityList.Count > 1 && index != 0)
                        index--;

                    _service.DeleteLocation(_selectedEntity.LocationID, _loginUser.AppUserID);

                    this.GetEntitiesByName();
                    // The range check turns -1, or a reload with fewer rows than expected, into no
                    // selection.
                    base.SelectedEntity = (index >= 0 && index < _entityList.Count) ? _entityList[index] : null;
                }
            }
            );
        }
        protected sealed override void OnRefresh()
        {
            this.GetEntitiesByName();
            base.IsChanged = false;
        }
        protected sealed override void GetEntitiesByName()
        {
            // Reloads from the service with the current search text and ChkDelete, then shows the
            // row count in parentheses.
            base.EntityList = new System.Collections.ObjectModel.ObservableCollection<Location>(_service.GetLocations(_searchText, ChkDelete));
            base.NumberOfRows = "(" + _entityList.Count.ToString() + ")";
            // Reselects only when there are rows and either nothing is selected or the selection
            // differs from _previousEntity. A pending _updatedID picks that location (null if
            // absent) and is then cleared; otherwise the first row is picked. Either way,
            // _previousEntity follows the new selection.
            if (_entityList.Count >= 1 && (_selectedEntity == null || _selectedEntity != _previousEntity))
                if (_updatedID == 0)
                {
                    base.SelectedEntity = _entityList[0];
                    _previousEntity = _selectedEntity;
                }
                else
                {
                    var location = _entityList.Where(x => x.LocationID == _updatedID).FirstOrDefault();
                    base.SelectedEntity = location;
                    _previousEntity = _selectedEntity;

                    _updatedID = 0;
                }
        }
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            this.GetEntitiesByName();
        }

    }
}
