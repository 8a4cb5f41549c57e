/*
 * Shows a filterable, sortable, paged list of inventory transactions for one product inside a
 * Prism dialog. OnDialogOpened receives the product and an optional lot number. Filter setters,
 * clear commands and sort commands all flip IsRefresh. GetEntitiesByFilter queries the service
 * with the current page, filters and one sort flag, then fills EntityList and the row counters.
 * GetRecordsBy is the paging entry point: it sets the page fields before reloading. On a first
 * load with results, the date filters are widened to the span of all matching rows.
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
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Rows are InventTransProduct items read through IInventTransService. IDialogAware lets Prism
    /// host it as a dialog, and IPageControlContract exposes paging through GetTotalCount and
    /// GetRecordsBy.
    /// </summary>
    public class InventTransListByProductDialogViewModel : ListViewModelBase<InventTransProduct, IInventTransService>, IDialogAware, IPageControlContract
    {
        /// <summary>
        /// Filter values sent to the service in GetEntitiesByFilter. Every setter from Product to
        /// TransactionDateTo flips IsRefresh after storing its value.
        /// </summary>
        private Product _product;
        private string _lotNumber;
        private Code _transactionType;
        private string _customerName;
        private string _vendorName;
        private Location _locationFrom;
        private Location _locationTo;
        /// <summary>
        /// Both dates start at default(DateTime), which is DateTime.MinValue. GetEntitiesByFilter
        /// treats that value in TransactionDateFrom as "not yet set" and replaces it with a derived
        /// range.
        /// </summary>
        private DateTime _transactionDateFrom;
        private DateTime _transactionDateTo;
        /// <summary>
        /// One nullable flag per column, with three states: null means no sort on that column, true
        /// means descending, false means ascending. After a matched sort command, exactly one of
        /// the nine is non-null.
        /// </summary>
        private bool? _sortByDescLotNumber;
        private bool? _sortByDescTransactionType;
        private bool? _sortByDescTransactionDate;
        private bool? _sortByDescCustomerName;
        private bool? _sortByDescVendorName;
        private bool? _sortByDescLocationFrom;
        private bool? _sortByDescLocationTo;
        private bool? _sortByDescQty;
        private bool? _sortByDescReason;
        private InventTransTypeCodes _transactionTypeList;
        private UOMCodes _uomCodes;
        private ObservableCollection<Location> _locationList;
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }
        public string Message { get; set; }
        private IDialogService _dialogService;
        private ILocationService _locationService;
        private WindowToken _token;
        /// <summary>
        /// Read from the "mode" dialog parameter in OnDialogOpened and only stored here.
        /// </summary>
        private Mode _mode;
        
        public InventTransListByProductDialogViewModel(IEventAggregator eventAggregator,
            IInventTransService inventTransService, IRegionManager regionManager, ILoginUser loginUser
            , IDialogService dialogService, InventTransTypeCodes transactionTypeCodes, UOMCodes uomCodes, ILocationService locationService)
            : base(eventAggregator, inventTransService, regionManager, loginUser)
        {
            // The base constructor already receives regionManager; this line stores it again in
            // the base field.
            _regionManager = regionManager;
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            _dialogService = dialogService;
            _locationService = locationService;
            // Starting page and size. GetRecordsBy overwrites both whenever the pager asks for a
            // page, so the size of 2 applies only until then.
            _pageNumber = 1;
            _pageRowCount = 2;
            // Read from the application resources by key. IDialogAware.Title at the bottom returns
            // this through base.Title.
            _title = (string)Application.Current.Resources["Title.Inventory"];
            _transactionTypeList = transactionTypeCodes;
            _uomCodes = uomCodes;
        }

        /// <summary>
        /// Setting the product flips IsRefresh, so opening the dialog already counts as a change.
        /// ProductID is read on every query, so Product must be set before any fetch.
        /// </summary>
        public Product Product
        {
            get { return _product; }
            set 
            { 
                SetProperty(ref _product, value); 
                // Toggling rather than assigning true makes every assignment a different value
                // than before, so repeated changes each register.
                IsRefresh = !IsRefresh;
            }
        }
        public string LotNumber
        {
            get { return _lotNumber; }
            set 
            { 
                SetProperty(ref _lotNumber, value); 
                IsRefresh = !IsRefresh;
            }
        }
        public Code TransactionType
        {
            get { return _transactionType; }
            set {
                SetProperty(ref _transactionType, value); 
                IsRefresh = !IsRefresh;
            }
        }
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                SetProperty(ref _customerName, value); 
                IsRefresh = !IsRefresh;
            }
        }
        public string VendorName
        {
            get { return _vendorName; }
            set
            {
                SetProperty(ref _vendorName, value);
                IsRefresh = !IsRefresh;
            }
        }
        public Location LocationFrom
        {
            get { return _locationFrom; }
            set
            {
                SetProperty(ref _locationFrom, value);
                IsRefresh = !IsRefresh;
            }
        }
        public Location LocationTo
        {
            get { return _locationTo; }
            set
            {
                SetProperty(ref _locationTo, value);
                IsRefresh = !IsRefresh;
            }
        }
        /// <summary>
        /// Changing either date by hand flips IsRefresh like the other filters. GetEntitiesByFilter
        /// also assigns these two properties.
        /// </summary>
        public DateTime TransactionDateFrom
        {
            get { return _transactionDateFrom; }
            set
            {
                SetProperty(ref _transactionDateFrom, value);
                IsRefresh = !IsRefresh;
            }
        }
        public DateTime TransactionDateTo
        {
            get { return _transactionDateTo; }
            set
            {
                SetProperty(ref _transactionDateTo, value);
                IsRefresh = !IsRefresh;
            }
        }
        /// <summary>
        /// The sort setters do not touch IsRefresh. OnSortByDesc and OnSortByAsc flip it once after
        /// all nine flags are set, so a sort change counts as one change rather than nine.
        /// </summary>
        public bool? SortByDescLotNumber
        {
            get { return _sortByDescLotNumber; }
            set { SetProperty(ref _sortByDescLotNumber, value); }
        }
        public bool? SortByDescTransactionType
        {
            get { return _sortByDescTransactionType; }
            set { SetProperty(ref _sortByDescTransactionType, value); }
        }
        public bool? SortByDescTransactionDate
        {
            get { return _sortByDescTransactionDate; }
            set { SetProperty(ref _sortByDescTransactionDate, value); }
        }
        public bool? SortByDescCustomerName
        {
            get { return _sortByDescCustomerName; }
            set { SetProperty(ref _sortByDescCustomerName, value); }
        }
        public bool? SortByDescVendorName
        {
            get { return _sortByDescVendorName; }
            set { SetProperty(ref _sortByDescVendorName, value); }
        }
        public bool? SortByDescLocationFrom
        {
            get { return _sortByDescLocationFrom; }
            set { SetProperty(ref _sortByDescLocationFrom, value); }
        }
        public bool? SortByDescLocationTo
        {
            get { return _sortByDescLocationTo; }
            set { SetProperty(ref _sortByDescLocationTo, value); }
        }
        public bool? SortByDescQty
        {
            get { return _sortByDescQty; }
            set { SetProperty(ref _sortByDescQty, value); }
        }
        public bool? SortByDescReason
        {
            get { return _sortByDescReason; }
            set { SetProperty(ref _sortByDescReason, value); }
        }
        /// <summary>
        /// Holds the InventTransTypeCodes instance injected in the constructor, exposed for
        /// binding. The chosen entry comes back through TransactionType.
        /// </summary>
        public InventTransTypeCodes TransactionTypeList
        {
            get { return _transactionTypeList; }
            set { SetProperty(ref _transactionTypeList, value); }
        }
        public ObservableCollection<Location> LocationList
        {
            get { return _locationList; }
            set { SetProperty(ref _locationList, value); }
        }
        /// <summary>
        /// Fills LocationList from the location service; LocationFrom and LocationTo filter on
        /// Location values.
        /// </summary>
        protected sealed override void OnLoad()
        {
            LocationList = _locationService.GetLocations("", false);
        }

        /// <summary>
        /// The parameter names a column. Text filters are cleared to an empty string and object
        /// filters to null. An unknown name changes no filter but still flips IsRefresh below.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "LotNumber":
                    LotNumber = "";
                    break;
                case "TransactionType":
                    // TransactionType, LocationFrom and LocationTo are objects, so null is their
                    // cleared state. The text filters here use "" instead, while OnRefresh uses
                    // null for them.
                    TransactionType = null;
                    break;
                case "CustomerName":
                    CustomerName = "";
                    break;
                case "VendorName":
                    VendorName = "";
                    break;
                case "LocationFrom":
                    LocationFrom = null;
                    break;
                case "LocationTo":
                    LocationTo = null;
                    break;
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Sets the named column to descending (true) and every other column to null. Only one
        /// column drives the order, for example "Qty" gives SortByDescQty = true and the other
        /// eight null. An unknown parameter leaves all flags as they were.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "LotNumber":
                    SortByDescLotNumber = true;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "TransactionType":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = true;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "TransactionDate":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = true;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "CustomerName":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = true;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "VendorName":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = true;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "LocationFrom":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = true;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "LocationTo":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = true;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "Qty":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = true;
                    SortByDescReason = null;
                    break;
                case "Reason":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = true;
                    break;
            }
            // One flip after all flags are set, since the sort setters themselves do not toggle
            // IsRefresh.
            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Mirror of OnSortByDesc: the named column gets false (ascending) and the other eight get
        /// null.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "LotNumber":
                    SortByDescLotNumber = false;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "TransactionType":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = false;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "TransactionDate":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = false;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "CustomerName":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = false;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "VendorName":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = false;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "LocationFrom":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = false;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "LocationTo":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = false;
                    SortByDescQty = null;
                    SortByDescReason = null;
                    break;
                case "Qty":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = false;
                    SortByDescReason = null;
                    break;
                case "Reason":
                    SortByDescLotNumber = null;
                    SortByDescTransactionType = null;
                    SortByDescTransactionDate = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    SortByDescQty = null;
                    SortByDescReason = false;
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Resets the text, type and location filters and all sort flags to null, and returns to
        /// page 1. Product and both transaction dates are left as they are, so a refreshed list
        /// stays on the same product and date range.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            // Each of these six filter setters flips IsRefresh as it runs.
            LotNumber = null;
            TransactionType = null;
            CustomerName = null;
            VendorName = null;
            LocationFrom = null;
            LocationTo = null;
            SortByDescLotNumber = null;
            SortByDescTransactionType = null;
            SortByDescTransactionDate = null;
            SortByDescCustomerName = null;
            SortByDescVendorName = null;
            SortByDescLocationFrom = null;
            SortByDescLocationTo = null;
            SortByDescQty = null;
            SortByDescReason = null;
            PageNumber = 1;
            // Clears the change marker once the reset is complete.
            IsChanged = false;
        }
        /// <summary>
        /// Fetches one page and fills EntityList, NumberOfRows and the two row counters, which the
        /// service sets through ref. When the result is empty, both dates snap to today. When the
        /// result has rows and no start date has been chosen yet, both dates are set to the span of
        /// all matching rows.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            // default(DateTime) is DateTime.MinValue. The later Equals check relies on this to
            // tell "From never set" apart from a real date.
            DateTime defaultTransactionDateFrom = new DateTime();
            DateTime defaultTransactionDateTo = new DateTime();
            // Product.ProductID throws NullReferenceException if no product has been set yet. The
            // nine sort flags are passed as they stand, so at most one of them orders the page.
            EntityList = new ObservableCollection<InventTransProduct>(_service.GetInventTransProductByFiltersAndSortOrder(_pageNumber, _pageRowCount,
                Product.ProductID,
                _lotNumber, _transactionType, _customerName, _vendorName, _locationFrom, _locationTo, _transactionDateFrom, _transactionDateTo,
                SortByDescLotNumber, SortByDescTransactionType, SortByDescTransactionDate, SortByDescCustomerName, SortByDescVendorName, SortByDescLocationFrom, SortByDescLocationTo, SortByDescQty, SortByDescReason,
                ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // Shows the total row count, not the filtered count, in parentheses; 42 total rows
            // give "(42)". GetTotalCount reports the filtered count to the pager instead.
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";

            // An empty page resets both dates to today's midnight.
            if (EntityList.Count == 0)
            {
                defaultTransactionDateFrom = DateTime.Today;
                defaultTransactionDateTo = DateTime.Today;
                // Each date is assigned only when it differs from today, because each assignment
                // flips IsRefresh.
                if(! TransactionDateFrom.Equals(defaultTransactionDateFrom))
                {
                    TransactionDateFrom = defaultTransactionDateFrom;
                }
                if (!TransactionDateTo.Equals(defaultTransactionDateTo))
                {
                    TransactionDateTo = defaultTransactionDateTo;
                }
            }
            else
            {
                // Derives the range only while From is still MinValue. Once a real date is set,
                // later loads keep whatever range the user has.
                if (TransactionDateFrom.Equals(defaultTransactionDateFrom))
                {
                    // The range is the earliest and latest date over all matching rows, not only
                    // the current page. For example, matching dates of the 3rd, the 1st and the 5th
                    // give From = the 1st and To = the 5th. Because each of the two assignments
                    // below flips IsRefresh, deriving the range counts as a refresh trigger too.
                    var allTotalRows = _numberOfTotalRows;
                    // Local copies receive the second query's ref counters, so _numberOfTotalRows
                    // and _numberOfFilteredRows keep the values from the page query above.
                    var allFilteredRows = _numberOfFilteredRows;
                    // Reads everything that matches as a single page, sized by the filtered count
                    // from the first query, with no sort, since only the minimum and maximum dates
                    // are needed. _transactionDateFrom is still MinValue at this point.
                    var allMatchingRows = _service.GetInventTransProductByFiltersAndSortOrder(1, _numberOfFilteredRows,
                        Product.ProductID,
                        _lotNumber, _transactionType, _customerName, _vendorName, _locationFrom, _locationTo, _transactionDateFrom, _transactionDateTo,
                        null, null, null, null, null, null, null, null, null,
                        ref allTotalRows, ref allFilteredRows);
                    // Seeds both bounds with the first row of the current page. That row also
                    // appears in allMatchingRows, so the seed never falls outside the true span.
                    defaultTransactionDateFrom = EntityList[0].TransactionDate;
                    defaultTransactionDateTo = EntityList[0].TransactionDate;
                    foreach (InventTransProduct data in allMatchingRows)
                    {
                        if (data.TransactionDate < defaultTransactionDateFrom)
                        {
                            defaultTransactionDateFrom = data.TransactionDate;
                        }
                        if (data.TransactionDate > defaultTransactionDateTo)
                        {
                            defaultTransactionDateTo = data.TransactionDate;
                        }
                    }
                    // From is assigned first. Its setter flips IsRefresh while To still holds its
                    // old value, and the next line then flips it again.
                    TransactionDateFrom = defaultTransactionDateFrom;
                    TransactionDateTo = defaultTransactionDateTo;
                }
            }
        }
        /// <summary>
        /// The pager's record count is the filtered count from the latest GetEntitiesByFilter call.
        /// Before any fetch it is whatever the base class starts the field at.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// The pager calls this with a page number and page size. filterTag is not used: filters
        /// come only from this view model's own properties.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // These fields must be set before GetEntitiesByFilter, which reads them for the query.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            var list = EntityList.ToList();
            // Returns a new list of the page's rows as objects, separate from the EntityList
            // collection bound to the view.
            return list.ToList<object>();
        }
        #region Prism.Services.Dialogs.IDialogAware
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Always allows the dialog to close.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
            
        }

        /// <summary>
        /// Reads four named parameters. Product is set before LotNumber, so the product is in place
        /// before the lot filter changes.
        /// </summary>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _mode = parameters.GetValue<Mode>("mode");
            // Both this setter and the LotNumber setter flip IsRefresh, so opening the dialog
            // toggles it twice.
            Product = parameters.GetValue<Product>("product");
            LotNumber = parameters.GetValue<string>("lot_number");
        }

        /// <summary>
        /// Explicit interface member: the dialog host reads the title from base.Title, which holds
        /// the resource string set in the constructor.
        /// </summary>
        string IDialogAware.Title => base.Title;

        #endregion
    }
}
