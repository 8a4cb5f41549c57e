/*
 * Drives a paged, filterable and sortable list of inventory transactions for a WPF view. OnLoad
 * builds the transaction-type choices, sets default filters covering the last seven days and loads
 * the first page. After that, each filter setter flips IsRefresh, and the sort commands pick one
 * column and one direction. GetEntitiesByFilter is the one place in this file that queries
 * IInventTransService; it uses the page number and size the pager supplies through GetRecordsBy
 * and stores the counts that GetTotalCount and NumberOfRows report. Toolbar commands open a
 * new-entry dialog per transaction type, a double-click opens the matching dialog in edit mode,
 * and each dialog callback reloads the current page.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Module.Distribution.Views;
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
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// The list view model for InventTrans rows; it also implements IPageControlContract, the pair
    /// GetTotalCount and GetRecordsBy through which a pager asks for counts and pages.
    /// </summary>
    public class InventTransListViewModel : ListViewModelBase<InventTrans, IInventTransService>, IPageControlContract
    {
        private string _customerName;
        private string _vendorName;
        private DateTime _transactionDateFrom;
        private DateTime _transactionDateTo;
        private string _locationFrom;
        private string _locationTo;
        /// <summary>
        /// The injected code set behind the transaction-type choices; OnLoad casts it to Codes to
        /// read ListOfCodes.
        /// </summary>
        private InventTransTypeCodes _transactionTypeCodes;
        /// <summary>
        /// The six sort flags work as one choice: after a sort command at most one of them is
        /// non-null, true for descending and false for ascending, and all six go to the service on
        /// every query.
        /// </summary>
        private bool? _sortByDescTransactionType;
        private bool? _sortByDescCustomerName;
        private bool? _sortByDescVendorName;
        private bool? _sortByDescTransactionDate;
        private bool? _sortByDescLocationFrom;
        private bool? _sortByDescLocationTo;
        private IDialogService _dialogService;
        /// <summary>
        /// Token of the most recently opened dialog; each dialog handler overwrites it before
        /// passing it to Activate.
        /// </summary>
        private WindowToken _token;
        /// <summary>
        /// Backing list for the transaction-type picker; index 0 holds the extra entry that OnLoad
        /// inserts, which OnLoad and OnRefresh use as the default selection.
        /// </summary>
        private ObservableCollection<Code> _transTypeCodeLists;
        private Code _selectedTransactionType;
        /// <summary>
        /// Default collection view over _transTypeCodeLists with Filter attached, so the picker
        /// shows only the codes that Filter accepts.
        /// </summary>
        private ICollectionView _transTypeCodeCollection;

        public string VendorName
        {
            get => _vendorName;
            set
            {
                // Every filter setter flips IsRefresh instead of assigning a fixed value, so the
                // flag differs from its previous value on each edit and anything watching it sees
                // a change.
                SetProperty(ref _vendorName, value);
                IsRefresh = !IsRefresh;
            }
        }

        public string CustomerName
        {
            get => _customerName;
            set
            {
                SetProperty(ref _customerName, value);
                IsRefresh = !IsRefresh;
            }
        }

        public DateTime TransactionDateFrom
        {
            get => _transactionDateFrom;
            set
            {
                SetProperty(ref _transactionDateFrom, value);
                IsRefresh = !IsRefresh;
            }
        }

        public DateTime TransactionDateTo
        {
            get => _transactionDateTo;
            set
            {
                SetProperty(ref _transactionDateTo, value);
                IsRefresh = !IsRefresh;
            }
        }

        public string LocationFrom
        {
            get => _locationFrom;
            set
            {
                SetProperty(ref _locationFrom, value);
                IsRefresh = !IsRefresh;
            }
        }

        public string LocationTo
        {
            get => _locationTo;
            set
            {
                SetProperty(ref _locationTo, value);
                IsRefresh = !IsRefresh;
            }
        }

        /// <summary>
        /// The sort properties, unlike the filters, do not flip IsRefresh themselves; the sort
        /// commands flip it once after all six flags are set.
        /// </summary>
        public bool? SortByDescVendorName
        {
            get => _sortByDescVendorName;
            set
            {
                SetProperty(ref _sortByDescVendorName, value);
            }
        }

        public bool? SortByDescTransactionType
        {
            get => _sortByDescTransactionType;
            set
            {
                SetProperty(ref _sortByDescTransactionType, value);
            }
        }

        public bool? SortByDescCustomerName
        {
            get => _sortByDescCustomerName;
            set
            {
                SetProperty(ref _sortByDescCustomerName, value);
            }
        }

        public bool? SortByDescTransactionDate
        {
            get => _sortByDescTransactionDate;
            set
            {
                SetProperty(ref _sortByDescTransactionDate, value);
            }
        }

        public bool? SortByDescLocationFrom
        {
            get => _sortByDescLocationFrom;
            set
            {
                SetProperty(ref _sortByDescLocationFrom, value);
            }
        }

        public bool? SortByDescLocationTo
        {
            get => _sortByDescLocationTo;
            set
            {
                SetProperty(ref _sortByDescLocationTo, value);
            }
        }

        public Code SelectedTransactionType
        {
            get => _selectedTransactionType;
            set
            {
                // The null check in GetEntitiesByFilter depends on this property, so no query runs
                // until a type is chosen.
                SetProperty(ref _selectedTransactionType, value);
                IsRefresh = !IsRefresh;
            }
        }

        public ObservableCollection<Code> TransTypeCodeLists
        {
            get => _transTypeCodeLists;
            set
            {
                SetProperty(ref _transTypeCodeLists, value);
            }
        }

        public ICollectionView TransTypeCodeCollection
        {
            get => _transTypeCodeCollection;
            set
            {
                SetProperty(ref _transTypeCodeCollection, value);
            }
        }

        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }
        public DelegateCommand ReceiptCommand { get; private set; }
        public DelegateCommand IssueCommand { get; private set; }
        public DelegateCommand MovementCommand { get; private set; }
        public DelegateCommand AdjustmentCommand { get; private set; }

        /// <summary>
        /// The base constructor receives the event aggregator, service, region manager and login
        /// user; the remaining setup wires the commands and the first paging state.
        /// </summary>
        public InventTransListViewModel(IEventAggregator eventAggregator, IInventTransService inventTransService, IRegionManager regionManager,
            ILoginUser loginUser, IDialogService dialogService, InventTransTypeCodes transactionTypeCodes)
            : base(eventAggregator, inventTransService, regionManager, loginUser)
        {
            _regionManager = regionManager;
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            ReceiptCommand = new DelegateCommand(OnClickReceipt);
            IssueCommand = new DelegateCommand(OnClickIssue);
            MovementCommand = new DelegateCommand(OnClickMovement);
            AdjustmentCommand = new DelegateCommand(OnClickAdjustment);
            _dialogService = dialogService;
            _transactionTypeCodes = transactionTypeCodes;
            // Pages are one-based, and these starting values are used until the pager calls
            // GetRecordsBy with its own page and size.
            _pageNumber = 1;
            _pageRowCount = 2;
            // The window title comes from the application resource dictionary under the
            // Title.InventTrans key.
            _title = (string)Application.Current.Resources["Title.InventTrans"];
        }

        /// <summary>
        /// Picker filter for the collection view. It returns true only when CodeName is one of the
        /// four inventory transaction names or equals the entry inserted at index 0; any other code
        /// is hidden from the picker but stays in the list.
        /// </summary>
        private bool Filter(object transTypeCodeItem)
        {
            Code item = transTypeCodeItem as Code;
            if ((item.CodeName == "InventoryReceipt" || item.CodeName == "InventoryIssue" || item.CodeName == "InventoryMovement"
                    || item.CodeName == "InventoryAdjustment") || item.CodeName == "전체보기")
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        protected sealed override void OnLoad()
        {
            // The list is rebuilt on every load, so repeated loads do not add duplicate entries.
            _transTypeCodeLists = new ObservableCollection<Code>();

            foreach (Code item in ((Codes)_transactionTypeCodes).ListOfCodes.ToList())
            {
                _transTypeCodeLists.Add(item);
            }

            // Inserted at index 0 after the copy, so the default selection below picks this entry
            // and not a real transaction type.
            _transTypeCodeLists.Insert(0, new Code { CodeName = "전체보기", CodeDescription = "전체보기" });
            // Written to the field rather than the property, so IsRefresh is not flipped and
            // GetEntitiesByFilter skips querying until a type is selected.
            _selectedTransactionType = null;

            // The default view is attached after the list is complete, so Filter is applied to the
            // full set, including the inserted entry.
            TransTypeCodeCollection = CollectionViewSource.GetDefaultView(_transTypeCodeLists);
            TransTypeCodeCollection.Filter = Filter;

            // 기본값 초기화
            SelectedTransactionType= TransTypeCodeLists[0];
            // The starting window covers the last seven days: if the view loads at noon on the
            // 10th, it runs from noon on the 3rd to noon on the 10th.
            TransactionDateFrom = DateTime.Now.AddDays(-7);
            TransactionDateTo = DateTime.Now;
            // Loads the first page directly, because the property sets above only flip IsRefresh.
            GetEntitiesByFilter();
        }

        /// <summary>
        /// The command parameter names the filter to clear. The field is set to an empty string,
        /// which GetEntitiesByFilter turns into null before querying; an unknown name changes no
        /// filter.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "CustomerName":
                    CustomerName = "";
                    break;
                case "VendorName":
                    VendorName = "";
                    break;
                case "LocationFrom":
                    LocationFrom = "";
                    break;
                case "LocationTo":
                    LocationTo = "";
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// The command parameter names the column. That column's flag becomes true and the other
        /// five become null, so any earlier sort is dropped; an unknown name leaves all flags as
        /// they were and only flips IsRefresh.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "TransactionType":
                    SortByDescTransactionType = true;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "CustomerName":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = true;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "VendorName":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = true;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "TransactionDate":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = true;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "LocationFrom":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = true;
                    SortByDescLocationTo = null;
                    break;
                case "LocationTo":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = true;
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Opens the issue dialog in New mode. The callback given to ShowManaged reloads the list
        /// with the current filters and page, and the token it returns is kept in _token and passed
        /// to Activate.
        /// </summary>
        private void OnClickIssue()
        {
            string message = "This is a message that should be shown in the dialog.";
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("message", message);
            parameters.Add("mode", Mode.New);

            _token = _dialogService.ShowManaged("InventoryIssueDetails", parameters, r =>
            {
                this.GetEntitiesByFilter();
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }

        /// <summary>
        /// Same flow as the issue handler, with the movement dialog name.
        /// </summary>
        private void OnClickMovement()
        {
            string message = "This is a message that should be shown in the dialog.";
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("message", message);
            parameters.Add("mode", Mode.New);


            _token = _dialogService.ShowManaged("InventoryMovementDetails", parameters, r =>
            {
                this.GetEntitiesByFilter();
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }

        /// <summary>
        /// Same flow as the issue handler, with the adjustment dialog name.
        /// </summary>
        private void OnClickAdjustment()
        {
            string message = "This is a message that should be shown in the dialog.";
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("message", message);
            parameters.Add("mode", Mode.New);

            _token = _dialogService.ShowManaged("InventoryAdjustmentDetails", parameters, r =>
            {
                this.GetEntitiesByFilter();
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }

        /// <summary>
        /// Same flow as the issue handler, with the receipt dialog name.
        /// </summary>
        private void OnClickReceipt()
        {
            string message = "This is a message that should be shown in the dialog.";
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("message", message);
            parameters.Add("mode", Mode.New);

            _token = _dialogService.ShowManaged("InventoryReceiptDetails", parameters, r =>
            {
                this.GetEntitiesByFilter();
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }

        /// <summary>
        /// Opens the selected row in Edit mode and passes its InventTransID. The dialog is chosen
        /// from the row's TransactionType.CodeName: for example, InventoryIssue opens
        /// InventoryIssueDetails, and any name other than the four known ones opens
        /// InventoryTransDetails. A double-click with no selection does nothing.
        /// </summary>
        public void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedEntity == null) return;

            if (SelectedEntity.TransactionType.CodeName == "InventoryReceipt")
            {
                string message = "This is a message that should be shown in the dialog.";
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("message", message);
                parameters.Add("mode", Mode.Edit);
                parameters.Add("inventTransID", SelectedEntity.InventTransID);
                _token = _dialogService.ShowManaged("InventoryReceiptDetails", parameters, r =>
                {
                    this.GetEntitiesByFilter();
                }, "CustomDialogWindow");

                _dialogService.Activate(_token);
            }

            else if (SelectedEntity.TransactionType.CodeName == "InventoryIssue")
            {
                string message = "This is a message that should be shown in the dialog.";
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("message", message);
                parameters.Add("mode", Mode.Edit);
                parameters.Add("inventTransID", SelectedEntity.InventTransID);
                _token = _dialogService.ShowManaged("InventoryIssueDetails", parameters, r =>
                {
                    this.GetEntitiesByFilter();
                }, "CustomDialogWindow");

                _dialogService.Activate(_token);
            }

            else if (SelectedEntity.TransactionType.CodeName == "InventoryMovement")
            {
                string message = "This is a message that should be shown in the dialog.";
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("message", message);
                parameters.Add("mode", Mode.Edit);
                parameters.Add("inventTransID", SelectedEntity.InventTransID);
                _token = _dialogService.ShowManaged("InventoryMovementDetails", parameters, r =>
                {
                    this.GetEntitiesByFilter();
                }, "CustomDialogWindow");

                _dialogService.Activate(_token);
            }

            else if (SelectedEntity.TransactionType.CodeName == "InventoryAdjustment")
            {
                string message = "This is a message that should be shown in the dialog.";
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("message", message);
                parameters.Add("mode", Mode.Edit);
                parameters.Add("inventTransID", SelectedEntity.InventTransID);
                _token = _dialogService.ShowManaged("InventoryAdjustmentDetails", parameters, r =>
                {
                    this.GetEntitiesByFilter();
                }, "CustomDialogWindow");

                _dialogService.Activate(_token);
            }

            else
            {
                string message = "This is a message that should be shown in the dialog.";
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("message", message);
                parameters.Add("mode", Mode.Edit);
                parameters.Add("inventTransID", SelectedEntity.InventTransID);
                _token = _dialogService.ShowManaged("InventoryTransDetails", parameters, r =>
                {
                    this.GetEntitiesByFilter();
                }, "CustomDialogWindow");

                _dialogService.Activate(_token);
            }
        }

        /// <summary>
        /// Mirror of OnSortByDesc. The named column's flag becomes false, meaning ascending, and
        /// the other five become null, so only one column is sorted at a time.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "TransactionType":
                    SortByDescTransactionType = false;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "CustomerName":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = false;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "VendorName":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = false;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "TransactionDate":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = false;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = null;
                    break;
                case "LocationFrom":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = false;
                    SortByDescLocationTo = null;
                    break;
                case "LocationTo":
                    SortByDescTransactionType = null;
                    SortByDescCustomerName = null;
                    SortByDescVendorName = null;
                    SortByDescTransactionDate = null;
                    SortByDescLocationFrom = null;
                    SortByDescLocationTo = false;
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Overrides the base with no action.
        /// </summary>
        protected sealed override void OnCancel()
        {
        }

        /// <summary>
        /// Overrides the base with no action; new transactions start from the four receipt, issue,
        /// movement and adjustment commands.
        /// </summary>
        protected sealed override void OnNew()
        {
        }

        /// <summary>
        /// Restores the same defaults as OnLoad: the last seven days, the index-0 type, no name or
        /// location filters, no sort and page one, then clears IsChanged. It reads
        /// TransTypeCodeLists[0], so OnLoad must have run first. It does not query directly; the
        /// setters flip IsRefresh.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            TransactionDateFrom = DateTime.Now.AddDays(-7);
            TransactionDateTo = DateTime.Now;
            SelectedTransactionType= TransTypeCodeLists[0];
            CustomerName = null;
            VendorName = null;
            LocationFrom = null;
            LocationTo = null;
            SortByDescTransactionType = null;
            SortByDescCustomerName = null;
            SortByDescVendorName = null;
            SortByDescTransactionDate = null;
            SortByDescLocationFrom = null;
            SortByDescLocationTo = null;
            PageNumber = 1;
            IsChanged = false;
        }

        /// <summary>
        /// Queries one page and replaces EntityList with the result. Nothing happens while
        /// SelectedTransactionType is null.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            if (SelectedTransactionType != null)
            {
                // Empty filter text is sent to the service as null, so a cleared box and a
                // never-used box produce the same query; each reassignment also flips IsRefresh
                // through the setter.
                if (CustomerName == "")
                {
                    CustomerName = null;
                }
                if (VendorName == "")
                {
                    VendorName = null;
                }
                if (LocationFrom == "")
                {
                    LocationFrom = null;
                }
                if (LocationTo == "")
                {
                    LocationTo = null;
                }

                // The service receives the one-based page number and page size held in the fields,
                // which the pager sets through GetRecordsBy. Its two ref values fill the total and
                // filtered row counts.
                EntityList = new ObservableCollection<InventTrans>(_service.GetInventoryReceiptsByFilter(_pageNumber, _pageRowCount,
                    SelectedTransactionType.CodeID,
                    CustomerName, VendorName, LocationFrom, LocationTo, TransactionDateFrom, TransactionDateTo, SortByDescTransactionType,
                    SortByDescCustomerName, SortByDescVendorName, SortByDescTransactionDate, SortByDescLocationFrom, SortByDescLocationTo,
                    ref _numberOfTotalRows, ref _numberOfFilteredRows));

                // Shows the total row count in parentheses, so 42 total rows produce "(42)"; the
                // filtered count is kept separately for GetTotalCount.
                NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
            }
        }

        /// <summary>
        /// Returns the filtered row count from the most recent GetEntitiesByFilter call, not the
        /// total shown in NumberOfRows, so the pager's page count follows the active filters.
        /// </summary>
        public uint GetTotalCount()
        {
            uint count = _numberOfFilteredRows;
            return (count);
        }

        /// <summary>
        /// Stores the requested page before querying, so GetEntitiesByFilter and any later reload
        /// use it: a call with page 3 and 20 records asks the service for the third page of 20
        /// rows. The rows come back as a new list of objects copied from EntityList.
        /// </summary>
        public ICollection<Object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;

            GetEntitiesByFilter();
            List<InventTrans> list = EntityList.ToList();
            var objList = list.ToList<object>();
            return (objList);
        }
    }
}
