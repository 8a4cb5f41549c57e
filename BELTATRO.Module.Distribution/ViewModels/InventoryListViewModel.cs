/*
 * Lists inventory rows page by page for a pager through IPageControlContract. The pager calls
 * GetRecordsBy with a page number and size; these are stored and GetEntitiesByFilter runs with the
 * six filter values and seven sort flags, writing back the row counts that GetTotalCount and
 * NumberOfRows use. Filter setters and OnSort flip IsRefresh as the signal for a new query. After
 * each query the first row is selected, and OnSelectionChanged shows its product in the
 * InventoryDetails region; an empty first load sends EntityCount 0 instead. OnRefresh clears every
 * filter and sort and returns to page 1.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// 재고 목록: on-hand quantities per product, lot and location, one page at a time, filtered and
    /// sorted by one column like InventTransListViewModel. The selected row's product is shown in
    /// the InventoryDetails region (Command, EntityCount, ProductID, HashCode).
    /// </summary>
    public class InventoryListViewModel : ListViewModelBase<Inventory, IInventoryService>, IPageControlContract
    {
        #region Fields
        /// <summary>
        /// Filter values passed to GetInventoriesByFilter; OnClearFilter and OnRefresh set them
        /// back to null.
        /// </summary>
        private string _productName;
        private string _productNumber;
        private Code _productType2;
        private string _locationName;
        private string _lotNumber;
        private string _standard;
        /// <summary>
        /// One sort flag per column; OnSort leaves at most one of them non-null.
        /// </summary>
        private bool? _sortByDescProductName;
        private bool? _sortByDescProductNumber;
        private bool? _sortByDescProductType2;
        private bool? _sortByDescLocationName;
        private bool? _sortByDescLotNumber;
        private bool? _sortByDescQty;
        private bool? _sortByDescStandard;
        #endregion

        #region Constructor
        /// <summary>
        /// _pageNumber starts at 1 so OnLoad's first query asks for the first page before the pager
        /// has called GetRecordsBy.
        /// </summary>
        public InventoryListViewModel(IEventAggregator eventAggregator, IInventoryService inventoryService, IRegionManager regionManager,
            ILoginUser loginUser, ProductType2Codes productType2Codes)
            : base(eventAggregator, inventoryService, regionManager, loginUser)
        {
            ProductType2Codes = productType2Codes;
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            // Both sort commands share OnSort; the command parameter is the column name and the
            // bool gives the direction.
            SortByDescCommand = new DelegateCommand<string>(c => OnSort(c, true));
            SortByAscCommand = new DelegateCommand<string>(c => OnSort(c, false));
            _pageNumber = 1;
            _title = (string)Application.Current.Resources["Title.Inventory"];
        }
        #endregion

        #region Commands
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }
        #endregion

        #region Properties
        public ProductType2Codes ProductType2Codes { get; private set; }

        // Each filter change flips IsRefresh, so the view makes the pager query page 1 again.
        public string ProductName { get => _productName; set { SetProperty(ref _productName, value); IsRefresh = !IsRefresh; } }
        /// <summary>
        /// The flip runs even when the value does not change, because it does not depend on
        /// SetProperty's result.
        /// </summary>
        public string ProductNumber { get => _productNumber; set { SetProperty(ref _productNumber, value); IsRefresh = !IsRefresh; } }
        public Code ProductType2 { get => _productType2; set { SetProperty(ref _productType2, value); IsRefresh = !IsRefresh; } }
        public string LocationName { get => _locationName; set { SetProperty(ref _locationName, value); IsRefresh = !IsRefresh; } }
        public string LotNumber { get => _lotNumber; set { SetProperty(ref _lotNumber, value); IsRefresh = !IsRefresh; } }
        public string Standard { get => _standard; set { SetProperty(ref _standard, value); IsRefresh = !IsRefresh; } }

        // true sorts the column descending, false ascending, null leaves it unsorted.
        public bool? SortByDescProductName { get => _sortByDescProductName; set => SetProperty(ref _sortByDescProductName, value); }
        /// <summary>
        /// These setters only raise change notifications; the new query is requested by the single
        /// flip in OnSort.
        /// </summary>
        public bool? SortByDescProductNumber { get => _sortByDescProductNumber; set => SetProperty(ref _sortByDescProductNumber, value); }
        public bool? SortByDescProductType2 { get => _sortByDescProductType2; set => SetProperty(ref _sortByDescProductType2, value); }
        public bool? SortByDescLocationName { get => _sortByDescLocationName; set => SetProperty(ref _sortByDescLocationName, value); }
        public bool? SortByDescLotNumber { get => _sortByDescLotNumber; set => SetProperty(ref _sortByDescLotNumber, value); }
        public bool? SortByDescQty { get => _sortByDescQty; set => SetProperty(ref _sortByDescQty, value); }
        public bool? SortByDescStandard { get => _sortByDescStandard; set => SetProperty(ref _sortByDescStandard, value); }
        #endregion

        #region Methods
        /// <summary>
        /// The query runs only while the list is empty, so returning to a loaded list keeps its
        /// page, filters and selection.
        /// </summary>
        protected sealed override void OnLoad()
        {
            // The first load fills the list; with no rows the details region is told there is
            // nothing to show (a first row is shown through OnSelectionChanged).
            if (_entityList.Count == 0)
            {
                GetEntitiesByFilter();
                if (_entityList.Count == 0)
                    NavigateToDetails(0);
            }
        }

        /// <summary>
        /// A parameter that matches no case changes nothing; each cleared filter flips IsRefresh
        /// through its own setter.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductName": ProductName = null; break;
                case "ProductNumber": ProductNumber = null; break;
                case "ProductType2": ProductType2 = null; break;
                case "LocationName": LocationName = null; break;
                case "LotNumber": LotNumber = null; break;
                case "Standard": Standard = null; break;
            }
        }

        /// <summary>
        /// Sorts by the named column only: it gets the direction and every other column null.
        /// </summary>
        private void OnSort(string column, bool descending)
        {
            // Example: OnSort("Qty", true) sets SortByDescQty to true and the other six to null,
            // while OnSort(null, false) from OnRefresh matches no column and clears all seven.
            SortByDescProductName = column == "ProductName" ? descending : (bool?)null;
            SortByDescProductNumber = column == "ProductNumber" ? descending : (bool?)null;
            SortByDescProductType2 = column == "ProductType2" ? descending : (bool?)null;
            SortByDescLocationName = column == "LocationName" ? descending : (bool?)null;
            SortByDescLotNumber = column == "LotNumber" ? descending : (bool?)null;
            SortByDescQty = column == "Qty" ? descending : (bool?)null;
            SortByDescStandard = column == "Standard" ? descending : (bool?)null;
            // There is a single flip after all seven assignments, because the sort setters do not
            // flip IsRefresh themselves.
            IsRefresh = !IsRefresh;
        }

        protected sealed override void OnRefresh()
        {
            // Each of these six null assignments flips IsRefresh, and OnSort flips it once more:
            // seven flips, so IsRefresh ends opposite to its starting value.
            ProductName = null;
            ProductNumber = null;
            ProductType2 = null;
            LocationName = null;
            LotNumber = null;
            Standard = null;
            OnSort(null, false);
            PageNumber = 1;
            IsChanged = false;
        }

        protected sealed override void OnSelectionChanged()
        {
            // A null selection leaves the details region as it is.
            if (_selectedEntity != null)
                NavigateToDetails(1);
        }

        /// <summary>
        /// EntityCount 1 adds the selected row's ProductID, and 0 adds none. HashCode is
        /// RuntimeHelpers' identity hash of this instance, which no GetHashCode override affects.
        /// </summary>
        private void NavigateToDetails(int entityCount)
        {
            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("Command", "Show");
            navigationParameters.Add("EntityCount", entityCount);
            if (entityCount == 1)
                navigationParameters.Add("ProductID", _selectedEntity.Product.ProductID);
            navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("InventoryDetails", "InventoryDetails", selectionNavigationCallback, navigationParameters);
        }

        protected sealed override void GetEntitiesByFilter()
        {
            // The service fills _numberOfTotalRows and _numberOfFilteredRows by ref. The total
            // feeds NumberOfRows, and the filtered count is what GetTotalCount returns to the
            // pager.
            EntityList = new ObservableCollection<Inventory>(_service.GetInventoriesByFilter(_pageNumber, _pageRowCount,
                ProductName, ProductNumber, ProductType2, LocationName, LotNumber, Standard,
                SortByDescProductName, SortByDescProductNumber, SortByDescProductType2, SortByDescLocationName, SortByDescLotNumber, SortByDescQty, SortByDescStandard,
                ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // Shows the total count in parentheses, not the filtered count; a total of 250 gives
            // "(250)".
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";

            // Each new page selects its first row so the details follow the page; an empty page
            // leaves _selectedEntity unchanged.
            if (_entityList.Count >= 1)
                SelectedEntity = _entityList[0];
        }
        #endregion

        #region IPageControlContract Members
        public uint GetTotalCount()
        {
            // Returns the filtered count, not the total, so the pager's page count reflects the
            // active filters.
            return _numberOfFilteredRows;
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // The pager's page and size are kept in fields, so later queries from OnLoad and the
            // filter changes reuse them.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            // Returns the rows just loaded into EntityList, cast to object for the pager.
            return EntityList.Cast<object>().ToList();
        }
        #endregion
    }
}
