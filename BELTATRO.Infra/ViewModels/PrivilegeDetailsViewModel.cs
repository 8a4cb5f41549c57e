/*
 * Shows one privilege in a navigation region and creates or updates it on commands passed by
 * navigation, following the same steps as the organizational unit details view.
 * ConfirmNavigationRequest runs first and can cancel the navigation, either when the user answers
 * No to discarding changes or when validation fails on Save. OnNavigatedTo then carries out New,
 * Show, Edit or Save, and a successful save publishes PrivilegeUpdatedEvent with the caller's hash
 * code.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;

using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;

using System;

namespace BELTATRO.Infra.ViewModels
{
	public class PrivilegeDetailsViewModel :
			SimpleDetailsViewModelBase<Privilege, IPrivilegeService>, INavigationAware, IConfirmNavigationRequest
	{
		private IDialogService _dialogService;

		public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
		{
			bool result = true;

			string c = navigationContext.Parameters.GetValue<string>("Command");

			// Any command other than Save while IsChanged is set asks before discarding edits;
			// answering No passes false and keeps the view as it is.
			if (IsChanged && !c.Equals("Save"))
			{
				DialogParameters parameter = new DialogParameters();

				parameter.Add("Message", (string)System.Windows.Application.Current.Resources["Question.ProceedEvenDataChanged"]);

				_dialogService.ShowDialog("ConfirmationDialog", parameter, r =>
				{
					if (r.Result == ButtonResult.No)
						result = false;
				});
			}
			else if (c.Equals("Save"))
			{
				// 저장
				//	true : 속성값 오류
				//	false: 속성값 정상, 다음 단계로
				if (_entity.ValidateProperties())
				{
					// Validation errors cancel the navigation, so the Save case below never runs
					// with an invalid privilege.
					result = false;
				}
			}

			continuationCallback(result);
		}

		public PrivilegeDetailsViewModel(IPrivilegeService privilegeService, ILoginUser loginUser, IEventAggregator ea,
				IDialogService dialogService) : base(privilegeService, loginUser, ea)
		{
			_dialogService = dialogService;
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			string    command = navigationContext.Parameters.GetValue<string>("Command");
			var HashCode = navigationContext.Parameters.GetValue<int>("HashCode");

			Privilege _privilege = null;
			int _privilegeID     = -1;

			switch (command)
			{
				case "New":
					IsReadOnly = false;
					Entity = new Privilege();
                    _entity.setEventHandler(_propertyChangedEventHandler);

                    IsChanged = false;
					break;

				case "Show":
					// An EntityCount of 0 shows the empty state and keeps the previous Entity;
					// otherwise the privilege is reloaded from the service by PrivilegeID.
					if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
					{
						Nothing = true;
					}
					else
					{
						_privilegeID = navigationContext.Parameters.GetValue<int>("PrivilegeID");
						_privilege = _entityService.GetPrivilegeByID(_privilegeID);
						Entity = _privilege;
                        _entity.setEventHandler(_propertyChangedEventHandler);

                        Nothing = false;
					}
					IsReadOnly = true;
					IsChanged = false;
					break;

				case "Edit":
					IsReadOnly = false;
					IsChanged = false;
					break;

				case "Save":
					// A PrivilegeID of 0 means a new privilege not yet stored; Add returns its ID,
					// and a result of 0 leaves it unsaved, editable and unannounced.
					if (_entity.PrivilegeID == 0)
					{
						int id = _entityService.AddPrivilege(_entity, _loginUser);

						if (id != 0)
						{
							_entity.PrivilegeID = id;
							_privilege = _entity;
							IsReadOnly = true;
							IsChanged = false;

							// The event type tells listeners whether the privilege was added
							// ("NEW") or changed ("Update").
							_eventAggregator.GetEvent<PrivilegeUpdatedEvent>().Publish(
								new EventArgsStrInt("NEW", id, HashCode)
								);
						}
					}
					else
					{
						_entityService.UpdatePrivilege(_entity, _loginUser);
						IsReadOnly = true;
						IsChanged = false;

						_eventAggregator.GetEvent<PrivilegeUpdatedEvent>().Publish(
							new EventArgsStrInt("Update", _entity.PrivilegeID, HashCode)
							);
					}
					Nothing = false;
					break;

				default:
					break;
			}
		}
	}
}
