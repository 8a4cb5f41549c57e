/*
 * Shows a paged, date- and text-filtered list of notices and opens the notice dialog to view,
 * create or update them. Every query goes through the same service call. That call fills
 * EntityList and writes the total and filtered row counts back into base-class fields through ref
 * parameters, which a pager reads through GetRecordsBy and GetTotalCount. Notice dialogs publish
 * NoticeUpdatedEvent, and OnChange compares the hash code passed into each dialog to decide
 * whether this list reacts. Deletion asks for confirmation and then re-runs the current query.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Views;

using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;

using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BELTATRO.Infra.ViewModels
{
	public class NoticeListViewModel : ListViewModelBase<Notice, INoticeService>, IPageControlContract
	{
		private IDialogService _dialogService;
		/// <summary>
		/// Token for the most recently opened managed notice dialog; each open overwrites it before
		/// handing it to Activate.
		/// </summary>
		private WindowToken       _token;

		/// <summary>
		/// StartDate and EndDate bound the date filter passed to every query; OnLoad resets them to
		/// the last 30 days.
		/// </summary>
		private DateTime _startDate;
		public DateTime StartDate
		{
			get => _startDate;
			set => SetProperty(ref _startDate, value);
		}

		private DateTime _endDate;
		public DateTime EndDate
		{
			get => _endDate;
			set => SetProperty(ref _endDate, value);
		}

		/// <summary>
		/// All three commands run the same query, so changing the text or either date refreshes the
		/// list with the current page settings.
		/// </summary>
		public DelegateCommand SearchTextCommand { get; private set; }
		public DelegateCommand StartDateChangedCommand { get; private set; }
		public DelegateCommand EndDateChangedCommand { get; private set; }

		public NoticeListViewModel(IEventAggregator ea,
									IRegionManager regionManager,
									IDialogService dialogService,
									INoticeService NoticeService,
									ILoginUser loginUser) : base(ea, NoticeService, regionManager, loginUser)
		{
			_dialogService = dialogService;
			_regionManager = regionManager;

			// The list starts on the first page with two rows per page, until the pager supplies
			// its own values through GetRecordsBy.
			_pageNumber  = 1;
			_pageRowCount = 2;

			// Every notice dialog's event reaches this list, whichever list opened the dialog;
			// OnChange does the filtering.
			ea.GetEvent<NoticeUpdatedEvent>().Subscribe(OnChange);

			_title = (string)System.Windows.Application.Current.Resources["Title.Notice"];

			SearchTextCommand     = new DelegateCommand(OnSearchText);
			StartDateChangedCommand = new DelegateCommand(OnSearchText);
			EndDateChangedCommand   = new DelegateCommand(OnSearchText);
		}

		/// <summary>
		/// Returns the filtered row count written by the most recent query, so it is current only
		/// after OnLoad or OnSearchText has run.
		/// </summary>
		public uint GetTotalCount()
		{
			return _numberOfFilteredRows;
		}

		/// <summary>
		/// Stores the requested page and page size, re-queries, and returns the resulting rows as
		/// objects; for example, page 3 with 10 records asks the service for the third page of 10
		/// rows.
		/// </summary>
		public System.Collections.Generic.ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
		{
			_pageNumber = pageNumber;
			_pageRowCount = numberOfRecords;

			OnSearchText();

			System.Collections.Generic.List<Notice> roomEntities = EntityList.ToList();

			return roomEntities.ToList<object>();
		}

		protected sealed override void OnLoad()
		{
			SearchText = "";
			// Every load resets the filters to empty text and a range from today minus 30 days to
			// today, so a reload after a save discards any filter the user had set; the page
			// number and size are kept.
			StartDate = DateTime.Today.AddDays(-30);
            EndDate = DateTime.Today;

            // Both row counts come back as ref parameters; GetTotalCount reports the filtered
            // count.
            EntityList = new ObservableCollection<Notice>(_service.GetNoticesBySearchText(_pageNumber, _pageRowCount,
																							_searchText, _startDate, _endDate,
																							ref _numberOfTotalRows,
																							ref _numberOfFilteredRows));
        }

		protected sealed override void OnSelectItem()
		{
			DialogParameters parameters = new DialogParameters();

			// The list's own hash code travels with the dialog so that NoticeUpdatedEvent messages
			// from that dialog can be matched in OnChange.
			parameters.Add("HashCode", GetHashCode());
			parameters.Add("notice_id", _selectedEntity.NoticeID);
			parameters.Add("mode", Mode.Update);

			_token = _dialogService.ShowManaged("NoticeDialog", parameters
										, r =>
										{
											if (r.Result == ButtonResult.OK)
											{
											}
										}
										, regionName: "CustomDialogWindow");
			_dialogService.Activate(_token);
		}

		protected sealed override void OnDelete()
		{
			// Deletion works on the rows whose IsSelected flag is set, not on the single
			// SelectedEntity; with none checked, only an information message is shown.
			if (_entityList.Where(e => e.IsSelected).Count() < 1)
			{
				DialogParameters parameter = new DialogParameters();
				string message = (string)System.Windows.Application.Current.Resources["Information.NotSelected"];

				parameter.Add("Message", message);

				_dialogService.ShowDialog("InformationDialog", parameter, r => { });
			}
			else
			{
				bool isCorrect = false;
				DialogParameters parameter2 = new DialogParameters();

				parameter2.Add("Message", (string)System.Windows.Application.Current.Resources["Question.DeletionConfirmationForSelections"]);

				// The callback sets isCorrect only when the answer is OK.
				this._dialogService.ShowDialog("ConfirmationDialog", parameter2, r =>
				{
					if (r.Result == ButtonResult.OK)
					{
						isCorrect = true;
					}
				});

				// This test runs right after ShowDialog returns, so it reads the answer the
				// callback stored.
				if (isCorrect == true)
				{
					// Each checked notice is deleted separately through the service with the
					// current user, and one re-query afterwards refreshes the rows and both
					// counts.
					foreach (Notice notice in _entityList.Where(e => e.IsSelected).ToList())
						_service.DeleteNotice(notice.NoticeID, _loginUser);
					OnSearchText();
				}
			}
		}

		/// <summary>
		/// Re-runs the notice query with the current page, text and dates, replaces EntityList with
		/// a new collection, and updates both row counts.
		/// </summary>
		private void OnSearchText()
		{
			EntityList = new ObservableCollection<Notice>(_service.GetNoticesBySearchText(_pageNumber, _pageRowCount,
																							_searchText, _startDate, _endDate,
																							ref _numberOfTotalRows,
																							ref _numberOfFilteredRows));
		}

		protected sealed override void OnCancel()
		{
		}

		void OnChange(EventArgsStrInt args)
		{
			DialogParameters parameter = new DialogParameters();

			// The event's type and ID go into base-class fields before the hash check, so they
			// change even when the event is then ignored.
			_status = args.Type;
			_updatedID = args.ID;
			_hash = GetHashCode();

			// Only the list whose dialog sent "Reload" or "New" reopens it; a dialog opened from the
			// dashboard widget carries that widget's hash. "Save" refreshes every list.
			if (args.HashCode != _hash && _status != "Save")
				return;

			switch (_status)
			{
				// Reload reopens the dialog in update mode for the notice currently selected in
				// this list.
				case "Reload":
                    parameter.Add("HashCode", GetHashCode());
                    parameter.Add("notice_id", _selectedEntity.NoticeID);
                    parameter.Add("mode", Mode.Update);

                    _token = _dialogService.ShowManaged("NoticeDialog", parameter
                                                , r =>
                                                {
                                                    if (r.Result == ButtonResult.OK)
                                                    {
                                                    }
                                                }
                                                , regionName: "CustomDialogWindow");
                    _dialogService.Activate(_token);
                    break;

                case "New":
                    parameter.Add("HashCode", GetHashCode());
                    parameter.Add("mode", Mode.New);

                    _token = _dialogService.ShowManaged("NoticeDialog", parameter
                                                , r =>
                                                {
                                                    if (r.Result == ButtonResult.OK)
                                                    {
                                                    }
                                                }
                                                , regionName: "CustomDialogWindow");
                    _dialogService.Activate(_token);
                    break;

                case "Save":
					// Save goes through OnLoad, which resets the filters before re-querying.
					OnLoad();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Opens the notice dialog in New mode, passing only the list's hash code and no notice_id.
		/// </summary>
		protected sealed override void OnNew()
		{
			DialogParameters parameters = new DialogParameters();

            parameters.Add("HashCode", GetHashCode());
			parameters.Add("mode", Mode.New);

			_token = _dialogService.ShowManaged("NoticeDialog", parameters
										, r =>
										{
											if (r.Result == ButtonResult.OK)
											{
											}
										}
										, regionName: "CustomDialogWindow");
			_dialogService.Activate(_token);
		}
    }
}
