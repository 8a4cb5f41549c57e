/*
 * Drives the sales order list: filter properties, per-column sort directions and paging all feed
 * GetEntitiesByFilter, which queries the service and picks a selected row. Each filter setter
 * flips IsRefresh, and the sort commands flip it once after setting all directions. On first load
 * it registers the details view and navigates it with "Show", the selected ID and this instance's
 * hash code, and every later selection change navigates the same way. Opening a row or starting a
 * new order shows the details dialog, and closing it re-queries. SalesOrderUpdatedEvent is
 * subscribed, and the update state it leaves in _status and _updatedID shapes the next navigation
 * and selection.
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
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// The sales order list screen. Each filter change re-runs the paged query, the selected row
    /// is shown in the SalesOrderDetails region, and a row is opened or a new order entered in the
    /// SalesOrderDetailsDialog.
    /// </summary>
    public class SalesOrderListViewModel : ListViewModelBase<SalesOrder, ISalesOrderService>, IPageControlContract, INavigationAware
    {
        #region 명령
        public DelegateCommand<object> SelectSalesTypeCommand { get; private set; }
        public DelegateCommand<object> SelectSalesStatusCommand { get; private set; }
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }
        #endregion

        #region 멤버 변수
        private string _salesOrderNumber;
        private string _customerName;
        private ObservableCollection<Code> _selectedSalesTypes;
        private ObservableCollection<Code> _selectedSalesStatuses;
        private string _displayTextSalesType;
        private string _displayTextSalesStatus;
        private DateTime? _orderedDateFrom;
        private DateTime? _orderedDateTo;
        /// <summary>
        /// Null means the column is unsorted, true descending, false ascending; only Sort sets
        /// these.
        /// </summary>
        private bool? _sortByDescSalesOrderNumber;
        private bool? _sortByDescCustomerName;
        private bool? _sortByDescSalesType;
        private bool? _sortByDescSalesStatus;
        private bool? _sortByDescOrderedDate;
        /// <summary>
        /// Their codes' IsSelected flags carry the check state, and OnClearFilter and OnRefresh
        /// reset them.
        /// </summary>
        private SalesTypeCodes _salesTypeCodes;
        private SalesStatusCodes _salesStatusCodes;
        private IDialogService _dialogService;
        /// <summary>
        /// Token of the latest details dialog; each ShowDetailsDialog call overwrites it.
        /// </summary>
        private WindowToken _token;
        #endregion

        #region 생성자
        public SalesOrderListViewModel(IEventAggregator eventAggregator, ISalesOrderService salesOrderService, IRegionManager regionManager, ILoginUser loginUser,
            SalesTypeCodes salesTypeCodes, SalesStatusCodes salesStatusCodes, IDialogService dialogService)
            : base(eventAggregator, salesOrderService, regionManager, loginUser)
        {
            _salesTypeCodes = salesTypeCodes;
            _salesStatusCodes = salesStatusCodes;
            _dialogService = dialogService;
            // A parameter that is not a Code becomes null, so the selection is unchanged and only
            // the display text is rebuilt.
            SelectSalesTypeCommand = new DelegateCommand<object>(p => DisplayTextSalesType = Select(p as Code, SelectedSalesTypes));
            SelectSalesStatusCommand = new DelegateCommand<object>(p => DisplayTextSalesStatus = Select(p as Code, SelectedSalesStatuses));
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(column => Sort(column, true));
            SortByAscCommand = new DelegateCommand<string>(column => Sort(column, false));
            // First page of 20 rows until the pager calls GetRecordsBy.
            _pageNumber = 1;
            _pageRowCount = 20;

            // The details view publishes this event after saving or cancelling an order, with the
            // hash code it received in the "HashCode" navigation parameter.
            eventAggregator.GetEvent<SalesOrderUpdatedEvent>().Subscribe(OnUpdate);

            _title = (string)Application.Current.Resources["Title.SalesOrder"];
        }
        #endregion

        #region 프로퍼티
        public string SalesOrderNumber
        {
            get { return _salesOrderNumber; }
            // IsRefresh is flipped, not set, so its value differs after every assignment, even one
            // that SetProperty found unchanged.
            set { SetProperty(ref _salesOrderNumber, value); IsRefresh = !IsRefresh; }
        }
        public string CustomerName
        {
            get { return _customerName; }
            set { SetProperty(ref _customerName, value); IsRefresh = !IsRefresh; }
        }
        public ObservableCollection<Code> SelectedSalesTypes
        {
            // Created on demand, so after OnRefresh assigns null the next read gives a new empty
            // collection and the query never gets null.
            get { return _selectedSalesTypes ?? (_selectedSalesTypes = new ObservableCollection<Code>()); }
            set { SetProperty(ref _selectedSalesTypes, value); IsRefresh = !IsRefresh; }
        }
        public ObservableCollection<Code> SelectedSalesStatuses
        {
            get { return _selectedSalesStatuses ?? (_selectedSalesStatuses = new ObservableCollection<Code>()); }
            set { SetProperty(ref _selectedSalesStatuses, value); IsRefresh = !IsRefresh; }
        }
        public string DisplayTextSalesType
        {
            get { return _displayTextSalesType; }
            set { SetProperty(ref _displayTextSalesType, value); IsRefresh = !IsRefresh; }
        }
        public string DisplayTextSalesStatus
        {
            get { return _displayTextSalesStatus; }
            set { SetProperty(ref _displayTextSalesStatus, value); IsRefresh = !IsRefresh; }
        }
        public DateTime? OrderedDateFrom
        {
            get { return _orderedDateFrom; }
            set { SetProperty(ref _orderedDateFrom, value); IsRefresh = !IsRefresh; }
        }
        public DateTime? OrderedDateTo
        {
            get { return _orderedDateTo; }
            set { SetProperty(ref _orderedDateTo, value); IsRefresh = !IsRefresh; }
        }
        public bool? SortByDescSalesOrderNumber
        {
            get { return _sortByDescSalesOrderNumber; }
            // Sort setters do not flip IsRefresh; Sort flips it once after setting all five.
            set { SetProperty(ref _sortByDescSalesOrderNumber, value); }
        }
        public bool? SortByDescCustomerName
        {
            get { return _sortByDescCustomerName; }
            set { SetProperty(ref _sortByDescCustomerName, value); }
        }
        public bool? SortByDescSalesType
        {
            get { return _sortByDescSalesType; }
            set { SetProperty(ref _sortByDescSalesType, value); }
        }
        public bool? SortByDescSalesStatus
        {
            get { return _sortByDescSalesStatus; }
            set { SetProperty(ref _sortByDescSalesStatus, value); }
        }
        public bool? SortByDescOrderedDate
        {
            get { return _sortByDescOrderedDate; }
            set { SetProperty(ref _sortByDescOrderedDate, value); }
        }
        /// <summary>
        /// Read-only; the same instances are reset by OnClearFilter and OnRefresh.
        /// </summary>
        public SalesTypeCodes SalesTypeCodes
        {
            get { return _salesTypeCodes; }
        }
        public SalesStatusCodes SalesStatusCodes
        {
            get { return _salesStatusCodes; }
        }
        #endregion

        #region 명령구현
        protected sealed override void OnLoad()
        {
            // The details view is registered and shown once, when the list is first loaded.
            if (_entityList.Count == 0)
            {
                // The query runs before navigating, so the first row can already be chosen as the
                // selection.
                _regionManager.RegisterViewWithRegion("SalesOrderDetails", typeof(SalesOrderDetails));

                GetEntitiesByFilter();
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");
                // EntityCount 0 makes the details view set Nothing instead of reading an order.
                if (_entityList.Count == 0)
                    navigationParameters.Add("EntityCount", 0);
                else
                {
                    // GetEntitiesByFilter has just selected the first row, since no row was
                    // selected before.
                    navigationParameters.Add("SalesOrderID", _selectedEntity.SalesOrderID);
                    navigationParameters.Add("EntityCount", 1);
                }
                // RuntimeHelpers.GetHashCode gives the identity hash, which no GetHashCode
                // override changes; the details view stores it and sends it back in
                // SalesOrderUpdatedEvent.
                navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("SalesOrderDetails", "SalesOrderDetails", selectionNavigationCallback, navigationParameters);
            }
        }

        /// <summary>
        /// The check box of a code adds it to or removes it from the selection; the codes'
        /// descriptions, comma separated, become the filter's display text, whose setter searches.
        /// </summary>
        private static string Select(Code code, ObservableCollection<Code> selection)
        {
            // A null code leaves the selection unchanged and only rebuilds the text.
            if (code != null)
            {
                if (code.IsSelected)
                    selection.Add(code);
                else
                    selection.Remove(code);
            }
            // For selected codes with descriptions "A" and "B" the text is "A,B"; with none it is
            // "".
            return string.Join(",", selection.Select(c => c.CodeDescription));
        }

        private void OnClearFilter(string commandParameter)
        {
            // An unknown parameter clears nothing but still reaches the final IsRefresh flip.
            switch (commandParameter)
            {
                case "SalesOrderNumber":
                    SalesOrderNumber = "";
                    break;
                case "CustomerName":
                    CustomerName = "";
                    break;
                case "SalesType":
                    // Clear bypasses the setter, and the IsSelected reset unticks the code check
                    // boxes; the display text setter below then flips IsRefresh.
                    SelectedSalesTypes.Clear();
                    foreach (var code in _salesTypeCodes.ListOfCodes)
                        code.IsSelected = false;
                    DisplayTextSalesType = "";
                    break;
                case "SalesStatus":
                    SelectedSalesStatuses.Clear();
                    foreach (var code in _salesStatusCodes.ListOfCodes)
                        code.IsSelected = false;
                    DisplayTextSalesStatus = "";
                    break;
                case "OrderedDate":
                    // Both date bounds are cleared together.
                    OrderedDateFrom = null;
                    OrderedDateTo = null;
                    break;
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Exactly one column carries a sort direction afterwards (true descending, false
        /// ascending); the others are unsorted.
        /// </summary>
        private void Sort(string column, bool descending)
        {
            // Sort("CustomerName", true) leaves SortByDescCustomerName true and the other four
            // null; a column matching none of the five names, as OnRefresh passes, leaves all five
            // null.
            SortByDescSalesOrderNumber = column == "SalesOrderNumber" ? descending : (bool?)null;
            SortByDescCustomerName = column == "CustomerName" ? descending : (bool?)null;
            SortByDescSalesType = column == "SalesType" ? descending : (bool?)null;
            SortByDescSalesStatus = column == "SalesStatus" ? descending : (bool?)null;
            SortByDescOrderedDate = column == "OrderedDate" ? descending : (bool?)null;
            // One flip for the whole change, after all five directions are set.
            IsRefresh = !IsRefresh;
        }

        protected sealed override void OnSelectionChanged()
        {
            // A non-empty _status (set by an update event) skips one navigation: the details
            // already show the record.
            if (_selectedEntity != null && _status == "")
            {
                // Same parameters as the first load, with EntityCount 1 because a row is selected.
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");
                navigationParameters.Add("EntityCount", 1);
                navigationParameters.Add("SalesOrderID", _selectedEntity.SalesOrderID);
                navigationParameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("SalesOrderDetails", "SalesOrderDetails", selectionNavigationCallback, navigationParameters);
            }

            // Cleared so that the next selection change navigates again.
            if (_status != "")
                _status = "";
        }

        protected sealed override void OnSelectItem()
        {
            // With no selected row nothing opens.
            if (_selectedEntity != null)
                ShowDetailsDialog(_selectedEntity.SalesOrderID, Mode.Edit);
        }

        protected sealed override void OnNew()
        {
            // ID 0 with Mode.New makes the dialog's OnLoad build an empty order instead of reading
            // one.
            ShowDetailsDialog(0, Mode.New);
        }

        /// <summary>
        /// The list is queried again whenever the dialog closes.
        /// </summary>
        private void ShowDetailsDialog(int salesOrderID, Mode mode)
        {
            var parameters = new DialogParameters();
            parameters.Add("SalesOrderID", salesOrderID);
            parameters.Add("mode", mode);

            // GetEntitiesByFilter keeps a non-null selection, so the re-query does not move the
            // selected row.
            _token = _dialogService.ShowManaged("SalesOrderDetailsDialog", parameters, r => GetEntitiesByFilter(), "CustomDialogWindow");
            _dialogService.Activate(_token);
        }

        /// <summary>
        /// Deletes the selected orders after a confirmation. An order that has inventory
        /// transactions cannot be deleted; then none is and the user is told so.
        /// </summary>
        protected sealed override void OnDelete()
        {
            var dialogParameter = new DialogParameters();
            // With nothing ticked the user is told so and no confirmation is asked.
            if (!_entityList.Any(e => e.IsSelected))
            {
                dialogParameter.Add("Message", (string)Application.Current.Resources["Information.NotExistDelete"]);
                _dialogService.ShowDialog("InformationDialog", dialogParameter, null);
                return;
            }

            dialogParameter.Add("Message", (string)Application.Current.Resources["Question.DeletionConfirmationForSelections"]);
            _dialogService.ShowDialog("ConfirmationDialog", dialogParameter, r =>
            {
                // Any result other than OK leaves the list unchanged.
                if (r.Result != ButtonResult.OK)
                    return;

                // A return of 0 means nothing was deleted and only the message is shown.
                if (_service.DeleteSalesOrders(_entityList) == 0)
                {
                    var failureDialogParameter = new DialogParameters();
                    failureDialogParameter.Add("Message", (string)Application.Current.Resources["Information.ImpossibleDelete"]);
                    _dialogService.ShowDialog("InformationDialog", failureDialogParameter, null);
                }
                else
                {
                    // Clearing the selection lets GetEntitiesByFilter pick the first row again.
                    base.SelectedEntity = null;
                    GetEntitiesByFilter();
                }
            });
        }

        protected sealed override void OnRefresh()
        {
            // Each of these setters flips IsRefresh itself.
            SalesOrderNumber = null;
            CustomerName = null;
            // Null assignments are replaced by new empty collections on the next read.
            SelectedSalesTypes = null;
            SelectedSalesStatuses = null;
            // Concat resets the check state of both code lists in one pass.
            foreach (var code in _salesTypeCodes.ListOfCodes.Concat(_salesStatusCodes.ListOfCodes))
                code.IsSelected = false;
            DisplayTextSalesType = null;
            DisplayTextSalesStatus = null;
            OrderedDateFrom = null;
            OrderedDateTo = null;
            // A null column leaves no sort direction set.
            Sort(null, false);

            // Back to the first page.
            PageNumber = 1;
            IsChanged = false;
        }

        protected sealed override void GetEntitiesByFilter()
        {
            // All filters, sort directions and the paging values go to the service, which fills
            // the total and filtered row counts through ref.
            base.EntityList = _service.GetSalesOrdersByFilter(_pageNumber, _pageRowCount,
                SalesOrderNumber, CustomerName, SelectedSalesTypes, SelectedSalesStatuses, OrderedDateFrom, OrderedDateTo,
                SortByDescSalesOrderNumber, SortByDescCustomerName, SortByDescSalesType, SortByDescSalesStatus, SortByDescOrderedDate,
                ref _numberOfTotalRows, ref _numberOfFilteredRows);
            // The header shows the total count, for example "(135)", while the pager uses the
            // filtered count from GetTotalCount.
            base.NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";

            // A record named by an update event is selected in preference to the first row.
            if (_entityList.Count >= 1 && _selectedEntity == null)
            {
                // _updatedID 0 means no update is pending, so the first row is taken.
                if (_updatedID == 0)
                    base.SelectedEntity = _entityList[0];
                else
                {
                    // Null when the updated order is not among the rows returned; _updatedID is
                    // reset so it applies only once.
                    base.SelectedEntity = _entityList.FirstOrDefault(x => x.SalesOrderID == _updatedID);
                    _updatedID = 0;
                }
            }
        }
        #endregion

        #region IPageControlContract Members
        public uint GetTotalCount()
        {
            // The filtered count, so the pager spans only rows that match the filters.
            return _numberOfFilteredRows;
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // The pager's page and size replace the constructor's values for every later query;
            // filterTag is not used.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            return base.EntityList.Cast<object>().ToList();
        }
        #endregion

        #region INavigationAware Members
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses the existing instance for navigation to this view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
