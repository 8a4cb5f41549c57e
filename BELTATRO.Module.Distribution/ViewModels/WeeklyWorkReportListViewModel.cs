/*
 * Lists weekly work reports and opens a report dialog to create or edit them. Two loading paths
 * fill EntityList. OnLoad fetches through GetWeeklyWorkReports with an empty string, and
 * GetRecordsBy records the page requested by the paging control and defers to the base
 * GetEntitiesByFilter. WeeklyWorkReportUpdatedEvent messages reach OnChange, which chooses by the
 * event's Type: "Save" reloads, and "New" or "Modify" open the dialog at the given point. Deleting
 * ticked rows needs a confirmed dialog, after which each row is deleted through the service and
 * the list is fetched again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class WeeklyWorkReportListViewModel : ListViewModelBase<WeeklyWorkReport, IWeeklyWorkReportService>, IPageControlContract
    {
        #region Field & Constructor

        IDialogService _dialogService;
        /// <summary>
        /// Keeps the handle from the most recent ShowManaged call; each dialog opened here replaces
        /// it and hands it to Activate.
        /// </summary>
        WindowToken _token;
        
        public WeeklyWorkReportListViewModel(IEventAggregator ea, IRegionManager regionManager, IDialogService dialogService, IWeeklyWorkReportService weeklyWorkReportService, ILoginUser loginUser)
            : base(ea, weeklyWorkReportService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            _regionManager = regionManager;

            // Default paging is page 1 with two rows; these values hold until the paging control
            // calls GetRecordsBy.
            _pageNumber = 1;
            _pageRowCount = 2;

            // OnChange runs for each WeeklyWorkReportUpdatedEvent published through this
            // aggregator.
            ea.GetEvent<WeeklyWorkReportUpdatedEvent>().Subscribe(OnChange);
            _title = (string)Application.Current.Resources["Title.WeeklyWorkReport"];
        }
        #endregion

        #region Prism IPageControlContract Methods 

        /// <summary>
        /// Gives back _numberOfFilteredRows, the base class's count of rows that pass the current
        /// filter.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// filterTag is ignored. Page number and size must be stored first because
        /// GetEntitiesByFilter reads them. The returned list is a copy, so later replacement of
        /// EntityList leaves it unchanged.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;

            GetEntitiesByFilter();

            var entityList = EntityList.ToList();

            return entityList.ToList<object>();
        }
        #endregion

        #region Event Handler

        protected sealed override void OnLoad()
        {
            // An empty search string and no paging arguments are passed, and EntityList is swapped
            // for a fresh collection.
            EntityList = new ObservableCollection<WeeklyWorkReport>(_service.GetWeeklyWorkReports(""));
        }

        protected sealed override void OnSelectItem()
        {
            // Passes this object's hash code, the selected report's WeeklyWorkReportID as
            // report_id, and Modification mode, so a row has to be selected.
            var dp = new DialogParameters();
            dp.Add("HashCode", this.GetHashCode());
            dp.Add("report_id", _selectedEntity.WeeklyWorkReportID);
            dp.Add("mode", Mode.Modification);

            _token = _dialogService.ShowManaged("WeeklyWorkReportDialog", dp, r =>
            {
                if (r.Result == ButtonResult.OK)
                {

                }
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }

        protected sealed override void OnDelete()
        {
            // With nothing ticked, only an information dialog appears and the method ends.
            if (_entityList.Any(e => e.IsSelected) == false)
            {
                var dpsel = new DialogParameters();
                String itemsel = (String)Application.Current.Resources["Information.NotSelected"];
                dpsel.Add("Message", itemsel);
                _dialogService.ShowDialog("InformationDialog", dpsel, result => { });

                return;
            }
            else
            {
                bool isCorrect = false;

                var dp = new DialogParameters();
                dp.Add("Message", (String)Application.Current.Resources["Question.DeletionConfirmationForSelections"]);
                // isCorrect turns true only when the answer is Yes (OK); then the selected rows are
                // deleted and the list is loaded again.
                _dialogService.ShowDialog("ConfirmationDialog", dp, r =>
                {
                    if (r.Result == ButtonResult.OK)
                        isCorrect = true;
                });

                // The confirmation dialog is modal, so the callback has run and set isCorrect
                // before this line.
                if (isCorrect == false)
                {
                    return;
                }
                // The ticked rows are copied with ToList before deletion. OnLoad then replaces
                // EntityList, so the deleted reports disappear from the view.
                foreach (WeeklyWorkReport report in _entityList.Where(e => e.IsSelected).ToList())
                    _service.DeleteWeeklyWorkReport(report.WeeklyWorkReportID, _loginUser);
                OnLoad();
            }
        }

        protected sealed override void OnCancel()
        {

        }

        /// <summary>
        /// The event's Type, ID and this object's hash code are kept in _status, _updatedID and
        /// _hash. "Reload" and any Type not listed leave the view as it is.
        /// </summary>
        private void OnChange(EventArgsStrIntPoint args)
        {
            DialogParameters dp = new DialogParameters();

            _status = args.Type;
            _updatedID = args.ID;
            _hash = this.GetHashCode();
            Point points = args.Points;

            switch (_status)
            {
                case "Reload":
                    break;

                case "New":
                    {
                        dp.Add("HashCode", this.GetHashCode());
                        dp.Add("mode", Mode.New);
                        // The dialog position is taken from the Point in the event arguments.
                        dp.Add("X", points.X);
                        dp.Add("Y", points.Y);

                        _token = _dialogService.ShowManaged("WeeklyWorkReportDialog", dp, r =>
                        {
                            if (r.Result == ButtonResult.OK)
                            {

                            }
                        }, "CustomDialogWindow");
                        _dialogService.Activate(_token);

                        break;
                    }

                case "Save":
                    // A "Save" event refreshes the whole list through OnLoad.
                    OnLoad();
                    break;

                case "Modify":

                    dp.Add("HashCode", this.GetHashCode());
                    // The report id is read from _selectedEntity, not from args.ID, so "Modify"
                    // relies on a current selection.
                    dp.Add("report_id", _selectedEntity.WeeklyWorkReportID);
                    dp.Add("mode", Mode.Modification);
                    dp.Add("X", points.X);
                    dp.Add("Y", points.Y);

                    _token = _dialogService.ShowManaged("WeeklyWorkReportDialog", dp, r =>
                    {
                        if (r.Result == ButtonResult.OK)
                        {
                        }
                    }, "CustomDialogWindow");
                    _dialogService.Activate(_token);
                    break;

                default:
                    break;
            }
        }
        protected sealed override void OnNew()
        {
            // New mode carries no id and no position. The list itself is updated only when a later
            // "Save" event triggers OnLoad.
            var dp = new DialogParameters();
            dp.Add("HashCode", this.GetHashCode());
            dp.Add("mode", Mode.New);

            _token = _dialogService.ShowManaged("WeeklyWorkReportDialog", dp, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                }
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }
        #endregion
    }
}
