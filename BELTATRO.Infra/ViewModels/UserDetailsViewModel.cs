/*
 * Shows and edits one AppUser and its role list in a detail pane, driven by the "Command"
 * navigation parameter (New, Show, Edit, Save) that the user list sends. For each request Prism
 * first calls ConfirmNavigationRequest, which can veto the navigation, and then OnNavigatedTo,
 * which loads, resets or stores Entity. Each role carries a ListAction state: OnNew and OnDelete
 * mark roles New, Normal or Delete, Filter hides deleted roles in RoleCollection, and
 * SetInitialization sets everything back to Normal after a load or save.
 * OnNotifiedOfPropertyChanged sets IsChanged on edits, and ConfirmNavigationRequest uses that to
 * ask before throwing changes away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Prism.Regions;
using Prism.Ioc;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;
using System.Windows.Data;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Events;

namespace BELTATRO.Infra.ViewModels
{
	public class UserDetailsViewModel : ListDetailsViewModelBase<AppUser, IAppUserService>, INavigationAware, IConfirmNavigationRequest
	{
		private IDialogService _dialogService;
		private OrganizationalUnits _organizationalUnits;
		private bool _isNew = false;
		private ICollectionView _roleItemCollection;
		/// <summary>
		/// Filled from the PasswordBox by SetPasswordCommand, and copied into Entity.Password only
		/// when a Save command arrives.
		/// </summary>
		private string _securePassword = "";
		public DelegateCommand<System.Windows.Controls.PasswordBox> SetPasswordCommand { get; private set; }
		public DelegateCommand ChangePasswordCommand { get; private set; }

		public OrganizationalUnits OUs 
		{
			get { return _organizationalUnits; } 
			set { SetProperty(ref _organizationalUnits, value); }
		}

		public bool IsNew 
		{ 
			get { return _isNew; } set { SetProperty(ref _isNew, value); } 
		}

		public string SecurePassword
		{
			get { return _securePassword; }
			set { SetProperty(ref _securePassword, value); }
		}

		public UserDetailsViewModel(IAppUserService userService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService, OrganizationalUnits organizationalUnits) : base(userService, loginUser, ea)
		{
			_dialogService = dialogService;
			_organizationalUnits = organizationalUnits;
			SetPasswordCommand = new DelegateCommand<System.Windows.Controls.PasswordBox>(SetPassword);
			ChangePasswordCommand = new DelegateCommand(OnChangePasswordCommand);
		}

		public ICollectionView RoleCollection
		{
			get { return _roleItemCollection; }
			set { SetProperty(ref _roleItemCollection, value); }
		}

		/// <summary>
		/// View filter for RoleCollection: roles marked Delete stay in Entity.RoleList and go out
		/// with the entity on save, but are hidden from the grid.
		/// </summary>
		private bool Filter(object roleItem)
		{
			Role role = roleItem as Role;
			
			if (role.Action == ListAction.Delete) return false;
			return true;
		}

		/// <summary>
		/// Decides whether the detail pane may leave its current state. A pending change
		/// (IsChanged, or the entity or any role in New, Update or Delete state) together with any
		/// command other than Save asks the user first, and answering No keeps the current data.
		/// ShowDialog is modal, so result is already set when continuationCallback runs.
		/// </summary>
		public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
		{
			bool result = true;
			string command = navigationContext.Parameters.GetValue<string>("Command");

			///////////////////////////////////////////////////////////////////////
			// Check if entity was changed or new other dialog was canceled =>
			// need to ask user to confirm, loosing context
			//
			if ((IsChanged || (Entity != null && Entity.Action == ListAction.Delete) || (Entity != null && Entity.Action == ListAction.New) || (Entity != null && Entity.Action == ListAction.Update)) && !command.Equals("Save") || (
				Entity != null && Entity.RoleList != null && Entity.RoleList.Any(r => r.Action == ListAction.New || r.Action == ListAction.Delete || r.Action == ListAction.Update)) && !command.Equals("Save"))
			{
				IDialogParameters parameters = new DialogParameters();
				parameters.Add("Message", (string)(System.Windows.Application.Current.Resources["Question.ProceedEvenDataChanged"]));
				_dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
				{
					if (r.Result == ButtonResult.No)
						result = false;
				});
			}
			///////////////////////////////////////////////////////////////////////
			else if (command.Equals("Save"))
			{
				// For Save, a true result from ValidateProperties vetoes the navigation, so the
				// Save branch of OnNavigatedTo does not run and nothing is written.
				if (Entity.ValidateProperties())
				{
					result = false;
				}
			}
			continuationCallback(result);
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			string command = navigationContext.Parameters.GetValue<string>("Command");
			// The hash code of the sending list; it is passed back in UserUpdatedEvent after a
			// save.
			Int32 hashCode = navigationContext.Parameters.GetValue<int>("HashCode");
			AppUser user = null;
			int _userID = -1;
            IsNew = false;

            switch (command)
			{
				case "New":
					IsReadOnly = false;
					Entity = new AppUser();
					Entity.setEventHandler(_propertyChangedEventHandler);
                    RoleCollection = CollectionViewSource.GetDefaultView(Entity.RoleList);
                    // IsChanged is cleared only after the new entity is in place, so a freshly
                    // created user does not count as an unsaved change for
                    // ConfirmNavigationRequest.
                    IsChanged = false;
					SetInitialization();
					IsNew = true;
					break;
				case "Show":
					IsReadOnly = true;
					// EntityCount 0 means the list is empty: no user is loaded, and Nothing is set
					// true instead.
					if (navigationContext.Parameters.GetValue<int>("EntityCount") != 0)
					{
						_userID = navigationContext.Parameters.GetValue<int>("UserID");
						user = _entityService.GetUserByID(_userID);
						Entity = user;
						Entity.setEventHandler(_propertyChangedEventHandler);
						Nothing = false;
					}
					else
						Nothing = true;
					IsReadOnly = true;
					RoleCollection = CollectionViewSource.GetDefaultView(Entity.RoleList);
					RoleCollection.Filter = Filter;
					IsChanged = false;
					SetInitialization();
					break;
				case "Edit":
					IsReadOnly = false;
					IsChanged = false;
					break;
				case "Save":
					Entity.Password = SecurePassword;
					// AppUserID 0 marks a user that has not been stored yet, so it is added. If
					// AddUser returns 0, the pane stays editable and no event is published.
					if (Entity.AppUserID == 0)
					{
						Int32 newUserID = _entityService.AddUser(_entity, _loginUser);
						if (newUserID != 0)
						{
							_entity.AppUserID = newUserID;
							user = _entity;
							Nothing = false;
							IsReadOnly = true;
							IsChanged = false;
							SetInitialization();
							// Tells subscribers which user was created, for example ("NEW", 42,
							// hash of the requesting list).
							_eventAggregator.GetEvent<UserUpdatedEvent>().Publish(new EventArgsStrInt("NEW", newUserID, hashCode));
						}
					}
					else
					{
						_entityService.UpdateUser(_entity, _loginUser);
                        Nothing = false;
                        IsReadOnly = true;
                        IsChanged = false;
                        SetInitialization();

                        _eventAggregator.GetEvent<UserUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.AppUserID, hashCode));
					}
					RoleCollection = CollectionViewSource.GetDefaultView(Entity.RoleList);
					break;
			}
		}

		/// <summary>
		/// Opens the role picker with the roles currently shown as its Filters, then merges the
		/// roles picked back into Entity.RoleList.
		/// </summary>
		protected sealed override void OnNew()
		{
			IDialogParameters parameters = new DialogParameters();
			parameters.Add("Filters", Entity.RoleList.Where(p => p.Action != ListAction.Delete).ToList());
			_dialogService.ShowDialog("RoleListDialog", parameters, r =>
			{
				if (r.Result == ButtonResult.OK)
				{
					IDialogParameters resultParameters = r.Parameters;
					if (Entity.RoleList == null)
						Entity.RoleList = new ObservableCollection<Role>();
					List<Role> roles = resultParameters.GetValue<List<Role>>("SelectedRoles");
					foreach (Role role in roles)
					{
						Boolean found = false;
						foreach (Role r1 in Entity.RoleList)
						{
							// A picked role that is already in the list, such as one marked
							// Delete, is set back to Normal instead of being added twice; only
							// unknown RoleIDs are added as New. Picking roles 5 and 7 while 5 is
							// marked Delete leaves 5 Normal and adds 7 as New.
							if (r1.RoleID == role.RoleID)
							{
								found = true;
								r1.Action = ListAction.Normal;
							}
						}
						if (!found)
						{
							role.Action = ListAction.New;
							Entity.RoleList.Add(role);
						}
						found = false;
					}
                    // The list is rebuilt sorted by RoleName, so RoleCollection has to be taken
                    // again from the new collection; DetailList is raised for bindings that use
                    // that name.
                    Entity.RoleList = new ObservableCollection<Role>(Entity.RoleList.OrderBy(p => p.RoleName));
                    RoleCollection = CollectionViewSource.GetDefaultView(Entity.RoleList);
                    OnPropertyChanged(new PropertyChangedEventArgs("DetailList"));
				}
			});
		}

		/// <summary>
		/// Acts on the roles ticked in the grid. Normal (stored) roles are only marked Delete and
		/// unticked, New roles are removed outright, and roles in other states are left alone. The
		/// loop runs over a copy because RoleList is changed inside it.
		/// </summary>
		protected sealed override void OnDelete()
		{
			foreach (Role role in Entity.RoleList.ToList())
			{
				if (role.IsSelected)
				{
					if (role.Action == ListAction.Normal)
					{
						role.Action = ListAction.Delete;
						role.IsSelected = false;
					}
					else if (role.Action == ListAction.New)
					{
						Entity.RoleList.Remove(role);
					}
				}
			}
			// A fresh view is taken and the filter applied again, so roles just marked Delete
			// vanish from the grid.
			RoleCollection = CollectionViewSource.GetDefaultView(Entity.RoleList);
			RoleCollection.Filter = Filter;
		}

		/// <summary>
		/// Applies the current filter and sort again without rebuilding the view.
		/// </summary>
		protected sealed override void OnRefresh()
		{
			RoleCollection.Refresh();
		}

		private void OnChangePasswordCommand()
		{
			IDialogParameters parameters = new DialogParameters();
			parameters.Add("AppUser", Entity);
			// The dialog gets the edited AppUser itself with IsAdminMode true; its result is
			// ignored.
			parameters.Add("IsAdminMode", true);
			_dialogService.ShowDialog("ChangePasswordDialog", parameters, 
				r => { }, "CustomDialogWindow");
		}
		
		/// <summary>
		/// Sets the entity and every role to Normal and marks them initialized, so
		/// ConfirmNavigationRequest sees no pending actions right after a load or save. The loop
		/// runs over a copy of RoleList.
		/// </summary>
		private void SetInitialization()
		{
			Entity.Action = ListAction.Normal;
			Entity.IsInitialized = true;
			foreach (Role r in Entity.RoleList.ToList())
			{
				r.Action = ListAction.Normal;
				r.IsInitialized = true;
			}
		}

		/// <summary>
		/// PasswordBox.Password is not a bindable dependency property, so the command receives the
		/// box itself and copies its text.
		/// </summary>
		private void SetPassword(System.Windows.Controls.PasswordBox pb)
		{
			SecurePassword = pb.Password;
		}

		/// <summary>
		/// Any property change counts as an edit, except the four view-state flags this class sets
		/// itself; letting IsChanged through would make its own change count as an edit.
		/// </summary>
		protected sealed override void OnNotifiedOfPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e != null && !string.Equals(e.PropertyName, "IsChanged", StringComparison.Ordinal)
				&& !string.Equals(e.PropertyName, "IsReadOnly", StringComparison.Ordinal)
				&& !string.Equals(e.PropertyName, "Nothing", StringComparison.Ordinal)
				&& !string.Equals(e.PropertyName, "IsNew", StringComparison.Ordinal))
			{
				IsChanged = true;
			}
		}
		/// <summary>
		/// Both explicit interface members forward to the base class.
		/// </summary>
		bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext)
		{
			return base.IsNavigationTarget(navigationContext);
		}

		void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext)
		{
			base.OnNavigatedFrom(navigationContext);
		}
	}
}
