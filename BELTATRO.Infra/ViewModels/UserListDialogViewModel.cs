/*
 * Runs a dialog that lists every user for picking. OnDialogOpened stores the caller's message and
 * its list of users to exclude. OnLoad loads the users once and marks the excluded ones, and
 * CloseDialog returns the ticked users under "Users".
 */
using System.Collections.Generic;
using System.Linq;
using Prism.Services.Dialogs;
using Prism.Commands;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Classes;
using System.Collections.ObjectModel;

namespace BELTATRO.Infra.ViewModels
{
	public class UserListDialogViewModel : DataGridDialogViewModelBase<AppUser, IAppUserService>
	{
		public UserListDialogViewModel(IAppUserService appUserService) : base(appUserService)
		{
		}

		protected sealed override void OnLoad()
		{
			if (_entityList.Count == 0)
			{
				GetEntitiesByName();
			}

			// if item is in _filterList then set Action to -1 to prevent selection
			foreach(AppUser p in _entityList)
			{ 
				// Users are matched by AppUserID, and null filter entries are skipped by the ?.
				// check.
				if (_filterList != null && _filterList.Any(f => f?.AppUserID == p.AppUserID))
					p.Action = (ListAction)(-1);
			}
		}

		public void GetEntitiesByName()
		{
			EntityList = new ObservableCollection<AppUser>(_service.GetUsers("", false));
			// Row count shown in brackets, for example "(12)".
			NumberOfRows = "(" + _entityList.Count.ToString() + ")";
		}

		protected sealed override void CloseDialog(string parameter)
		{
			ButtonResult buttonResult = ButtonResult.None;
			List<AppUser> selectedUsers = null;

			// Only "true" (in any case) returns OK with the ticked users, whose IsSelected is
			// cleared for the next opening. "false" cancels, and any other value closes with None;
			// Users is null unless the result is OK.
			if (parameter?.ToLower() == "true")
			{
				buttonResult = ButtonResult.OK;
				List<AppUser> list = EntityList.ToList();
				selectedUsers = list.Where(p => p.IsSelected).ToList();
				selectedUsers.ForEach(s => s.IsSelected = false);
			}
			else if (parameter?.ToLower() == "false")
				buttonResult = ButtonResult.Cancel;

			var p1 = new DialogParameters();
			p1.Add("Users", selectedUsers);
			RaiseRequestClose(new DialogResult(buttonResult, p1));
		}

		public sealed override void OnDialogOpened(IDialogParameters parameters)
		{
			Message = parameters.GetValue<string>("message");
			_filterList = parameters.GetValue<List<AppUser>>("Filters");
		}

	}
}
