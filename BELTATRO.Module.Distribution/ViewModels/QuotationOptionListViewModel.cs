/*
 * Provides an editable, paged list of quotation options that tracks each row's pending change
 * through its Action flag and saves all changes in one batch. GetEntitiesByName loads the rows
 * twice from the service. EntityList is edited in the view, and BeginningEntityList is kept as a
 * baseline that is sent with it on save. New rows are flagged Create. Deleted existing rows are
 * flagged Delete and hidden by a view filter rather than removed. OnSave goes ahead only when some
 * row carries a change and no row has validation errors.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Implements IPageControlContract so a paging control can ask for totals through GetTotalCount
    /// and for pages through GetRecordsBy.
    /// </summary>
    public class QuotationOptionListViewModel : ListViewModelBase<QuotationOption, IQuotationOptionService>, IPageControlContract
    {
        private IDialogService _dialogService;
        private Currencies _currencies;
        private QuotationOptionKindCodes _quotationOptionKindCodes;
        private QuotationOption _selectedEntity;
        private ICollectionView _quotationOptionCollection;
        private bool _visibilityRecord;
        /// <summary>
        /// Baseline copy of the loaded rows, filled on each reload and passed to
        /// SaveQuotationOption alongside EntityList.
        /// </summary>
        private ObservableCollection<QuotationOption> _beginningEntityList;


        public DelegateCommand SaveCommand { get; private set; }

        /// <summary>
        /// 통화
        /// </summary>
        public Currencies Currencies { get => _currencies; set => SetProperty(ref _currencies, value); }

        /// <summary>
        /// 특별할인 종류
        /// </summary>
        public QuotationOptionKindCodes QuotationOptionKindCodes { get => _quotationOptionKindCodes; set => SetProperty(ref _quotationOptionKindCodes, value); }

        public QuotationOption SelectedEntity { get => _selectedEntity; set => SetProperty(ref _selectedEntity, value); }
        public ICollectionView QuotationOptionCollection { get => _quotationOptionCollection; set => SetProperty(ref _quotationOptionCollection, value); }
        /// <summary>
        /// Rows flagged Delete stay in EntityList so the save can send them, but this filter keeps
        /// them out of the displayed view.
        /// </summary>
        private bool QuotationOptionFilter(object quotationOption)
        {
            var r = quotationOption as QuotationOption;
            if (r.Action == ListAction.Delete)
                return false;

            return true;
        }
        /// <summary>
        /// Passed to GetQuotationOptions on every reload. OnLoad resets it to false.
        /// </summary>
        public bool VisibilityRecord { get => _visibilityRecord; set => SetProperty(ref _visibilityRecord, value); }
        public ObservableCollection<QuotationOption> BeginningEntityList { get => _beginningEntityList; set => SetProperty(ref _beginningEntityList, value); }

        public QuotationOptionListViewModel(IEventAggregator eventAggregator, IQuotationOptionService quotationOptionService, IRegionManager regionManager, ILoginUser loginUser
            , IDialogService dialogService
            , Currencies currencies
            , QuotationOptionKindCodes quotationOptionKindCodes)
            : base(eventAggregator, quotationOptionService, regionManager, loginUser)
        {
            this._regionManager = regionManager;
            this.SaveCommand = new DelegateCommand(OnSave);

            this._dialogService = dialogService;

            _currencies = currencies;

            _quotationOptionKindCodes = quotationOptionKindCodes;

            this._pageNumber = 1;
            // Starting page is 1 with 2 rows per page. GetRecordsBy overwrites both values when
            // the paging control requests a page.
            this._pageRowCount = 2;

            _title = (string)(Prism.PrismApplicationBase.Current.Resources["Title.QuotationOptionList"]);

        }
        protected sealed override void OnLoad()
        {
            VisibilityRecord = false;
        }
        protected sealed override void OnCancel()
        {
            return;
        }

        protected sealed override void OnNew()
        {
            // New rows take the current time as their apply date and the Create flag. This flag is
            // what lets OnDelete drop them outright.
            EntityList.Add(new QuotationOption { ApplyDate = DateTime.Now, Action=ListAction.Create });
        }

        /// <summary>
        /// 유효성 검사
        /// </summary>
        private bool ChkValidate()
        {
            // Returns true when at least one row has errors, so true means the list is invalid.
            // Every row is validated without stopping early, so each row can report its own
            // errors.
            var chkValidate = false;

            foreach (var model in this.EntityList)
            {
                model.ValidateProperties();

                if (model.HasErrors == true)
                {
                    if (chkValidate == false)
                        chkValidate = true;
                }
            }
            return chkValidate;
        }
        public void OnSave()
        {
            // Save exits silently unless some row is flagged Create, Update or Delete.
            var rowChanged = false;
            foreach (var model in this.EntityList)
            {
                if (model.Action == ListAction.Create || model.Action == ListAction.Delete || model.Action == ListAction.Update)
                {
                    rowChanged = true;
                    break;
                }
            }
            if (rowChanged == false)
                return;

            //유효성 검사
            if (ChkValidate() == true)
                return;

            var dp = new DialogParameters();
            dp.Add("Message", "저장하시겠습니까?");
            // Runs after the confirmation dialog closes. No cancels the save. Otherwise both lists
            // are saved, a notice is shown, and the data is reloaded so the edit list and baseline
            // match the stored rows.
            _dialogService.ShowDialog("ConfirmationDialog", dp, r =>
            {
                if (r.Result == ButtonResult.No)
                    return;
                this._service.SaveQuotationOption(this.EntityList, BeginningEntityList, _loginUser);
                dp = new DialogParameters();
                dp.Add("Message", "저장하였습니다.");
                _dialogService.ShowDialog("InformationDialog", dp, null);
                GetEntitiesByName();
            });

        }

        protected sealed override void OnDelete()
        {
            // Walks backward so RemoveAt does not shift rows still to be checked. For example, if
            // rows 1 and 2 are selected Create rows, index 2 is removed first and index 1 stays in
            // place.
            for (int i = EntityList.Count - 1; i >= 0; i--)
            {
                if (EntityList[i].IsSelected == true)
                {
                    if (EntityList[i].Action == ListAction.Create)
                    {
                        EntityList.RemoveAt(i);
                    }
                    else
                    {
                        // Existing rows are only flagged and unselected, leaving them in
                        // EntityList for the save to handle.
                        EntityList[i].Action = ListAction.Delete;
                        EntityList[i].IsSelected = false;
                    }
                }
            }

            // Reapplies the view and filter so the rows just flagged Delete disappear from
            // display.
            QuotationOptionCollection = CollectionViewSource.GetDefaultView(EntityList);
            QuotationOptionCollection.Filter = QuotationOptionFilter;
        }
        protected sealed override void OnRefresh()
        {

            // Goes back to the first page and clears the changed state before reloading.
            PageNumber = 1;
            IsChanged = false;
            GetEntitiesByName();
        }

        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByName();
        }
        protected sealed override void GetEntitiesByName()
        {
            // Each list is built from its own service call with the same VisibilityRecord
            // argument.
            this.EntityList = new ObservableCollection<QuotationOption>(this._service.GetQuotationOptions(VisibilityRecord));
            this.BeginningEntityList = new ObservableCollection<QuotationOption>(this._service.GetQuotationOptions(VisibilityRecord));    //원본

            // Shows the total in parentheses; a total of 12 shows as "(12)".
            NumberOfRows = "(" + this._numberOfTotalRows.ToString() + ")";

            // Selection is set only when nothing is selected yet. With _updatedID at 0 the first
            // row is chosen. Otherwise the row with that ID is chosen, which is null if none
            // matches, and the ID is cleared.
            if (_entityList.Count >= 1 && _selectedEntity == null)
            {
                if (_updatedID == 0)
                {
                    this.SelectedEntity = _entityList[0];
                }
                else
                {
                    var target = _entityList.Where(x => x.QuotationOptionID == _updatedID).FirstOrDefault();
                    this.SelectedEntity = target;
                    _updatedID = 0;
                }
            }
            QuotationOptionCollection = CollectionViewSource.GetDefaultView(EntityList);
            QuotationOptionCollection.Filter = QuotationOptionFilter;

            // Marks every freshly loaded row as initialized once loading is done.
            SetInitialization();
        }
        private void SetInitialization()
        {
            foreach (var model in this.EntityList)
            {
                model.IsInitialized = true;
            }
        }
        public uint GetTotalCount()
        {
            // Reports the filtered row count field rather than the number of rows currently shown.
            return this._numberOfFilteredRows;
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // Stores the requested page and size, reloads, and returns the loaded rows as objects.
            this._pageNumber = pageNumber;
            this._pageRowCount = numberOfRecords;
            GetEntitiesByName();
            List<QuotationOption> list = EntityList.ToList();
            
            return list.ToList<object>();
        }
    }
}
