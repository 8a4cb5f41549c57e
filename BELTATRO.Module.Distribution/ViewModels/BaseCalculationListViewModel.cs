/*
 * Backs a paged, editable grid of BaseCalculation rows, with per-column filters, single-column
 * sorting and batch saving. Every filter and sort change toggles IsRefresh. GetEntitiesByFilter is
 * the only loader: it queries the service with the current page, filters and sort flags, then
 * rebuilds the filtered view. Rows are edited in place and tagged with a ListAction (Insert,
 * Modify or Delete). OnSave validates them and hands EntityList, together with the
 * BeginningEntityList snapshot, to the service in one call. The pager reaches the same loader
 * through GetRecordsBy and GetTotalCount.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels {
    // 원지관리
    public class BaseCalculationListViewModel : ListViewModelBase<BaseCalculation, IBaseCalculationService>, IPageControlContract {

        #region fields
        /// <summary>
        /// Shows the save confirmation and result dialogs in OnSave.
        /// </summary>
        private IDialogService _dialogService;
        // ComboBox
        private MaterialKindCodes _materialKindCodes;
        /// <summary>
        /// Code lists injected through the constructor and exposed as ComboBox sources; the
        /// selected items come back through the matching *Filter properties.
        /// </summary>
        private BackSheetTypeCodes _backSheetTypeCodes;
        private AdhesiveTypeCodes _adhesiveTypeCodes;
        private CMYKCodes _cmykCodes;
        private Currencies _currencies;
        // Entity
        private BaseCalculation _selectedEntity;
        // Filter
        private Code _materialKindFilter;
        /// <summary>
        /// Current filter selections; each is passed unchanged to GetBaseCalculationsByFilter, and
        /// a null one is what OnClearFilter and OnRefresh set to clear it.
        /// </summary>
        private Code _backSheetTypeFilter;
        private Code _adhesiveTypeFilter;
        private Code _cmykFilter;
        private Currency _currencyFilter;
        // A valid date from the start: the pager may ask for a page before OnLoad runs.
        private DateTime _applyDateFilter = DateTime.Now;
        // Desc Order
        private bool? _descOrderMaterialKind;
        /// <summary>
        /// Sort flags per column: true is descending, false is ascending, null means not sorted by
        /// that column. The sort commands leave at most one of them non-null.
        /// </summary>
        private bool? _descOrderBackSheetType;
        private bool? _descOrderAdhesiveType;
        private bool? _descOrderCMYK;
        private bool? _descOrderCurrency;
        private bool? _descOrderApplyDate;
        private bool? _descOrderPriceByArea1;
        private bool? _descOrderPriceByArea2;
        private bool? _descOrderPriceByArea3;
        // 레코드 유무
        private bool _visibilityRecord;
        /// <summary>
        /// Second result of the same query made for EntityList. SaveBaseCalculation receives it
        /// alongside the edited EntityList.
        /// </summary>
        private ObservableCollection<BaseCalculation> _beginningEntityList;

        /// <summary>
        /// Default view over EntityList with BaseCalculationFilter attached. It is rebuilt whenever
        /// EntityList is replaced or rows are removed.
        /// </summary>
        private ICollectionView _baseCalculationCollection;
        #endregion

        #region Properties
        public MaterialKindCodes MaterialKindCodes {
            get { return _materialKindCodes; }
            set { SetProperty(ref _materialKindCodes, value); }
        }
        public BackSheetTypeCodes BackSheetTypeCodes {
            get { return _backSheetTypeCodes; }
            set { SetProperty(ref _backSheetTypeCodes, value); }
        }
        public AdhesiveTypeCodes AdhesiveTypeCodes {
            get { return _adhesiveTypeCodes; }
            set { SetProperty(ref _adhesiveTypeCodes, value); }
        }
        public CMYKCodes CMYKCodes {
            get { return _cmykCodes; }
            set { SetProperty(ref _cmykCodes, value); }
        }
        public Currencies Currencies {
            get { return _currencies; }
            set { SetProperty(ref _currencies, value); }
        }
        public BaseCalculation SelectedEntity {
            get { return _selectedEntity; }
            set { SetProperty(ref _selectedEntity, value); }
        }
        public ObservableCollection<BaseCalculation> BeginningEntityList {
            get { return _beginningEntityList; }
            set { SetProperty(ref _beginningEntityList, value); }
        }        
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }
        public DelegateCommand AddRowCommand { get; private set; }
        public DelegateCommand RemoveRowCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }

        public bool VisibilityRecord {
            get { return _visibilityRecord; }
            set { SetProperty(ref _visibilityRecord, value); }
        }
        public Code MaterialKindFilter {
            get {
                return _materialKindFilter;
            }
            set {
                SetProperty(ref _materialKindFilter, value);
                // The flag is flipped rather than set to true, so every filter change alters its
                // value and raises a change for whatever watches IsRefresh; the same pattern
                // repeats in the other filter setters.
                IsRefresh = !IsRefresh;
            }
        }
        public Code BackSheetTypeFilter {
            get {
                return _backSheetTypeFilter;
            }
            set {
                SetProperty(ref _backSheetTypeFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public Code AdhesiveTypeFilter {
            get {
                return _adhesiveTypeFilter;
            }
            set {
                SetProperty(ref _adhesiveTypeFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public Code CMYKFilter {
            get {
                return _cmykFilter;
            }
            set {
                SetProperty(ref _cmykFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public Currency CurrencyFilter {
            get {
                return _currencyFilter;
            }
            set {
                SetProperty(ref _currencyFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        /// <summary>
        /// Unlike the Code filters, the date filter is never set to null. Clearing or resetting it
        /// puts it back to the current time.
        /// </summary>
        public DateTime ApplyDateFilter {
            get {
                return _applyDateFilter;
            }
            set {
                SetProperty(ref _applyDateFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public bool? DescOrderMaterialKind {
            get { return _descOrderMaterialKind; }
            set { SetProperty(ref _descOrderMaterialKind, value); }
        }
        public bool? DescOrderBackSheetType {
            get { return _descOrderBackSheetType; }
            set { SetProperty(ref _descOrderBackSheetType, value); }
        }
        public bool? DescOrderAdhesiveType {
            get { return _descOrderAdhesiveType; }
            set { SetProperty(ref _descOrderAdhesiveType, value); }
        }
        public bool? DescOrderCMYK {
            get { return _descOrderCMYK; }
            set { SetProperty(ref _descOrderCMYK, value); }
        }
        public bool? DescOrderCurrency {
            get { return _descOrderCurrency; }
            set { SetProperty(ref _descOrderCurrency, value); }
        }
        public bool? DescOrderApplyDate {
            get { return _descOrderApplyDate; }
            set { SetProperty(ref _descOrderApplyDate, value); }
        }
        public bool? DescOrderPriceByArea1 {
            get { return _descOrderPriceByArea1; }
            set { SetProperty(ref _descOrderPriceByArea1, value); }
        }
        public bool? DescOrderPriceByArea2 {
            get { return _descOrderPriceByArea2; }
            set { SetProperty(ref _descOrderPriceByArea2, value); }
        }
        public bool? DescOrderPriceByArea3 {
            get { return _descOrderPriceByArea3; }
            set { SetProperty(ref _descOrderPriceByArea3, value); }
        }

        public ICollectionView BaseCalculationCollection {
            get { return _baseCalculationCollection; }
            set { SetProperty(ref _baseCalculationCollection, value); }
        }

        /// <summary>
        /// View predicate that hides rows marked ListAction.Delete while keeping them in
        /// EntityList. OnSave can then still send them to the service; every other action stays
        /// visible.
        /// </summary>
        private bool BaseCalculationFilter(object baseCalculation) {
            BaseCalculation baseCalculationEntity = baseCalculation as BaseCalculation;

            if (baseCalculationEntity.Action == ListAction.Delete) {
                return false;
            }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only ClearFilter, SortByDesc, SortByAsc and Save are bound to handlers here. Paging
        /// starts at page 1 with two rows per page, and the title comes from the application
        /// resource "Title.BaseCalculation".
        /// </summary>
        public BaseCalculationListViewModel(IEventAggregator eventAggregator, IBaseCalculationService baseCalculationService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService
            , MaterialKindCodes materialKindCodes, BackSheetTypeCodes backSheetTypeCodes, AdhesiveTypeCodes adhesiveTypeCodes, CMYKCodes cmykCodes, Currencies currencies)
            : base(eventAggregator, baseCalculationService, regionManager, loginUser) {
            _regionManager = regionManager;
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            SaveCommand = new DelegateCommand(OnSave);
            // ComboBox
            _materialKindCodes = materialKindCodes;
            _backSheetTypeCodes = backSheetTypeCodes;
            _adhesiveTypeCodes = adhesiveTypeCodes;
            _cmykCodes = cmykCodes;
            _currencies = currencies;

            // Page Control
            _dialogService = dialogService;
            _pageNumber = 1;
            _pageRowCount = 2;

            // Title
            _title = (string)Application.Current.Resources["Title.BaseCalculation"];
        }
        #endregion

        #region IPageControlContract
        /// <summary>
        /// Resets the apply-date filter to now each time the page loads, which also flips IsRefresh
        /// through the setter.
        /// </summary>
        protected sealed override void OnLoad() {
            ApplyDateFilter = DateTime.Now;
        }
        #endregion

        #region ClearFilter
        /// <summary>
        /// The parameter names the column whose filter is cleared; Code filters become null and
        /// ApplyDate returns to the current time.
        /// </summary>
        private void OnClearFilter(string commandParameter) {
            switch (commandParameter) {
                case "MaterialKind":
                    MaterialKindFilter = null;
                    break;
                case "BackSheetType":
                    BackSheetTypeFilter = null;
                    break;
                case "AdhesiveType":
                    AdhesiveTypeFilter = null;
                    break;
                case "CMYK":
                    CMYKFilter = null;
                    break;
                case "Currency":
                    CurrencyFilter = null;
                    break;
                case "ApplyDate":
                    ApplyDateFilter = DateTime.Now;
                    break;
                // An unrecognized parameter changes no filter but still reaches the IsRefresh
                // toggle below.
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        #endregion

        #region SortByDesc & SortByAsc
        // 내림차순
        private void OnSortByDesc(string commandParameter) {
            // Each case sets its own column's flag to true and every other flag to null, so only
            // one sort column is active at a time. For example, "CMYK" yields DescOrderCMYK = true
            // and the other eight flags null.
            switch (commandParameter) {
                case "MaterialKind":
                    DescOrderMaterialKind = true;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "CMYK":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = true;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "Currency":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = true;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "ApplyDate":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = true;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "PriceByArea1":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = true;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "PriceByArea2":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = true;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "PriceByArea3":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = true;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "BackSheetType":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = true;
                    DescOrderAdhesiveType = null;
                    break;
                case "AdhesiveType":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = true;
                    break;
                default:
                    break;
            }
            // Signals a reload after the sort flags change, including for an unknown parameter
            // that left them as they were.
            IsRefresh = !IsRefresh;
        }

        // 오름차순
        private void OnSortByAsc(string commandParameter) {
            // Mirror of OnSortByDesc with false for the chosen column. For example, "PriceByArea2"
            // leaves only DescOrderPriceByArea2 = false and all others null.
            switch (commandParameter) {
                case "MaterialKind":
                    DescOrderMaterialKind = false;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "CMYK":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = false;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "Currency":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = false;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "ApplyDate":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = false;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "PriceByArea1":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = false;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "PriceByArea2":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = false;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "PriceByArea3":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = false;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = null;
                    break;
                case "BackSheetType":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = false;
                    DescOrderAdhesiveType = null;
                    break;
                case "AdhesiveType":
                    DescOrderMaterialKind = null;
                    DescOrderCMYK = null;
                    DescOrderCurrency = null;
                    DescOrderApplyDate = null;
                    DescOrderPriceByArea1 = null;
                    DescOrderPriceByArea2 = null;
                    DescOrderPriceByArea3 = null;
                    DescOrderBackSheetType = null;
                    DescOrderAdhesiveType = false;
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        #endregion

        #region Add/Remove
        // 추가
        private void OnAddRow() {
            // New rows start dated now and marked Insert, so OnSave treats them as pending and
            // OnDelete can drop them without a server round trip.
            EntityList.Add(new BaseCalculation {
                        ApplyDate = DateTime.Now,
                Action = ListAction.Insert
            });
            // The view is fetched again and the filter reattached so the grid keeps hiding deleted
            // rows after the add.
            BaseCalculationCollection = CollectionViewSource.GetDefaultView(EntityList);
            BaseCalculationCollection.Filter = BaseCalculationFilter;
        }
        // Validation Check
        private bool ChkValidate() {
            // Returns true when any row has errors. The loop keeps going after the first failure
            // so ValidateProperties runs on every row and each one can show its own errors.
            bool _flag = false;
            foreach (var item in EntityList) {
                item.ValidateProperties();
                if (item.HasErrors && !_flag) {
                    _flag = true;
                }
            }
            return _flag;
        }
        // 저장
        public void OnSave() {
            // p is reassigned inside the dialog callback, so it is declared once here for both
            // dialogs.
            DialogParameters p;
            var _check = false;
            // Save proceeds only if at least one row is marked Insert, Modify or Delete. With
            // nothing pending it returns before validation or any dialog.
            foreach (var item in EntityList) {
                if ((item.Action == ListAction.Insert || item.Action == ListAction.Delete) || item.Action == ListAction.Modify) {
                    _check = true;
                    break;
                }
            }
            if(!_check) {
                return;
            }

            // Any row with validation errors stops the save before the confirmation dialog
            // appears.
            if(ChkValidate() == true) {
                return;
            }

            p = new DialogParameters();
            p.Add("Message", "저장하시겠습니까?");
            // Only a No result stops the save. Otherwise the service saves the edited list against
            // the snapshot, an information dialog is shown, and the page is reloaded, which
            // replaces both lists and clears all Insert/Modify/Delete tags.
            _dialogService.ShowDialog("ConfirmationDialog", p, r => {
                if (r.Result == ButtonResult.No) {
                    return;
                }

                _service.SaveBaseCalculation(EntityList, BeginningEntityList, _loginUser);

                p = new DialogParameters {
                    { "Message", "저장하였습니다." }
                };
                _dialogService.ShowDialog("InformationDialog", p, null);

                GetEntitiesByFilter();
            });
        }
        // 삭제
        protected sealed override void OnDelete() {
            // Walks backwards so RemoveAt does not shift indexes not yet visited. With rows 0–3
            // and rows 1 and 3 selected, removing 3 first leaves index 1 still pointing at the
            // right row.
            for (int i = EntityList.Count - 1; i >= 0; i--) {
                if (EntityList[i].IsSelected == true) {
                    // A row marked Insert has never been stored, so it is removed outright. Any
                    // other selected row is tagged Delete and unselected, so the view hides it and
                    // the next save sends the delete.
                    if (EntityList[i].Action == ListAction.Insert) {
                        EntityList.RemoveAt(i);
                    }
                    else {
                        EntityList[i].Action = ListAction.Delete;
                        EntityList[i].IsSelected = false;
                    }
                }
            }

            // Rebuilds the view so the rows newly tagged Delete drop out of the grid.
            BaseCalculationCollection = CollectionViewSource.GetDefaultView(EntityList);
            BaseCalculationCollection.Filter = BaseCalculationFilter;
        }
        #endregion

        #region Cancel/New/Refresh
        // 취소
        protected sealed override void OnCancel() {
            // Cancel only makes the grid editable again; it does not undo pending row changes.
            IsEditable = true;
        }
        // 신규
        protected sealed override void OnNew() {
            // Adds an Insert row dated now, like OnAddRow, but does not rebuild the view or
            // reattach its filter.
            EntityList.Add(new BaseCalculation {
                ApplyDate = DateTime.Now,
                Action = ListAction.Insert
            });
        }
        // 초기화
        protected sealed override void OnRefresh() {
            // Filters
            MaterialKindFilter = null;
            // Each filter setter toggles IsRefresh on its own, so a reset fires several toggles in
            // a row.
            BackSheetTypeFilter = null;
            AdhesiveTypeFilter = null;
            CMYKFilter = null;
            ApplyDateFilter = DateTime.Now;
            CurrencyFilter = null;
            // Desc Order
            DescOrderMaterialKind = null;
            DescOrderBackSheetType = null;
            DescOrderAdhesiveType = null;
            DescOrderCMYK = null;
            DescOrderApplyDate = null;
            DescOrderPriceByArea1 = null;
            DescOrderPriceByArea2 = null;
            DescOrderPriceByArea3 = null;
            DescOrderCurrency = null;

            // Page Control
            PageNumber = 1;

            // Page number 1 and the cleared change flag complete the reset to the initial state,
            // after the filters and sort flags above.
            IsChanged = false;
        }
        #endregion

        #region Methods
        #region Set Initialize
        /// <summary>
        /// Flags every loaded row as initialized. GetEntitiesByFilter calls this last, after the
        /// view is built.
        /// </summary>
        private void SetInitialization() {
            foreach (var item in EntityList) {
                item.IsInitialized = true;
            }
        }
        #endregion
        #region OnChecked
        // 표시
        public void OnChecked(object sender, RoutedEventArgs e) {
            // Handler for the record-visibility checkbox. It reloads with the current
            // VisibilityRecord value, which is passed to the service as a query argument.
            GetEntitiesByFilter();
        }
        #endregion
        protected sealed override void GetEntitiesByFilter() {
            // The service fills _numberOfTotalRows and _numberOfFilteredRows through ref
            // parameters. Running the same query a second time fills BeginningEntityList, and both
            // calls use identical arguments so the two lists describe the same page.
            EntityList = new ObservableCollection<BaseCalculation>(_service.GetBaseCalculationsByFilter(_pageNumber, _pageRowCount, MaterialKindFilter, BackSheetTypeFilter, AdhesiveTypeFilter, CurrencyFilter, CMYKFilter, ApplyDateFilter, VisibilityRecord, DescOrderMaterialKind, DescOrderBackSheetType, DescOrderAdhesiveType, DescOrderCMYK, DescOrderCurrency, DescOrderPriceByArea1, DescOrderPriceByArea2, DescOrderPriceByArea3, DescOrderApplyDate, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            BeginningEntityList = new ObservableCollection<BaseCalculation>(_service.GetBaseCalculationsByFilter(_pageNumber, _pageRowCount, MaterialKindFilter, BackSheetTypeFilter, AdhesiveTypeFilter, CurrencyFilter, CMYKFilter, ApplyDateFilter, VisibilityRecord, DescOrderMaterialKind, DescOrderBackSheetType, DescOrderAdhesiveType, DescOrderCMYK, DescOrderCurrency, DescOrderPriceByArea1, DescOrderPriceByArea2, DescOrderPriceByArea3, DescOrderApplyDate, ref _numberOfTotalRows, ref _numberOfFilteredRows));

            // Shows the total row count in parentheses, for example 57 rows gives "(57)".
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
          // Selection is set only when rows exist and nothing is selected. If _updatedID is 0 the
          // first row is chosen. Otherwise the row with that ID is chosen, or null if it is not on
          // this page, and _updatedID is reset so later loads fall back to the first row.
          if (_entityList.Count >= 1 && _selectedEntity == null) {
                if (_updatedID == 0) {
                    SelectedEntity = _entityList[0];
                }
                else {
                    var updatedEntity = _entityList.Where(x => x.BaseCalculationID == _updatedID).FirstOrDefault();
                    SelectedEntity = updatedEntity;
                    _updatedID = 0;
                }
            }
            // A new EntityList needs a new default view, and the Delete-hiding filter has to be
            // attached to it again.
            BaseCalculationCollection = CollectionViewSource.GetDefaultView(EntityList); 
            BaseCalculationCollection.Filter = BaseCalculationFilter;

            SetInitialization();
        }
        #endregion

        /// <summary>
        /// Pager callback returning the filtered row count from the most recent GetEntitiesByFilter
        /// call, not the total.
        /// </summary>
        public uint GetTotalCount() {
            return _numberOfFilteredRows;
        }
        /// <summary>
        /// Pager callback that stores the requested page number and page size, reloads through
        /// GetEntitiesByFilter, and returns a copy of the loaded rows as dynamic. Later saves and
        /// reloads keep using that page.
        /// </summary>
        public ICollection<dynamic> GetRecordsBy(uint pageNumber, uint numberOfRecords, dynamic filterTag) {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();

            List<BaseCalculation> res = new List<BaseCalculation>(EntityList);
            return res.ToList<dynamic>();
        }

    }
}
