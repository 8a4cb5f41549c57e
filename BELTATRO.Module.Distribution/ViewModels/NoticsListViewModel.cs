/*
 * Lists notice records and opens a notice dialog to add or edit them. OnLoad fills EntityList from
 * the service with an empty search string. The paging control calls GetRecordsBy instead, which
 * stores the page number and size and lets the base class GetEntitiesByFilter refill the list.
 * Changes from elsewhere arrive as NoticsUpdatedEvent and OnChange routes them by their Type text:
 * "Save" reloads, while "New" and "Modify" open the dialog at the point the event carries.
 * Deletion asks for confirmation, calls the service once per ticked row and then reloads.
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
    public class NoticsListViewModel :ListViewModelBase<Notics, INoticsService>, IPageControlContract
    {
        #region Field & Constructor

        IDialogService _dialogService;
        /// <summary>
        /// The handle returned by the latest ShowManaged call; it is passed straight to Activate
        /// and is overwritten by every later dialog.
        /// </summary>
        WindowToken _token;
        
        public NoticsListViewModel(IEventAggregator ea, IRegionManager regionManager, IDialogService dialogService, INoticsService NoticsService, ILoginUser loginUser)
            : base(ea, NoticsService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            _regionManager = regionManager;

            // Paging starts on page 1 with two rows per page; GetRecordsBy overwrites both
            // whenever another page is requested.
            _pageNumber = 1;
            _pageRowCount = 2;

            // Every NoticsUpdatedEvent published through this aggregator is handled by OnChange.
            ea.GetEvent<NoticsUpdatedEvent>().Subscribe(OnChange);
            _title = (string)Application.Current.Resources["Title.Notics"];
        }
        #endregion

        #region Prism IPageControlContract Methods 

        /// <summary>
        /// Returns the count of rows that match the current filter, as held in
        /// _numberOfFilteredRows by the base class.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// filterTag is not read. The page number and size are stored before GetEntitiesByFilter
        /// runs because it reads them. The result is a separate list of objects, so the caller's
        /// copy does not change when EntityList is replaced later.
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
            // Loads with an empty search string and no page arguments, and replaces EntityList
            // with a new collection instead of changing the old one.
            EntityList = new ObservableCollection<Notics>(_service.GetNotics(""));
        }

        protected sealed override void OnSelectItem()
        {
            // The dialog receives this object's hash code, the selected row's NoticsID and
            // Modification mode, so _selectedEntity must be set before this runs.
            var dp = new DialogParameters();
            dp.Add("HashCode", this.GetHashCode());
            dp.Add("notics_id", _selectedEntity.NoticsID);
            dp.Add("mode", Mode.Modification);

            _token = _dialogService.ShowManaged("NoticsDialog", dp, r =>
            {
                if (r.Result == ButtonResult.OK)
                {

                }
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }

        protected sealed override void OnDelete()
        {
            // If no row is ticked, an information dialog is shown and nothing is deleted.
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

                // ShowDialog is modal, so the callback has already set isCorrect when this check
                // runs.
                if (isCorrect == false)
                {
                    return;
                }
                // ToList takes a snapshot of the ticked rows before the deletes. OnLoad then
                // rebuilds EntityList from the service, so the deleted rows drop out.
                foreach (Notics notics in _entityList.Where(e => e.IsSelected).ToList())
                    _service.DeleteNotics(notics.NoticsID, _loginUser);
                OnLoad();
            }
        }

        protected sealed override void OnCancel()
        {

        }

        /// <summary>
        /// Type, ID and this object's hash code are stored in _status, _updatedID and _hash before
        /// the switch. A Type of "Reload" or any unlisted Type does nothing here.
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
                        // X and Y come from the event's Point, so the dialog opens where the
                        // sender asked.
                        dp.Add("X", points.X);
                        dp.Add("Y", points.Y);

                        _token = _dialogService.ShowManaged("NoticsDialog", dp, r =>
                        {
                            if (r.Result == ButtonResult.OK)
                            {

                            }
                        }, "CustomDialogWindow");
                        _dialogService.Activate(_token);

                        break;
                    }

                case "Save":
                    // After a save somewhere else, the whole list is fetched again through OnLoad.
                    OnLoad();
                    break;

                case "Modify":

                    dp.Add("HashCode", this.GetHashCode());
                    // The id comes from the current selection, not from args.ID, so a row must be
                    // selected when a "Modify" event arrives.
                    dp.Add("notics_id", _selectedEntity.NoticsID);
                    dp.Add("mode", Mode.Modification);
                    dp.Add("X", points.X);
                    dp.Add("Y", points.Y);

                    _token = _dialogService.ShowManaged("NoticsDialog", dp, r =>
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
            // Opens the dialog in New mode with no id and no position. EntityList changes only if
            // a "Save" event later reaches OnChange.
            var dp = new DialogParameters();
            dp.Add("HashCode", this.GetHashCode());
            dp.Add("mode", Mode.New);

            _token = _dialogService.ShowManaged("NoticsDialog", dp, r =>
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
