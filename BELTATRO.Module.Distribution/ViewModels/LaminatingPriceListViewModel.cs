/*
 * Shows a paged, editable grid of laminating prices, filtered by apply date and currency and
 * sorted by one of four columns. Each filter or sort setter flips IsRefresh. GetEntitiesByFilter
 * loads the current page twice, once into EntityList for editing and once into BeginningEntityList
 * as the as-loaded copy, then wraps EntityList in a filtered collection view. Rows carry a
 * ListAction: new rows are Insert, while removed saved rows are only marked Delete and hidden by
 * the view filter. OnSave sends both lists to the service after a change check, validation and a
 * confirmation dialog, then reloads. A pager reaches the data through GetRecordsBy and
 * GetTotalCount.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class LaminatingPriceListViewModel : ListViewModelBase<LaminatingPrice, ILaminatingPriceService>, IPageControlContract
    {
        private IDialogService _dialogService;
        private Currencies _currencies;
        private LaminatingPrice _selectedEntity;
        // A valid date from the start: the pager may ask for a page before OnLoad runs.
        private DateTime _applyDateFilter = DateTime.Now;
        private Currency _currencyFilter;
        /// <summary>
        /// Sort flags: true sorts descending, false ascending, and null leaves that column out of
        /// the order. The sort commands leave exactly one of the four non-null, and OnRefresh
        /// clears all of them.
        /// </summary>
        private bool? _descOrderApplyDate;
        private bool? _descOrderBasePrice;
        private bool? _descOrderMaterialPrice;
        private bool? _descOrderCurrency;
        private bool _visibilityRecord = false;
        private bool _chkRecord = false;
        /// <summary>
        /// The as-loaded copy of the current page. It is fetched by its own service call rather
        /// than copied from EntityList, and it is handed to SaveLaminatingPrice together with
        /// EntityList.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<LaminatingPrice> _beginningEntityList;
        /// <summary>
        /// The default view of EntityList with LaminatingPriceFilter attached. It is taken again
        /// after every reload and after OnDelete.
        /// </summary>
        private ICollectionView _laminatingPriceCollection;

        #region Properties
        public DateTime ApplyDateFilter
        {
            get { return _applyDateFilter; }
            set
            {
                SetProperty(ref _applyDateFilter, value);
                // Flipping the value, instead of assigning a fixed one, makes IsRefresh change on
                // every assignment, whatever its previous state.
                this.IsRefresh = !this.IsRefresh;
            }
        }
        public Currency CurrencyFilter
        {
            get { return _currencyFilter; }
            set
            {
                SetProperty(ref _currencyFilter, value);
                this.IsRefresh = !this.IsRefresh;
            }
        }
        public Currencies Currencies
        {
            get { return _currencies; }
            set { SetProperty(ref _currencies, value); }
        }
        public bool? DescOrderApplyDate
        {
            get { return _descOrderApplyDate; }
            set
            {
                SetProperty(ref _descOrderApplyDate, value);
                this.IsRefresh = !this.IsRefresh;
            }
        }
        public bool? DescOrderCurrency
        {
            get { return _descOrderCurrency; }
            set
            {
                // Unlike the other sort flags, this setter leaves IsRefresh alone. The sort
                // commands flip it themselves once the flags are set.
                SetProperty(ref _descOrderCurrency, value);
            }
        }
        public bool? DescOrderBasePrice
        {
            get { return _descOrderBasePrice; }
            set
            {
                SetProperty(ref _descOrderBasePrice, value);
                this.IsRefresh = !this.IsRefresh;
            }
        }
        public bool? DescOrderMaterialPrice
        {
            get { return _descOrderMaterialPrice; }
            set
            {
                SetProperty(ref _descOrderMaterialPrice, value);
                this.IsRefresh = !this.IsRefresh;
            }
        }
        /// <summary>
        /// Passed to GetLaminatingPricesByFilter as a filter argument, so a change to it also flips
        /// IsRefresh.
        /// </summary>
        public bool VisibilityRecord
        {
            get { return _visibilityRecord; }
            set
            {
                SetProperty(ref _visibilityRecord, value);
                this.IsRefresh = !this.IsRefresh;
            }
        }
        public bool ChkRecord
        {
            get { return _chkRecord; }
            set
            {
                SetProperty(ref _chkRecord, value);
                this.IsRefresh = !this.IsRefresh;
            }
        }

        public LaminatingPrice SelectedEntity
        {
            get { return _selectedEntity; }
            set
            {
                SetProperty(ref _selectedEntity, value);
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<LaminatingPrice> BeginningEntityList
        {
            get { return _beginningEntityList; }
            set { SetProperty(ref _beginningEntityList, value); }
        }
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }
        public DelegateCommand AddRowCommand { get; private set; }
        public DelegateCommand RemoveRowCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }

        public ICollectionView LaminatingPriceCollection
        {
            get { return _laminatingPriceCollection; }
			set { SetProperty(ref _laminatingPriceCollection, value); }
		}
        #endregion
        /// <summary>
        /// View filter. Rows marked ListAction.Delete stay in EntityList so that OnSave can send
        /// their deletion, but they are hidden from the grid. Rows with any other action are shown.
        /// </summary>
        private bool LaminatingPriceFilter(object laminatingPrice)
        {
            LaminatingPrice _laminatingPrice = laminatingPrice as LaminatingPrice;
            if (_laminatingPrice.Action == ListAction.Delete)
                return false;

            else
                return true;
        }
        public LaminatingPriceListViewModel(IEventAggregator eventAggregator, ILaminatingPriceService laminatingPriceService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService, Currencies currencies) : base(eventAggregator, laminatingPriceService, regionManager, loginUser)
        {
            _regionManager = regionManager;
            _currencies = currencies;

            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            SaveCommand = new DelegateCommand(OnSave);

            _dialogService = dialogService;
            // Starts on page 1 with two rows per page. GetRecordsBy overwrites both values
            // whenever the pager asks for a page.
            _pageNumber = 1;
            _pageRowCount = 2;

            _title = (string)System.Windows.Application.Current.Resources["Title.LaminatingPrice"];
        }

        #region Event Handler
        protected sealed override void OnLoad()
        {
            // The assignment goes through the setter, so IsRefresh flips even when the date is
            // unchanged.
            ApplyDateFilter = DateTime.Now;
        }
        /// <summary>
        /// ApplyDate resets the date to now instead of clearing it, because ApplyDateFilter is a
        /// non-nullable DateTime. Currency clears to null. Any other parameter changes no filter
        /// but still flips IsRefresh.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ApplyDate":
                    ApplyDateFilter = DateTime.Now;
                    break;
                case "Currency":
                    CurrencyFilter = null;
                    break;
            }

            this.IsRefresh = !this.IsRefresh;
        }
        /// <summary>
        /// Sets the chosen column's flag to true and clears the other three, so only one column
        /// orders the page. Every flag setter except DescOrderCurrency also flips IsRefresh, so a
        /// single command flips it several times before the final flip below. An unknown parameter
        /// only causes that final flip.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ApplyDate":
                    DescOrderApplyDate = true;
                    DescOrderBasePrice = null;
                    DescOrderMaterialPrice = null;
                    DescOrderCurrency = null;
                    break;
                case "BasePrice":
                    DescOrderApplyDate = null;
                    DescOrderBasePrice = true;
                    DescOrderMaterialPrice = null;
                    DescOrderCurrency = null;
                    break;
                case "MaterialPrice":
                    DescOrderApplyDate = null;
                    DescOrderBasePrice = null;
                    DescOrderMaterialPrice = true;
                    DescOrderCurrency = null;
                    break;
                case "Currency":
                    DescOrderApplyDate = null;
                    DescOrderBasePrice = null;
                    DescOrderMaterialPrice = null;
                    DescOrderCurrency = true;
                    break;
            }

            this.IsRefresh = !this.IsRefresh;
        }
        /// <summary>
        /// Mirrors OnSortByDesc, setting false (ascending) on the chosen column and null on the
        /// other three.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ApplyDate":
                    DescOrderApplyDate = false;
                    DescOrderBasePrice = null;
                    DescOrderMaterialPrice = null;
                    DescOrderCurrency = null;
                    break;
                case "BasePrice":
                    DescOrderApplyDate = null;
                    DescOrderBasePrice = false;
                    DescOrderMaterialPrice = null;
                    DescOrderCurrency = null;
                    break;
                case "MaterialPrice":
                    DescOrderApplyDate = null;
                    DescOrderBasePrice = null;
                    DescOrderMaterialPrice = false;
                    DescOrderCurrency = null;
                    break;
                case "Currency":
                    DescOrderApplyDate = null;
                    DescOrderBasePrice = null;
                    DescOrderMaterialPrice = null;
                    DescOrderCurrency = false;
                    break;
            }

            this.IsRefresh = !this.IsRefresh;
        }

        private void OnAddRow()
        {
            this.EntityList.Add(new LaminatingPrice() { ApplyDate = DateTime.Now, Action = ListAction.Insert });
            LaminatingPriceCollection = CollectionViewSource.GetDefaultView(EntityList);
            LaminatingPriceCollection.Filter = LaminatingPriceFilter;
        }

        /// <summary>
        /// Returns true when any row has errors. The loop does not stop at the first failing row,
        /// so ValidateProperties runs on every row, including rows already marked Delete.
        /// </summary>
        private bool ChkValidate()
        {
			bool hasError = false;
            // entityList에 대한 유효성 체크
            foreach (var item in EntityList)
            {
                item.ValidateProperties();

                if (item.HasErrors && !hasError)
                    hasError = true;
            }
            return hasError;
        }
        /// <summary>
        /// Passes three gates before anything is sent. It returns silently when no row is marked
        /// Insert, Update or Delete, returns when ChkValidate finds errors, and otherwise asks for
        /// confirmation.
        /// </summary>
        public void OnSave()
        {
            // 변경 여부 체크
            var isChgRow = false;
            foreach (var item in this.EntityList)
            {
                if ((item.Action == ListAction.Insert || item.Action == ListAction.Update) || item.Action == ListAction.Delete)
                {
                    isChgRow = true;
                    break;
                }
            }
            if (isChgRow == false)
                return;

            // 유효성 체크
            if (ChkValidate())
                return;

            var parameters = new DialogParameters();
            parameters.Add("Message", "저장하시겠습니까?");
            _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
            {
                // Only a No answer cancels; any other dialog result goes on to save.
                if (r.Result == ButtonResult.No)
                    return;

                // Rows marked Delete are still in EntityList at this point, only hidden by the
                // view, so the service receives them together with the as-loaded list.
                _service.SaveLaminatingPrice(this.EntityList, this.BeginningEntityList, _loginUser);

                parameters = new DialogParameters();
                parameters.Add("Message", "저장하였습니다.");
                _dialogService.ShowDialog("InformationDialog", parameters, null);

                // The reload replaces both EntityList and BeginningEntityList with what the
                // service now returns, so the next save starts from the stored state.
                GetEntitiesByFilter();

            });
        }

        /// <summary>
        /// Walks backwards so that RemoveAt cannot shift rows still to be visited. For example,
        /// with selected Insert rows at 1 and 3, removing 3 first leaves row 1 at index 1. A
        /// selected row that was never saved (Insert) is dropped outright. A saved row is only
        /// marked Delete and deselected, so it stays in EntityList for OnSave.
        /// </summary>
        protected sealed override void OnDelete()
        {
            for (int i = this.EntityList.Count - 1; i >= 0; i--)
            {
                if (this.EntityList[i].IsSelected)
                {
                    if (this.EntityList[i].Action == ListAction.Insert)
                    {
                        this.EntityList.RemoveAt(i);
                    }
                    else
                    {
                        this.EntityList[i].Action = ListAction.Delete;
                        this.EntityList[i].IsSelected = false;
                    }
                }
                    
            }

            // The filter is reassigned so that rows just marked Delete drop out of the grid.
            // Changing a row's Action does not re-run a view filter by itself.
            LaminatingPriceCollection = CollectionViewSource.GetDefaultView(EntityList);
            LaminatingPriceCollection.Filter = LaminatingPriceFilter;
        }
        protected sealed override void OnCancel()
        {
            IsEditable = true;
        }
        /// <summary>
        /// The row is added to the collection behind the current view, so the grid picks it up
        /// without a rebuild. ListAction.Insert keeps it visible and makes OnSave see the list as
        /// changed.
        /// </summary>
        protected sealed override void OnNew()
        {
            this.EntityList.Add(new LaminatingPrice() { ApplyDate = DateTime.Now, Action = ListAction.Insert });
        }

        /// <summary>
        /// Resets every filter and sort flag, returns to page 1 and clears IsChanged. It loads
        /// nothing itself; the setters above flip IsRefresh instead.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            ApplyDateFilter = DateTime.Now;
            CurrencyFilter = null;
            DescOrderApplyDate = null;
            DescOrderBasePrice = null;
            DescOrderMaterialPrice = null;
            DescOrderCurrency = null;
            PageNumber = 1;
            IsChanged = false;
        }
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByFilter();
        } 
        #endregion

        /// <summary>
        /// Both lists come from separate service calls with identical arguments. The second call
        /// overwrites the two row counts passed by ref.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            EntityList = new System.Collections.ObjectModel.ObservableCollection<LaminatingPrice>(_service.GetLaminatingPricesByFilter(_pageNumber, _pageRowCount, ApplyDateFilter, CurrencyFilter, VisibilityRecord, DescOrderApplyDate, DescOrderCurrency, DescOrderBasePrice, DescOrderMaterialPrice, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            BeginningEntityList = new System.Collections.ObjectModel.ObservableCollection<LaminatingPrice>(_service.GetLaminatingPricesByFilter(_pageNumber, _pageRowCount, ApplyDateFilter, CurrencyFilter, VisibilityRecord, DescOrderApplyDate, DescOrderCurrency, DescOrderBasePrice, DescOrderMaterialPrice, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            
            // Shows _numberOfTotalRows in parentheses, so 37 becomes "(37)". The pager reads
            // _numberOfFilteredRows through GetTotalCount instead.
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
            // A selection is made only when the page has rows and nothing is selected yet. With no
            // pending _updatedID the first row is picked. Otherwise the row with that ID is
            // picked, which is null if it is not on this page, and _updatedID is cleared so it is
            // used only once.
            if (_entityList.Count >= 1 && _selectedEntity == null)
            {
                if (_updatedID == 0)
                {
                    SelectedEntity = _entityList[0];
                }
                else
                {
                    var laminatingPrice = _entityList.Where(x => x.LaminatingPriceID == _updatedID).FirstOrDefault();
                    SelectedEntity = laminatingPrice;

                    _updatedID = 0;
                }
            }
            
            // EntityList is a new collection, so its default view is a new object and the filter
            // has to be attached again.
            LaminatingPriceCollection = CollectionViewSource.GetDefaultView(EntityList);
            LaminatingPriceCollection.Filter = LaminatingPriceFilter;
            SetInitialization();
        }
        /// <summary>
        /// Sets IsInitialized on every row of EntityList after the lists and view are built.
        /// BeginningEntityList rows are left as they were loaded.
        /// </summary>
        private void SetInitialization()
        {
            foreach (LaminatingPrice entity in EntityList)
            {
                entity.IsInitialized = true;
            }
        }

        /// <summary>
        /// Returns the filtered count from the last GetEntitiesByFilter, so it reflects the filters
        /// in force at that load.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// Pager entry point. It stores the requested page number and page size, reloads through
        /// GetEntitiesByFilter, and returns the loaded rows as objects.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            this._pageNumber = pageNumber;
            this._pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            List<LaminatingPrice> applyDailyRateList = this.EntityList.ToList();

            return applyDailyRateList.ToList<object>();

        }
    }
}
