/*
 * Drives a searchable list of organizational units beside a details region. Each list action
 * becomes a navigation request to that region, carrying a Command parameter (Show, New, Edit or
 * Save) and the list's hash code. The details view carries out the command and, after a save,
 * publishes OrganizationalUnitUpdatedEvent, which this list handles through OnUpdate.
 * GetEntitiesByName reloads the rows and picks the selection, preferring the unit named by
 * _updatedID. _previousEntity remembers the selection before a New so that Cancel can return to
 * it.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Views;

using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;


namespace BELTATRO.Infra.ViewModels
{
	public class OrganizationalUnitListViewModel : ListBoxViewModelBase<OrganizationalUnit, IOrganizationalUnitService>
	{
		private IDialogService _dialogService;

		/// <summary>
		/// ChkDelete is passed to the service as the second filter on every reload; OnChecked
		/// reloads when its checkbox changes.
		/// </summary>
		private bool _chkDelete;
		public bool ChkDelete
		{
			get => _chkDelete;
			set => SetProperty(ref _chkDelete, value);
		}

		public OrganizationalUnitListViewModel(IEventAggregator eventAggregator, IOrganizationalUnitService organizationalUnitService,
												IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
			: base(eventAggregator, organizationalUnitService, regionManager, loginUser)
		{
			_dialogService = dialogService;
			eventAggregator.GetEvent<OrganizationalUnitUpdatedEvent>().Subscribe(OnUpdate);
			_title = (string)Application.Current.Resources["Title.OrganizationalUnit"];
		}

		protected sealed override void OnLoad()
		{
			// This only does anything while the list is empty, so a return to a populated list
			// neither re-registers the details view nor reloads.
			if (_entityList.Count == 0)
			{
				_regionManager.RegisterViewWithRegion("OrganizationalUnitDetails", typeof(OrganizationalUnitDetails));

				GetEntitiesByName();

				// With no units at all, the details view is told to show its empty state instead
				// of an entity.
				if (_entityList.Count == 0)
				{
					NavigationParameters parameters = new NavigationParameters();

					parameters.Add("Command", "Show");
					parameters.Add("EntityCount", 0);
					parameters.Add("HashCode", GetHashCode());

					_regionManager.RequestNavigate("OrganizationalUnitDetails",
													"OrganizationalUnitDetails",
													selectionNavigationCallback, parameters);
				}
			}
		}

		protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs args)
		{
			if (args != null && string.Equals(args.PropertyName, "SearchText", StringComparison.Ordinal))
			{
				GetEntitiesByName();
			}
		}

		protected sealed override void OnSelectionChanged()
		{
			// A non-empty _status makes this selection change skip the details navigation; _status
			// is then cleared so the next change navigates normally.
			if (_selectedEntity != null && _status == "")
			{
				NavigationParameters parameters = new NavigationParameters();

				parameters.Add("Command", "Show");
				parameters.Add("EntityCount", 1);
				parameters.Add("OrganizationalUnitID", _selectedEntity.OrganizationalUnitID);
				parameters.Add("HashCode", GetHashCode());

				_regionManager.RequestNavigate("OrganizationalUnitDetails",
												"OrganizationalUnitDetails",
												selectionNavigationCallback, parameters);
			}

			if (_status != "")
				_status = "";
		}

		protected sealed override void OnEdit()
		{
			if (_selectedEntity != null)
			{
				IsEditable = true;

				NavigationParameters parameters = new NavigationParameters();

				parameters.Add("Command", "Edit");
				parameters.Add("OrganizationalUnitID", _selectedEntity.OrganizationalUnitID);
				parameters.Add("HashCode", GetHashCode());

				_regionManager.RequestNavigate("OrganizationalUnitDetails",
												"OrganizationalUnitDetails", parameters);
			}
		}

		/// <summary>
		/// The details view validates in ConfirmNavigationRequest and may cancel this navigation,
		/// in which case no save runs.
		/// </summary>
		protected sealed override void OnSave()
		{
			IsEditable = false;

			NavigationParameters parameters = new NavigationParameters();

			parameters.Add("Command", "Save");
			parameters.Add("HashCode", GetHashCode());

			_regionManager.RequestNavigate("OrganizationalUnitDetails",
											"OrganizationalUnitDetails",
											saveNavigationCallback, parameters);
        }

		protected sealed override void OnCancel()
		{
			IsEditable = true;

			NavigationParameters parameters = new NavigationParameters();

			parameters.Add("Command", "Show");

			// With an empty list the details show their empty state; otherwise, if nothing is
			// selected, the selection saved by OnNew is restored and its ID is sent.
			if (_entityList.Count == 0)
				parameters.Add("EntityCount", 0);
			else if (_previousEntity != null)
			{
				if (_selectedEntity == null)
					_selectedEntity = _previousEntity;
				parameters.Add("OrganizationalUnitID", _selectedEntity.OrganizationalUnitID);
				parameters.Add("EntityCount", 1);
			}

			parameters.Add("HashCode", GetHashCode());

			_regionManager.RequestNavigate("OrganizationalUnitDetails",
											"OrganizationalUnitDetails",
											selectionNavigationCallback, parameters);
		}

		protected sealed override void OnNew()
		{
			// 기존 선택 내용 저장
			_previousEntity = _selectedEntity;

			NavigationParameters parameters = new NavigationParameters();

			parameters.Add("Command", "New");
			parameters.Add("HashCode", GetHashCode());

			_regionManager.RequestNavigate("OrganizationalUnitDetails",
											"OrganizationalUnitDetails",
											newNavigationCallback, parameters);
		}

		protected sealed override void OnDelete()
		{
			bool result = true;

			DialogParameters parameter = new DialogParameters();

			string message = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"],
											_selectedEntity.OrganizationalUnitName);

			parameter.Add("Message", message);

			_dialogService.ShowDialog("ConfirmationDialog", parameter, r =>
			{
				if (r.Result == ButtonResult.No)
					result = false;
			});

            // The confirmation is read after ShowDialog returns; answering No leaves everything
            // unchanged.
            if (result == false)
                return;

			IsEditable = false;
			
			NavigationParameters parameters = new NavigationParameters();

			parameters.Add("Command", "Show");
			parameters.Add("OrganizationalUnitID", _selectedEntity.OrganizationalUnitID);
			parameters.Add("HashCode", GetHashCode());

			_regionManager.RequestNavigate("OrganizationalUnitDetails",
											"OrganizationalUnitDetails",
											selectionNavigationCallback, parameters);

			// Chooses the row to select after deletion. For example, with 5 rows and index 3
			// selected, index becomes 2, the row above; index 0 stays 0, the row that moves up;
			// with a single row it becomes -1 and the selection is cleared.
			int index = _entityList.IndexOf(_selectedEntity);
			if (_entityList.Count == 1)
				index = -1;
			else if (_entityList.Count > 1 && index != 0)
				index--;

			// 자료 삭제 후 state를 변경하기 때문에 자료를 먼저 삭제해서는 안된다.
			_service.DeleteOrganizationalUnit(_selectedEntity.OrganizationalUnitID, _loginUser);

			GetEntitiesByName();
			
			// The bounds check also catches an index past the end of the reloaded list, leaving
			// nothing selected.
			SelectedEntity = index >= 0 && index < _entityList.Count ? _entityList[index] : null;
		}

		protected sealed override void OnRefresh()
		{
			GetEntitiesByName();

			IsChanged = false;
		}

		protected sealed override void GetEntitiesByName()
		{
			EntityList = new ObservableCollection<OrganizationalUnit>(
				_service.GetOrganizationalUnits(_searchText, ChkDelete));
			// NumberOfRows shows the count in brackets, for example "(7)" for seven units.
			NumberOfRows = "(" + _entityList.Count.ToString() + ")";

			if (_entityList.Count >= 1 && (_selectedEntity == null || _selectedEntity != _previousEntity))
			{		// 열자마자 null로 발생하는 경우 방지
				// _updatedID is used once: when set, the unit with that ID is selected (null if
				// the filter hides it) and the field is reset to 0; otherwise the first row is
				// chosen.
				if (_updatedID == 0)
				{
					SelectedEntity = _entityList[0];
					_previousEntity = _selectedEntity;
				}
				else
				{
					OrganizationalUnit _entity = _entityList.Where(x => x.OrganizationalUnitID == _updatedID).FirstOrDefault();
					SelectedEntity = _entity;
					_previousEntity = _selectedEntity;
					_updatedID = 0;
				}
			}
		}

		/// <summary>
		/// Checkbox handler that reloads at once, so a change to ChkDelete takes effect
		/// immediately.
		/// </summary>
		public void OnChecked(object sender, RoutedEventArgs e)
		{
			GetEntitiesByName();
		}
	}
}
