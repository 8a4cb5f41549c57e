/*
 * Backs a paged, filterable list of purchase orders: filter and sort properties feed
 * GetEntitiesByFilter, which asks IPurchaseOrderService for one page and refreshes EntityList, the
 * total-row label and the current selection. Most filter setters flip IsRefresh after storing
 * their value. Sort commands set one column's direction and clear the rest before a single flip.
 * Selection changes and first load drive the "PurchaseOrderDetails" region through Prism
 * navigation, while opening, creating and deleting orders go through dialogs that reload the list
 * when they close. A pager uses the IPageControlContract members to change the page and read the
 * filtered row count.
 */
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
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using BELTATRO.Core.Classes;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// List view model for purchase orders, built on the generic list base that holds the entity
    /// list, the selection and the paging fields used below.
    /// </summary>
    public class PurchaseOrderListViewModel : ListViewModelBase<PurchaseOrder, IPurchaseOrderService>, IPageControlContract, INavigationAware
    {
        public DelegateCommand<object> SelectPurchaseTypeCommand { get; private set; }
        public DelegateCommand<object> SelectPurchaseStatusCommand { get; private set; }
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }

        private string _purchaseOrderNumber;
        private string _vendorName;
        /// <summary>
        /// Codes the user has ticked in the purchase-type filter; the property getter creates an
        /// empty collection on demand, so it is never read as null.
        /// </summary>
        private ObservableCollection<Code> _selectedPurchaseTypeCodes;
        private ObservableCollection<Code> _purchaseType;
        private string _displayTextPurchaseType;
        private ObservableCollection<Code> _selectedPurchaseStatuses;
        private ObservableCollection<Code> _purchaseStatus;
        private string _displayTextPurchaseStatus;
        private DateTime? _orderedDate;
        private DateTime? _orderedDateFrom;
        private DateTime? _orderedDateTo;
        /// <summary>
        /// Sort flags, one per column: true means descending, false ascending and null unsorted.
        /// OnSortByDesc and OnSortByAsc keep at most one of them non-null.
        /// </summary>
        private bool? _sortByDescPurchaseOrderNumber;
        private bool? _sortByDescVendorName;
        private bool? _sortByDescPurchaseType;
        private bool? _sortByDescPurchaseStatus;
        private bool? _sortByDescOrderedDate;
        private PurchaseTypeCodes _purchaseTypeCodes;
        private PurchaseStatusCodes _purchaseStatusCodes;
        private IDialogService _dialogService;
        /// <summary>
        /// Handle from the most recent ShowManaged call; it is reused right away to bring that
        /// dialog to the front.
        /// </summary>
        private WindowToken _token;

        public PurchaseOrderListViewModel(
            IEventAggregator eventAggregator, 
            IPurchaseOrderService purchaseOrderService, 
            IRegionManager regionManager, 
            ILoginUser loginUser,
            PurchaseTypeCodes purchaseTypeCodes, 
            PurchaseStatusCodes purchaseStatusCodes, 
            IDialogService dialogService)
            : base(eventAggregator, purchaseOrderService, regionManager, loginUser)
        {
            _regionManager = regionManager;
            _purchaseTypeCodes = purchaseTypeCodes;
            _purchaseStatusCodes = purchaseStatusCodes;
            SelectPurchaseTypeCommand = new DelegateCommand<object>(OnSelectPurchaseType);
            SelectPurchaseStatusCommand = new DelegateCommand<object>(OnSelectPurchaseStatus);
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            _dialogService = dialogService;
            _pageNumber = 1;
            // Default page size until a pager calls GetRecordsBy, which replaces both _pageNumber
            // and _pageRowCount.
            _pageRowCount = 2;

            // OnUpdate comes from the base class; it runs whenever a PurchaseOrderUpdatedEvent is
            // published anywhere in the application.
            eventAggregator.GetEvent<PurchaseOrderUpdatedEvent>().Subscribe(OnUpdate);

            _title = (string)Application.Current.Resources["Title.PurchaseOrder"];
        }

        public string PurchaseOrderNumber
        {
            get { return _purchaseOrderNumber; }
            set
            {
                SetProperty(ref _purchaseOrderNumber, value);
                // Flipping the flag, instead of setting it to true, means every assignment changes
                // its value, so each setter call raises a change notification.
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public string VendorName
        {
            get { return _vendorName; }
            set
            {
                SetProperty(ref _vendorName, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public ObservableCollection<Code> SelectedPurchaseTypeCodes
        {
            // Lazy creation lets OnRefresh assign null and still leaves callers with an empty
            // collection on the next read.
            get
            {
                if (_selectedPurchaseTypeCodes == null)
                    _selectedPurchaseTypeCodes = new ObservableCollection<Code>();

                return _selectedPurchaseTypeCodes;
            }
            set
            {
                // Replacing the whole collection goes through here, but Add, Remove and Clear on
                // the collection do not, so the command handlers rely on the display-text setters
                // to flip IsRefresh.
                SetProperty(ref _selectedPurchaseTypeCodes, value);

                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public ObservableCollection<Code> PurchaseType
        {
            get
            {
                if (_purchaseType == null)
                    _purchaseType = new ObservableCollection<Code>();

                return _purchaseType;
            }
            set
            {
                SetProperty(ref _purchaseType, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public ObservableCollection<Code> SelectedPurchaseStatuses
        {
            get
            {
                if (_selectedPurchaseStatuses == null)
                    _selectedPurchaseStatuses = new ObservableCollection<Code>();

                return _selectedPurchaseStatuses;
            }
            set
            {
                SetProperty(ref _selectedPurchaseStatuses, value);

                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public ObservableCollection<Code> PurchaseStatus
        {
            get
            {
                if (_purchaseStatus == null)
                    _purchaseStatus = new ObservableCollection<Code>();

                return _purchaseStatus;
            }
            set
            {
                SetProperty(ref _purchaseStatus, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public string DisplayTextPurchaseType
        {
            get { return _displayTextPurchaseType; }
            set
            {
                SetProperty(ref _displayTextPurchaseType, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public string DisplayTextPurchaseStatus
        {
            get { return _displayTextPurchaseStatus; }
            set
            {
                SetProperty(ref _displayTextPurchaseStatus, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public DateTime? OrderedDate
        {
            get { return _orderedDate; }
            set
            {
                SetProperty(ref _orderedDate, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public DateTime? OrderedDateFrom
        {
            get { return _orderedDateFrom; }
            set
            {
                SetProperty(ref _orderedDateFrom, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public DateTime? OrderedDateTo
        {
            get { return _orderedDateTo; }
            set
            {
                SetProperty(ref _orderedDateTo, value);
                IsRefresh = !IsRefresh; // property의 값이 변경되면 자동 검색
            }
        }
        public bool? SortByDescPurchaseOrderNumber
        {
            get { return _sortByDescPurchaseOrderNumber; }
            // Sort setters do not flip IsRefresh themselves, because the sort commands change all
            // five flags and then flip it once.
            set { SetProperty(ref _sortByDescPurchaseOrderNumber, value); }
        }
        public bool? SortByDescVendorName
        {
            get { return _sortByDescVendorName; }
            set { SetProperty(ref _sortByDescVendorName, value); }
        }
        public bool? SortByDescPurchaseType
        {
            get { return _sortByDescPurchaseType; }
            set { SetProperty(ref _sortByDescPurchaseType, value); }
        }
        public bool? SortByDescPurchaseStatus
        {
            get { return _sortByDescPurchaseStatus; }
            set { SetProperty(ref _sortByDescPurchaseStatus, value); }
        }
        public bool? SortByDescOrderedDate
        {
            get { return _sortByDescOrderedDate; }
            set { SetProperty(ref _sortByDescOrderedDate, value); }
        }
        public PurchaseTypeCodes PurchaseTypeCodes
        {
            get { return _purchaseTypeCodes; }
            set { SetProperty(ref _purchaseTypeCodes, value); }
        }
        public PurchaseStatusCodes PurchaseStatusCodes
        {
            get { return _purchaseStatusCodes; }
            set { SetProperty(ref _purchaseStatusCodes, value); }
        }

        /// <summary>
        /// Runs setup only while the list is empty, so loading a view that already holds rows does
        /// not register the details view again or navigate again.
        /// </summary>
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("PurchaseOrderDetails", typeof(PurchaseOrderDetails));

                // Fetching first lets GetEntitiesByFilter pick a default selection, which the
                // navigation parameters below read.
                GetEntitiesByFilter();
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");

                if (_entityList.Count == 0)
                    navigationParameters.Add("EntityCount", 0);
                else
                {
                    // Reads the selection set by the fetch. With rows present and no prior
                    // selection, GetEntitiesByFilter picks the first row, or the row matching
                    // _updatedID.
                    navigationParameters.Add("PurchaseOrderID", _selectedEntity.PurchaseOrderID);
                    navigationParameters.Add("EntityCount", 1);
                }

                // RuntimeHelpers.GetHashCode returns the identity hash of this instance and
                // ignores any GetHashCode override, so the details view receives a value tied to
                // this particular list view model.
                navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("PurchaseOrderDetails", "PurchaseOrderDetails", selectionNavigationCallback, navigationParameters);
            }
        }

        /// <summary>
        /// Handles a tick or untick in the purchase-type drop-down; the parameter is the Code whose
        /// IsSelected the view has already changed.
        /// </summary>
        private void OnSelectPurchaseType(object commandParameter)
        {
            if (commandParameter != null)
            {
                Code parameter = commandParameter as Code;

                // IsSelected is a nullable comparison here, so only an explicit true adds the
                // code, and false or null removes it.
                if (parameter.IsSelected == true)
                    SelectedPurchaseTypeCodes.Add(parameter);
                else
                    SelectedPurchaseTypeCodes.Remove(parameter);

                // Rebuilds the label from the whole selection in insertion order. For descriptions
                // "Local" and "Import", the builder holds "Local,Import," and TrimEnd gives
                // "Local,Import".
                var displayTextPurchaseType = new StringBuilder();

                foreach (Code code in SelectedPurchaseTypeCodes)
                {
                    displayTextPurchaseType.Append(code.CodeDescription);
                    displayTextPurchaseType.Append(',');
                }

                // TrimEnd strips every trailing comma, so an empty selection gives "". Assigning
                // the label is what flips IsRefresh, since adding to or removing from the
                // collection does not.
                DisplayTextPurchaseType = displayTextPurchaseType.ToString().TrimEnd(',');
            }
        }
        /// <summary>
        /// Same flow as OnSelectPurchaseType, applied to the purchase-status selection and its
        /// label.
        /// </summary>
        private void OnSelectPurchaseStatus(object commandParameter)
        {
            if (commandParameter != null)
            {
                Code parameter = commandParameter as Code;

                if (parameter.IsSelected == true)
                    SelectedPurchaseStatuses.Add(parameter);
                else
                    SelectedPurchaseStatuses.Remove(parameter);

                var displayTextPurchaseStatus = new StringBuilder();

                foreach (Code code in SelectedPurchaseStatuses)
                {
                    displayTextPurchaseStatus.Append(code.CodeDescription);
                    displayTextPurchaseStatus.Append(',');
                }

                DisplayTextPurchaseStatus = displayTextPurchaseStatus.ToString().TrimEnd(',');
            }
        }

        /// <summary>
        /// Clears the filter named by the parameter. An unrecognised name still reaches the final
        /// flip, so the list reloads with the filters unchanged.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                // Setting VendorName flips IsRefresh once, and the flip after the switch flips it
                // again. Each flip raises its own notification.
                case "VendorName":
                    VendorName = "";
                    break;
                case "PurchaseType":
                    SelectedPurchaseTypeCodes.Clear();

                    // The shared code objects carry the check state shown in the drop-down, so
                    // they are reset as well as the selected list. Otherwise they would stay
                    // ticked while no longer filtering.
                    foreach (var code in PurchaseTypeCodes.ListOfCodes)
                        code.IsSelected = false;

                    DisplayTextPurchaseType = "";
                    break;
                case "PurchaseStatus":
                    SelectedPurchaseStatuses.Clear();

                    foreach (var code in PurchaseStatusCodes.ListOfCodes)
                        code.IsSelected = false;

                    DisplayTextPurchaseStatus = "";
                    break;
                // Clears only the From/To range; OrderedDate keeps its value.
                case "OrderedDate":
                    OrderedDateFrom = null;
                    OrderedDateTo = null;
                    break;
            }

            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Makes the named column the only descending sort by nulling the other four flags, then
        /// flips IsRefresh once after all five are set.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "PurchaseOrderNumber":
                    SortByDescPurchaseOrderNumber = true;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = null;
                    break;
                case "VendorName":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = true;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = null;
                    break;

                case "PurchaseType":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = true;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = null;
                    break;

                case "PurchaseStatus":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = true;
                    SortByDescOrderedDate = null;
                    break;

                case "OrderedDate":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = true;
                    break;
            }

            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Mirror of OnSortByDesc that sets the named column's flag to false, meaning ascending.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "PurchaseOrderNumber":
                    SortByDescPurchaseOrderNumber = false;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = null;
                    break;
                case "VendorName":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = false;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = null;
                    break;

                case "PurchaseType":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = false;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = null;
                    break;

                case "PurchaseStatus":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = false;
                    SortByDescOrderedDate = null;
                    break;

                case "OrderedDate":
                    SortByDescPurchaseOrderNumber = null;
                    SortByDescVendorName = null;
                    SortByDescPurchaseType = null;
                    SortByDescPurchaseStatus = null;
                    SortByDescOrderedDate = false;
                    break;
            }

            IsRefresh = !IsRefresh;
        }

        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ordinal comparison on the property name, so changes to other base properties do not
            // trigger the name search.
            if (e != null && string.Equals(e.PropertyName, "SearchText", StringComparison.Ordinal))
                GetEntitiesByName();
        }
        protected sealed override void OnSelectionChanged()
        {
            // A non-empty _status suppresses this navigation. Because of the reset below, it
            // suppresses only one selection change before navigation resumes.
            if (_selectedEntity != null && _status == "")
            {
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");
                navigationParameters.Add("EntityCount", 1);
                navigationParameters.Add("PurchaseOrderID", _selectedEntity.PurchaseOrderID);

                navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("PurchaseOrderDetails", "PurchaseOrderDetails", selectionNavigationCallback, navigationParameters);
            }

            // A null _status is also not equal to "", so it is normalised to "" here. The next
            // selection change can then navigate.
            if (_status != "")
                _status = "";
        }
        /// <summary>
        /// Opens the details dialog in update mode for the selected order. This reads
        /// _selectedEntity without a null check, so it expects a row to be selected.
        /// </summary>
        protected sealed override void OnSelectItem()
        {
            var parameterString = "This is a message that should be shown in the dialog.";
            var parameters = new DialogParameters();
            parameters.Add("message", parameterString);
            parameters.Add("PurchaseOrderID", _selectedEntity.PurchaseOrderID);
            parameters.Add("mode", Mode.UPDATE);

            // The callback reloads the current page however the dialog closes, so edits made there
            // appear in the list.
            _token = _dialogService.ShowManaged("PurchaseOrderDetailsDialog", parameters, r =>
            {
                GetEntitiesByFilter();
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }
        /// <summary>
        /// Same dialog as OnSelectItem, opened in insert mode with ID 0 because no order exists
        /// yet.
        /// </summary>
        protected sealed override void OnNew()
        {
            var parameterString = "This is a message that should be shown in the dialog.";
            var parameters = new DialogParameters();
            parameters.Add("message", parameterString);
            parameters.Add("PurchaseOrderID", 0);
            parameters.Add("mode", Mode.INSERT);

            _token = _dialogService.ShowManaged("PurchaseOrderDetailsDialog", parameters, r =>
            {
                GetEntitiesByFilter();
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }
        /// <summary>
        /// Deletes the ticked rows in two phases: every ticked row must pass the status check
        /// before the confirmation dialog opens, and the actual delete runs only after OK.
        /// </summary>
        protected sealed override void OnDelete()
        {
            var validity = false;

            foreach (var entity in base.EntityList)
            {
                if (entity.IsSelected)
                {
                    // Only "OpenPurchaseOrder" and "Cancelled" orders may be deleted. Both code
                    // names must be present in the status code list, because Find returns null and
                    // reading CodeID from it would throw.
                    if (entity.PurchaseStatus.CodeID == _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeName == "OpenPurchaseOrder").CodeID ||
                        entity.PurchaseStatus.CodeID == _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeName == "Cancelled").CodeID)
                    { }
                    else
                    {
                        var dialogParameter = new DialogParameters();
                        var dialogMessage = string.Format((string)Application.Current.Resources["Information.ImpossibleDeletePurchaseOrder"]);
                        dialogParameter.Add("Message", dialogMessage);
                        this._dialogService.ShowDialog("InformationDialog", dialogParameter, null);

                        // One ticked row in any other status blocks the whole delete, so no rows
                        // are removed and no confirmation is asked.
                        return;
                    }

                    // Becomes true only after at least one ticked row passes the check. With
                    // nothing ticked, the last branch reports that there is nothing to delete.
                    validity = true;
                }
            }

            if (validity)
            {
                var dialogParameter = new DialogParameters();
                var dialogMessage = string.Format((string)Application.Current.Resources["Question.DeletionConfirmationForSelections"]);
                dialogParameter.Add("Message", dialogMessage);
                _dialogService.ShowDialog("ConfirmationDialog", dialogParameter,
                    r =>
                    {
                        if (r.Result == ButtonResult.OK)
                        {
                            IsEditable = false;
                            // Picks the row to select after the delete. With 5 rows and index 3
                            // selected it becomes 2; index 0 stays 0; a single row gives -1,
                            // meaning no selection. If the selected row is missing from the list,
                            // IndexOf gives -1 and 5 rows turn it into -2, which the range check
                            // below turns into null.
                            var selectedIndex = _entityList.IndexOf(_selectedEntity);

                            if (_entityList.Count == 1)
                                selectedIndex = -1;
                            else if (_entityList.Count > 1 && selectedIndex != 0)
                                selectedIndex--;

                            // The whole current list is passed to the service. A return of 0 is
                            // treated as failure, and the list is then left as it was.
                            if (_service.DeletePurchaseOrder(base.EntityList) == 0)
                            {
                                var failureDialogParameter = new DialogParameters();
                                failureDialogParameter.Add("Message", string.Format((string)Application.Current.Resources["Information.ImpossibleDelete"]));
                                this._dialogService.ShowDialog("InformationDialog", failureDialogParameter, null);
                            }
                            else
                            {
                                GetEntitiesByFilter();
                                // Assigned after the reload, so it replaces any default selection
                                // GetEntitiesByFilter made. An index that no longer fits the
                                // shorter page leaves nothing selected.
                                base.SelectedEntity = selectedIndex >= 0 && selectedIndex < _entityList.Count ? _entityList[selectedIndex] : null;
                            }
                        }
                    });
            }
            else
            {
                var dialogParameter = new DialogParameters();
                var dialogMessage = string.Format((string)Application.Current.Resources["Information.NotExistDelete"]);
                dialogParameter.Add("Message", dialogMessage);
                _dialogService.ShowDialog("ConfirmationDialog", dialogParameter, null);
            }
        }
        /// <summary>
        /// Resets every filter, sort flag and check mark. Each filter setter flips IsRefresh, while
        /// the sort setters do not flip it.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            PurchaseOrderNumber = null;
            VendorName = null;

            // Assigning null discards the collections; the lazy getters return fresh empty ones on
            // the next read.
            SelectedPurchaseTypeCodes = null;
            SelectedPurchaseStatuses = null;
            // Clears the check state on both code lists in one pass, so no drop-down item stays
            // ticked.
            foreach (var code in PurchaseTypeCodes.ListOfCodes.Concat(PurchaseStatusCodes.ListOfCodes))
                code.IsSelected = false;

            PurchaseType = null;
            PurchaseStatus = null;
            
            OrderedDate = null;
            OrderedDateFrom = null;
            OrderedDateTo = null;
            
            SortByDescPurchaseOrderNumber = null;
            SortByDescVendorName = null;
            SortByDescPurchaseType = null;
            SortByDescPurchaseStatus = null;
            SortByDescOrderedDate = null;

            // Returns to the first page and marks the view as having no pending changes.
            PageNumber = 1;
            IsChanged = false;
        }

        /// <summary>
        /// Loads one page using the current filters and sort flags. The service writes the total
        /// and filtered row counts back through the ref arguments.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            base.EntityList = new ObservableCollection<PurchaseOrder>(
                _service.GetPurchaseOrdersByFilter(_pageNumber, _pageRowCount,
                PurchaseOrderNumber, VendorName,
                SelectedPurchaseTypeCodes, SelectedPurchaseStatuses,
                OrderedDateFrom, OrderedDateTo,
                SortByDescPurchaseOrderNumber, SortByDescVendorName,
                SortByDescPurchaseType, SortByDescPurchaseStatus, SortByDescOrderedDate,
                ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // Shows the unfiltered total in brackets, for example 42 rows gives "(42)".
            base.NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";

            // Picks a selection only when the page has rows and nothing is selected; an existing
            // selection is kept.
            if (_entityList.Count >= 1 && _selectedEntity == null)
                if (this._updatedID == 0)
                {
                    base.SelectedEntity = _entityList[0];
                }
                else
                {
                    // The order recorded in _updatedID is selected if it is on this page;
                    // otherwise the selection stays null.
                    var selectedEntity = _entityList.Where(x => x.PurchaseOrderID == _updatedID).FirstOrDefault();

                    base.SelectedEntity = selectedEntity;

                    // Cleared after use, so a later reload falls back to selecting the first row.
                    _updatedID = 0;
                }
        }

        #region IPageControlContract Members
        /// <summary>
        /// Gives the pager the filtered row count from the latest GetEntitiesByFilter call, which
        /// sets the number of pages.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows; //서비스를 호출하지 않고 조회된 _numberOfRows를 직접 전달
        }
        
        /// <summary>
        /// Called by the pager to move between pages. It stores the new paging values first,
        /// because GetEntitiesByFilter reads the fields and not the arguments.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;

            GetEntitiesByFilter();

            var rows = base.EntityList.ToList();
            // Returns a separate list of the page's orders typed as object, so the pager receives
            // a copy rather than EntityList itself.
            return rows.Cast<object>().ToList<object>();
        }
        #endregion

        #region INavigationAware Members
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var userPermission = navigationContext.Parameters.GetValue<string>("Permission");
        }
        /// <summary>
        /// Returning true makes Prism reuse this existing instance for every navigation to the
        /// view, so filters and paging survive navigation.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
