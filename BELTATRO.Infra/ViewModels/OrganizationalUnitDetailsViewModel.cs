/*
 * Shows one organizational unit in a navigation region and creates or updates it when the list
 * navigates here with a command. Prism calls ConfirmNavigationRequest before each such navigation;
 * there, answering No keeps unsaved changes, and failed validation blocks a save. Only when it
 * passes true does OnNavigatedTo carry out the command. A successful save publishes
 * OrganizationalUnitUpdatedEvent carrying the sender's hash code.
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
	public class OrganizationalUnitDetailsViewModel :
		SimpleDetailsViewModelBase<OrganizationalUnit, IOrganizationalUnitService>, INavigationAware, IConfirmNavigationRequest
	{
		private IDialogService _dialogService;

		/// <summary>
		/// Passing false to continuationCallback cancels the incoming navigation, so the pending
		/// command never reaches OnNavigatedTo; the dialog's answer is read after ShowDialog
		/// returns.
		/// </summary>
		public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
		{
			bool result = true;

			string c = navigationContext.Parameters.GetValue<string>("Command");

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
					// Validation errors cancel the Save navigation, so nothing is written and the
					// view stays editable.
					result = false;
				}
			}

			continuationCallback(result);
		}

		public OrganizationalUnitDetailsViewModel(IOrganizationalUnitService organizationalUnitService,
													ILoginUser loginUser,
													IEventAggregator ea,
												 	IDialogService dialogService)
														: base(organizationalUnitService, loginUser, ea)
		{
			_dialogService = dialogService;
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			string    command = navigationContext.Parameters.GetValue<string>("Command");
			// The caller's hash code is echoed in the published event so the list that asked for
			// the save can recognise its own update.
			var HashCode = navigationContext.Parameters.GetValue<int>("HashCode");

			OrganizationalUnit _orgunit = null;
			int _orgunitID     = -1;

			switch (command)
			{
				case "New":
					IsReadOnly = false;
					Entity = new OrganizationalUnit();
                    _entity.setEventHandler(_propertyChangedEventHandler);

                    IsChanged = false;
					break;

				// An EntityCount of 0 means the list is empty: Nothing is set and the previously
				// shown Entity is left in place.
				case "Show":
					if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
					{
						Nothing = true;
					}
					else
					{
						_orgunitID = navigationContext.Parameters.GetValue<int>("OrganizationalUnitID");
						_orgunit = _entityService.GetOrganizationalUnitByID(_orgunitID);
						Entity = _orgunit;
                        _entity.setEventHandler(_propertyChangedEventHandler);

                        Nothing = false;
					}
					IsReadOnly = true;
					IsChanged = false;
					break;

				// Edit keeps the loaded entity and only unlocks it, clearing IsChanged so later
				// edits are tracked from this point.
				case "Edit":
					IsReadOnly = false;
					IsChanged = false;
					break;

				case "Save":
					// An ID of 0 marks a unit that has never been stored, as created by the New
					// command.
					if (_entity.OrganizationalUnitID == 0)
					{
						int id = _entityService.AddOrganizationalUnit(_entity, _loginUser);

						// A returned ID of 0 leaves the unit unsaved and editable, and nothing is
						// published.
						if (id != 0)
						{
							_entity.OrganizationalUnitID = id;
							_orgunit = _entity;
							IsReadOnly = true;
							IsChanged = false;

							_eventAggregator.GetEvent<OrganizationalUnitUpdatedEvent>().Publish(
								new EventArgsStrInt("NEW", id, HashCode)
								);
						}
					}
					else
					{
						_entityService.UpdateOrganizationalUnit(_entity, _loginUser);
						IsReadOnly = true;
						IsChanged = false;

						_eventAggregator.GetEvent<OrganizationalUnitUpdatedEvent>().Publish(
							new EventArgsStrInt("Update", _entity.OrganizationalUnitID, HashCode)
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
