/*
 * Drives the user list pane and tells the UserDetails region what to show by navigating to it with
 * a "Command" parameter: Show for a selection, New, Edit, Save, and Show again on cancel or
 * delete. Every request carries this instance's hash code, which the detail pane passes back in
 * UserUpdatedEvent after a save. GetEntitiesByName reloads users from the service using the search
 * text and the ChkDelete flag, then picks the selection using _previousEntity and _updatedID.
 * _previousEntity holds the row to go back to when New is cancelled.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Prism.Regions;
using Prism.Ioc;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;
using BELTATRO.Infra.Views;


namespace BELTATRO.Infra.ViewModels
{
	public class UserListViewModel : ListBoxViewModelBase<AppUser, IAppUserService>
	{
		private IDialogService _dialogService;
		/// <summary>
		/// Passed to GetUsers as its second argument; OnChecked reloads the list when it changes.
		/// </summary>
		private bool _chkDelete;

		public bool ChkDelete
		{
			get { return _chkDelete; }
			set { SetProperty(ref _chkDelete, value); }
		}

		public UserListViewModel(IEventAggregator eventAggregator, IAppUserService userService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
			: base(eventAggregator, userService, regionManager, loginUser)
		{
			_dialogService = dialogService;
			eventAggregator.GetEvent<UserUpdatedEvent>().Subscribe(OnUpdate);
			_title = (string)Application.Current.Resources["Title.User"];
		}

		protected sealed override void OnLoad()
		{
			// Setup runs only on the first load: the detail view is registered with its region
			// once. If the first load finds no users, the details are still sent Show with
			// EntityCount 0, so they set Nothing instead of loading a user.
			if (_entityList.Count == 0)
			{
				_regionManager.RegisterViewWithRegion("UserDetails", typeof(UserDetails));
				GetEntitiesByName();

				// Show empty UserDetails detail in case there are no entities
				if (_entityList.Count == 0)
				{
					NavigationParameters rp = new NavigationParameters();
					rp.Add("Command", "Show");
					rp.Add("EntityCount", 0);
					rp.Add("HashCode", this.GetHashCode());
					_regionManager.RequestNavigate("UserDetails", "UserDetails", selectionNavigationCallback, rp);
				}
			}
		}

		protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e != null && string.Equals(e.PropertyName, "SearchText", System.StringComparison.Ordinal))
			{
				GetEntitiesByName();
			}
		}

		protected sealed override void OnSelectionChanged()
		{
			// Navigates only while _status is empty; a non-empty _status skips one selection
			// change and is then cleared below.
			if (_selectedEntity != null && _status == "")
			{
				NavigationParameters np = new NavigationParameters();
				np.Add("Command", "Show");
				np.Add("EntityCount", 1);
				np.Add("UserID", _selectedEntity.AppUserID);
				np.Add("HashCode", this.GetHashCode());
				_regionManager.RequestNavigate("UserDetails", "UserDetails", selectionNavigationCallback, np);
			}

			// It is possible that _status != "" but no Entity is selected - this happens when using ChkDelete checkbox
			if (_status != "")
				_status = "";
		}

		protected sealed override void OnEdit()
		{
			if (_selectedEntity != null)
			{
				IsEditable = true;
				NavigationParameters rp = new NavigationParameters();
				rp.Add("Command", "Edit");
				rp.Add("UserID", _selectedEntity.AppUserID);
				rp.Add("HashCode", this.GetHashCode());
				// No callback is passed: Edit only unlocks the user already loaded in the details.
				_regionManager.RequestNavigate("UserDetails", "UserDetails", rp);
			}
		}

		/// <summary>
		/// The detail pane's ConfirmNavigationRequest validates first. Only if it lets the
		/// navigation through does OnNavigatedTo store the user and publish UserUpdatedEvent.
		/// </summary>
		protected sealed override void OnSave()
		{
			IsEditable = false;
			NavigationParameters np = new NavigationParameters();
			np.Add("Command", "Save");
			np.Add("HashCode", this.GetHashCode());
			_regionManager.RequestNavigate("UserDetails", "UserDetails", saveNavigationCallback, np);
		}

		protected sealed override void OnCancel()
		{
			IsEditable = true;
			NavigationParameters np = new NavigationParameters();
			np.Add("Command", "Show");
			// With an empty list the details show nothing. Otherwise the selection falls back to
			// the row held before New, and that user is shown again from the service.
			if (_entityList.Count == 0)
				np.Add("EntityCount", 0);
			else
			{
				if (_previousEntity != null)
				{
					if (_selectedEntity == null)
						_selectedEntity = _previousEntity;
					np.Add("UserID", _selectedEntity.AppUserID);
					np.Add("EntityCount", 1);
				}
			}
			np.Add("HashCode", this.GetHashCode());
			_regionManager.RequestNavigate("UserDetails", "UserDetails", selectionNavigationCallback, np);
		}

		protected sealed override void OnNew()
		{
			_previousEntity = _selectedEntity;
			NavigationParameters np = new NavigationParameters();
			np.Add("Command", "New");
			np.Add("HashCode", this.GetHashCode());
			_regionManager.RequestNavigate("UserDetails", "UserDetails", newNavigationCallback, np);
		}

		protected sealed override void OnDelete()
		{
			bool result = true;
			IDialogParameters parameters = new DialogParameters();
			// ShowDialog is modal, so result already holds the answer when it is checked below; No
			// stops the deletion.
			string message = string.Format((string)(System.Windows.Application.Current.Resources["Question.DeletionConfirmation"]), _selectedEntity.Name);
			parameters.Add("Message", message);
			_dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
			{
				if (r.Result == ButtonResult.No)
					result = false;
			});
			if (!result) return;

			IsEditable = false;
			NavigationParameters np = new NavigationParameters();
			np.Add("Command", "Show");
			np.Add("UserID", _selectedEntity.AppUserID);
			np.Add("HashCode", this.GetHashCode());
			_regionManager.RequestNavigate("UserDetails", "UserDetails", selectionNavigationCallback, np);

			// Picks the row to select after the reload: the row before the deleted user, index 0
			// if the first row was deleted, or none if it was the only row. Deleting index 2 of 3
			// selects index 1; deleting index 0 of 3 selects the user that moves into index 0.
			int index = _entityList.IndexOf(_selectedEntity);
			if (_entityList.Count == 1)
				index = -1;
			else if (_entityList.Count > 1)
				if (index != 0)
					index--;

			_service.DeleteUser(_selectedEntity.AppUserID, _loginUser);
			GetEntitiesByName();
			if (index >= 0)
				SelectedEntity = _entityList[index];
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
			EntityList = new ObservableCollection<AppUser>(_service.GetUsers(_searchText, ChkDelete));
			NumberOfRows = "(" + _entityList.Count.ToString() + ")";

			///////////////////////////////////////////////////////////////////////////////
			// select the first item in the list
			//
			if (_entityList.Count >= 1)
			{
				// The selection changes only when nothing is selected or it differs from
				// _previousEntity. A nonzero _updatedID selects that user (null if the reload
				// lacks it) and is then reset, so later reloads fall back to the first row.
				if (_selectedEntity == null || _selectedEntity != _previousEntity)
					if (_updatedID == 0)
					{
						SelectedEntity = _entityList[0];
						_previousEntity = _selectedEntity;
					}
					else
					{
						AppUser appUser = _entityList.Where(x => x.AppUserID == _updatedID).FirstOrDefault();
						SelectedEntity = appUser;
						_previousEntity = _selectedEntity;
						_updatedID = 0;
					}
			}
			///////////////////////////////////////////////////////////////////////////////
		}

		/// <summary>
		/// Reloads at once so the list follows the current ChkDelete value.
		/// </summary>
		public void OnChecked(object sender, RoutedEventArgs e)
		{
			GetEntitiesByName();
		}
	}
}
