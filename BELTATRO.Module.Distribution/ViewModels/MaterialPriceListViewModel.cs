/*
 * Shows one page of material prices at a time, filtered by material, back-sheet and adhesive type,
 * currency and apply date, and sorted by at most one column. Filter and sort changes toggle
 * IsRefresh; the pager then calls GetRecordsBy, which stores the page position and reloads through
 * GetEntitiesByFilter. That load reads the page twice: EntityList is edited and
 * BeginningEntityList keeps the stored values. New, deleted and edited rows carry their ListAction
 * until OnSave, after a confirmation, hands both lists to the service and reloads the page.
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
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// View model for the material price grid, in the form of LaminatingPriceListViewModel: rows are
    /// edited locally and marked with ListAction, then the whole page is sent to the service on save
    /// together with the page as first loaded, whose apply dates decide between update and insert.
    /// </summary>
    public class MaterialPriceListViewModel : ListViewModelBase<MaterialPrice, IMaterialPriceService>, IPageControlContract
    {
        #region Fields
        private IDialogService _dialogService;
        /// <summary>
        /// Null means no filter on that column; OnClearFilter and OnRefresh set these back to null.
        /// </summary>
        private Code _materialTypeFilter;
        private Code _backSheetTypeFilter;
        private Code _adhesiveTypeFilter;
        private Currency _currencyFilter;
        // A valid date from the start: the pager may ask for a page before OnLoad runs.
        private DateTime _applyDateFilter = DateTime.Now;
        private bool _visibleHistory;
        /// <summary>
        /// Sort direction per column: true is descending, false ascending and null unsorted.
        /// OnSortBy leaves at most one of them non-null.
        /// </summary>
        private bool? _descOrderMaterialType;
        private bool? _descOrderBackSheetType;
        private bool? _descOrderAdhesiveType;
        private bool? _descOrderCurrency;
        private bool? _descOrderPrice;
        private bool? _descOrderDefaultPrice;
        /// <summary>
        /// The second read of the page. It is filled in GetEntitiesByFilter and passed beside
        /// EntityList to SaveMaterialPrice.
        /// </summary>
        private ObservableCollection<MaterialPrice> _beginningEntityList;
        private ICollectionView _materialPriceCollection;
        #endregion

        #region Properties
        /// <summary>
        /// Injected code lists, exposed for binding the filter and edit choices.
        /// </summary>
        public MaterialTypeCodes MaterialTypeCodes { get; }
        public BackSheetTypeCodes BackSheetTypeCodes { get; }
        public AdhesiveTypeCodes AdhesiveTypeCodes { get; }
        public Currencies Currencies { get; }

        /// <summary>
        /// Each command takes a column name. OnClearFilter and OnSortBy match it against fixed
        /// strings, so an unknown name clears nothing and, for sorting, leaves every column null.
        /// </summary>
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }

        /// <summary>
        /// Setting any filter goes through SetFilter, so even setting the same value toggles
        /// IsRefresh.
        /// </summary>
        public Code MaterialTypeFilter { get => _materialTypeFilter; set => SetFilter(ref _materialTypeFilter, value); }
        public Code BackSheetTypeFilter { get => _backSheetTypeFilter; set => SetFilter(ref _backSheetTypeFilter, value); }
        public Code AdhesiveTypeFilter { get => _adhesiveTypeFilter; set => SetFilter(ref _adhesiveTypeFilter, value); }
        public Currency CurrencyFilter { get => _currencyFilter; set => SetFilter(ref _currencyFilter, value); }
        public DateTime ApplyDateFilter { get => _applyDateFilter; set => SetFilter(ref _applyDateFilter, value); }
        /// <summary>
        /// Also shows the prices that an apply date later than theirs has replaced.
        /// </summary>
        public bool VisibleHistory { get => _visibleHistory; set => SetFilter(ref _visibleHistory, value); }

        /// <summary>
        /// These use plain SetProperty because OnSortBy sets all six together and then toggles
        /// IsRefresh only once.
        /// </summary>
        public bool? DescOrderMaterialType { get => _descOrderMaterialType; set => SetProperty(ref _descOrderMaterialType, value); }
        public bool? DescOrderBackSheetType { get => _descOrderBackSheetType; set => SetProperty(ref _descOrderBackSheetType, value); }
        public bool? DescOrderAdhesiveType { get => _descOrderAdhesiveType; set => SetProperty(ref _descOrderAdhesiveType, value); }
        public bool? DescOrderCurrency { get => _descOrderCurrency; set => SetProperty(ref _descOrderCurrency, value); }
        public bool? DescOrderPrice { get => _descOrderPrice; set => SetProperty(ref _descOrderPrice, value); }
        public bool? DescOrderDefaultPrice { get => _descOrderDefaultPrice; set => SetProperty(ref _descOrderDefaultPrice, value); }

        public ObservableCollection<MaterialPrice> BeginningEntityList { get => _beginningEntityList; set => SetProperty(ref _beginningEntityList, value); }

        /// <summary>
        /// The grid's view of EntityList; rows marked Delete stay in the list for the save but are hidden.
        /// </summary>
        public ICollectionView MaterialPriceCollection { get => _materialPriceCollection; set => SetProperty(ref _materialPriceCollection, value); }
        #endregion

        /// <summary>
        /// The page starts as page 1 with 2 rows; the pager replaces both values through
        /// GetRecordsBy.
        /// </summary>
        public MaterialPriceListViewModel(IEventAggregator eventAggregator, IMaterialPriceService materialPriceService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService,
            MaterialTypeCodes materialTypeCodes, BackSheetTypeCodes backSheetTypeCodes, AdhesiveTypeCodes adhesiveTypeCodes, Currencies currencies)
            : base(eventAggregator, materialPriceService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            MaterialTypeCodes = materialTypeCodes;
            BackSheetTypeCodes = backSheetTypeCodes;
            AdhesiveTypeCodes = adhesiveTypeCodes;
            Currencies = currencies;

            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(c => OnSortBy(c, true));
            SortByAscCommand = new DelegateCommand<string>(c => OnSortBy(c, false));

            _pageNumber = 1;
            _pageRowCount = 2;
            _title = (string)Application.Current.Resources["Title.MaterialPrice"];
        }

        /// <summary>
        /// Every filter change toggles IsRefresh, the view's signal to ask the pager for page 1 again.
        /// </summary>
        private void SetFilter<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // SetProperty raises no change for an equal value, but the toggle below runs anyway,
            // so picking the same filter again still restarts paging.
            SetProperty(ref field, value, propertyName);
            IsRefresh = !IsRefresh;
        }

        private bool MaterialPriceFilter(object materialPrice)
        {
            // Predicate for the collection view: only rows marked Delete are hidden, so Insert,
            // Update and unmarked rows stay visible.
            return ((MaterialPrice)materialPrice).Action != ListAction.Delete;
        }

        #region Event Handler
        protected sealed override void OnLoad()
        {
            // Each load resets the apply date to now, which through SetFilter also triggers a
            // refresh.
            ApplyDateFilter = DateTime.Now;
        }

        private void OnClearFilter(string commandParameter)
        {
            // ApplyDate is a non-nullable DateTime, so clearing it means going back to the current
            // time. An unknown parameter does nothing.
            switch (commandParameter)
            {
                case "MaterialType": MaterialTypeFilter = null; break;
                case "BackSheetType": BackSheetTypeFilter = null; break;
                case "AdhesiveType": AdhesiveTypeFilter = null; break;
                case "Currency": CurrencyFilter = null; break;
                case "ApplyDate": ApplyDateFilter = DateTime.Now; break;
            }
        }

        /// <summary>
        /// One column sorts at a time: it gets true (descending) or false (ascending), the others null.
        /// </summary>
        private void OnSortBy(string column, bool descending)
        {
            // When column is null or unknown, every direction becomes null; OnRefresh clears
            // sorting this way.
            DescOrderMaterialType = column == "MaterialType" ? descending : (bool?)null;
            DescOrderBackSheetType = column == "BackSheetType" ? descending : (bool?)null;
            DescOrderAdhesiveType = column == "AdhesiveType" ? descending : (bool?)null;
            DescOrderCurrency = column == "Currency" ? descending : (bool?)null;
            DescOrderPrice = column == "Price" ? descending : (bool?)null;
            DescOrderDefaultPrice = column == "DefaultPrice" ? descending : (bool?)null;
            IsRefresh = !IsRefresh;
        }

        protected sealed override void OnNew()
        {
            // The new row is marked Insert, so OnDelete drops it outright and OnSave counts it as
            // a change. Its apply date defaults to now.
            EntityList.Add(new MaterialPrice() { ApplyDate = DateTime.Now, Action = ListAction.Insert });
        }

        /// <summary>
        /// A selected row added on this screen is dropped; a stored one is marked Delete for the save.
        /// </summary>
        protected sealed override void OnDelete()
        {
            // The loop walks backwards so that RemoveAt does not shift rows still to be visited.
            // With new rows at 1 and 2 both selected, 2 is removed first and index 1 still points
            // at the right row.
            for (int i = EntityList.Count - 1; i >= 0; i--)
            {
                if (!EntityList[i].IsSelected) continue;
                if (EntityList[i].Action == ListAction.Insert)
                {
                    EntityList.RemoveAt(i);
                }
                else
                {
                    EntityList[i].Action = ListAction.Delete;
                    // Deselecting the row keeps it from staying selected while the view filter
                    // hides it after the refresh below.
                    EntityList[i].IsSelected = false;
                }
            }
            // The call is null-conditional because no page may have been loaded yet. Refresh runs
            // MaterialPriceFilter again so the rows marked Delete disappear.
            MaterialPriceCollection?.Refresh();
        }

        /// <summary>
        /// Saves only when a row is marked Insert, Update or Delete, after the user confirms.
        /// </summary>
        protected sealed override void OnSave()
        {
            // If no row is marked, there is nothing to save and no dialog is shown.
            if (!EntityList.Any(c => c.Action == ListAction.Insert || c.Action == ListAction.Update || c.Action == ListAction.Delete))
                return;

            var parameters = new DialogParameters { { "Message", (string)Application.Current.Resources["Question.SaveConfirmation"] } };
            // Only an explicit No cancels; any other result of the confirmation goes on to save.
            _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.No)
                    return;

                // EntityList still holds the hidden Delete rows, because the view filter only
                // hides them and does not remove them from the collection.
                _service.SaveMaterialPrice(EntityList, BeginningEntityList, _loginUser);

                _dialogService.ShowDialog("InformationDialog", new DialogParameters { { "Message", (string)Application.Current.Resources["Information.Saved"] } }, null);
                // Reading again replaces both lists, so the values just saved become the new
                // beginning list.
                GetEntitiesByFilter();
            });
        }

        protected sealed override void OnCancel()
        {
            // Only turns editing back on; unsaved marks and edits stay in EntityList.
            IsEditable = true;
        }

        protected sealed override void OnRefresh()
        {
            // Each of these filter setters toggles IsRefresh, and OnSortBy toggles it once more.
            MaterialTypeFilter = null;
            BackSheetTypeFilter = null;
            AdhesiveTypeFilter = null;
            CurrencyFilter = null;
            ApplyDateFilter = DateTime.Now;
            OnSortBy(null, false);
            PageNumber = 1;
            IsChanged = false;
        }
        #endregion

        /// <summary>
        /// The page is read twice, so BeginningEntityList holds separate objects that keep the
        /// stored values while the rows of EntityList are edited.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            // Both reads pass the counters by ref, so the counts from the second call are the ones
            // kept.
            EntityList = new ObservableCollection<MaterialPrice>(_service.GetMaterialPricesByFilter(_pageNumber, _pageRowCount, MaterialTypeFilter, BackSheetTypeFilter, AdhesiveTypeFilter, CurrencyFilter, ApplyDateFilter, VisibleHistory,
                DescOrderMaterialType, DescOrderBackSheetType, DescOrderAdhesiveType, DescOrderCurrency, DescOrderPrice, DescOrderDefaultPrice, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            BeginningEntityList = new ObservableCollection<MaterialPrice>(_service.GetMaterialPricesByFilter(_pageNumber, _pageRowCount, MaterialTypeFilter, BackSheetTypeFilter, AdhesiveTypeFilter, CurrencyFilter, ApplyDateFilter, VisibleHistory,
                DescOrderMaterialType, DescOrderBackSheetType, DescOrderAdhesiveType, DescOrderCurrency, DescOrderPrice, DescOrderDefaultPrice, ref _numberOfTotalRows, ref _numberOfFilteredRows));

            // The label shows the total count, while the pager gets _numberOfFilteredRows through
            // GetTotalCount.
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";

            // The default view belongs to the new collection created on each load, so the filter
            // has to be attached again every time.
            MaterialPriceCollection = CollectionViewSource.GetDefaultView(EntityList);
            MaterialPriceCollection.Filter = MaterialPriceFilter;

            // From here on, an edit of a loaded row marks it Update.
            foreach (MaterialPrice entity in EntityList)
                entity.IsInitialized = true;
        }

        #region IPageControlContract
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // The pager's position and size are stored first, because GetEntitiesByFilter reads
            // them from these fields.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            return EntityList.ToList<object>();
        }
        #endregion
    }
}
