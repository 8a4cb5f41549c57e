/*
 * Backs a paged, filterable and sortable list of estimates. Each filter property's setter flips
 * IsRefresh, and the sort commands set one sort column to true for descending or false for
 * ascending. GetEntitiesByFilter sends the page, the filters and the sort flags to
 * IEstimateService.GetEstimatesByFilter and replaces EntityList with the result. Status filtering
 * uses Code objects: their IsSelected flag decides whether OnSelectEstimateStatus adds them to or
 * removes them from EstimateStatuses. GetRecordsBy and GetTotalCount share the paging state with a
 * page control, detail dialogs reload the list from their callback, and OnRefresh resets every
 * filter and sort before reloading from page 1.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class EstimateListViewModel : ListViewModelBase<Estimate, IEstimateService>, IPageControlContract
    {
        /// <summary>
        /// Injected lookup lists exposed for binding; ListOfCodes on the status codes holds the
        /// Code items whose IsSelected flags OnClearFilter and OnRefresh reset.
        /// </summary>
        private Currencies _currencies;
        private EstimateStatusCodes _estimateStatusCodes;

        public DelegateCommand<object> SelectEstimateStatusCommand { get; private set; }
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }

        public EstimateListViewModel(IEventAggregator eventAggregator, IEstimateService estimateService, IRegionManager regionManager,
            ILoginUser loginUser, EstimateStatusCodes estimateStatusCodes, Currencies currencies, IDialogService dialogService)
            : base(eventAggregator, estimateService, regionManager, loginUser)
        {
            _regionManager = regionManager;
            _estimateStatusCodes = estimateStatusCodes;
            _currencies = currencies;
            // Each command routes to a handler that identifies the column by its string parameter;
            // a parameter matching no case changes no filter or sort, but the handler still flips
            // IsRefresh.
            SelectEstimateStatusCommand = new DelegateCommand<object>(OnSelectEstimateStatus);
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            _dialogService = dialogService;

            // Paging starts on the first page with this initial row count; GetRecordsBy later
            // overwrites both values with what the page control asks for.
            _pageNumber = 1;
            _pageRowCount = 2;

            // Reacts to SalesOrderUpdatedEvent through the base class's OnUpdate handler.
            eventAggregator.GetEvent<SalesOrderUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.EstimateList"];
        }

        public Currencies Currencies { get { return _currencies; } set { SetProperty(ref _currencies, value); } }
        public EstimateStatusCodes EstimateStatusCodes { get { return _estimateStatusCodes; } set { SetProperty(ref _estimateStatusCodes, value); } }

        /// <summary>
        /// Filter setters flip IsRefresh after SetProperty even when the new value equals the old
        /// one, so every assignment toggles it.
        /// </summary>
        string _estimateID;
        public string EstimateID
        {
            get { return _estimateID; }
            set { SetProperty(ref _estimateID, value); IsRefresh = !IsRefresh; }
        }
        string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set { SetProperty(ref _customerName, value); IsRefresh = !IsRefresh; }
        }
        DateTime? _estimateDateFrom;
        public DateTime? EstimateDateFrom
        {
            get { return _estimateDateFrom; }
            set { SetProperty(ref _estimateDateFrom, value); IsRefresh = !IsRefresh; }
        }
        DateTime? _estimateDateTo;
        public DateTime? EstimateDateTo
        {
            get { return _estimateDateTo; }
            set { SetProperty(ref _estimateDateTo, value); IsRefresh = !IsRefresh; }
        }
        Currency _currency;
        public Currency Currency
        {
            get { return _currency; }
            set { SetProperty(ref _currency, value); IsRefresh = !IsRefresh; }
        }
        /// <summary>
        /// The getter creates an empty collection on demand, so callers such as
        /// OnSelectEstimateStatus and GetEntitiesByFilter never see null, even after OnRefresh
        /// assigns null.
        /// </summary>
        ObservableCollection<Code> _estimateStatuses;
        public ObservableCollection<Code> EstimateStatuses
        {
            get
            {
                if (_estimateStatuses == null)
                    _estimateStatuses = new ObservableCollection<Code>();
                return _estimateStatuses;
            }
            set
            {
                SetProperty(ref _estimateStatuses, value);
                IsRefresh = !IsRefresh;
            }
        }
        string _displayTextEstimateStatus;
        public string DisplayTextEstimateStatus
        {
            get { return _displayTextEstimateStatus; }
            set { SetProperty(ref _displayTextEstimateStatus, value); IsRefresh = !IsRefresh; }
        }
        /// <summary>
        /// Sort flags are three-state: true means descending, false ascending, null not sorted on
        /// this column. Unlike the filters, these setters leave IsRefresh alone; the sort commands
        /// flip it once after assigning all eight.
        /// </summary>
        bool? _sortEstimateID;
        public bool? SortEstimateID
        {
            get { return _sortEstimateID; }
            set { SetProperty(ref _sortEstimateID, value); }
        }
        bool? _sortCustomerName;
        public bool? SortCustomerName
        {
            get { return _sortCustomerName; }
            set { SetProperty(ref _sortCustomerName, value); }
        }
        bool? _sortEstimateDate;
        public bool? SortEstimateDate
        {
            get { return _sortEstimateDate; }
            set { SetProperty(ref _sortEstimateDate, value); }
        }
        bool? _sortCurrency;
        public bool? SortCurrency
        {
            get { return _sortCurrency; }
            set { SetProperty(ref _sortCurrency, value); }
        }
        bool? _sortSupplyPrice;
        public bool? SortSupplyPrice
        {
            get { return _sortSupplyPrice; }
            set { SetProperty(ref _sortSupplyPrice, value); }
        }
        bool? _sortVat;
        public bool? SortVat
        {
            get { return _sortVat; }
            set { SetProperty(ref _sortVat, value); }
        }
        bool? _sortTotalPrice;
        public bool? SortTotalPrice
        {
            get { return _sortTotalPrice; }
            set { SetProperty(ref _sortTotalPrice, value); }
        }
        bool? _sortEstimateStatus;
        public bool? SortEstimateStatus
        {
            get { return _sortEstimateStatus; }
            set { SetProperty(ref _sortEstimateStatus, value); }
        }
        protected sealed override void OnLoad()
        {
            // Default window is the last seven days including the time of day. For example, at
            // 14:00 on the 10th the range runs from 14:00 on the 3rd to 14:00 on the 10th.
            EstimateDateFrom = DateTime.Now.AddDays(-7);
            EstimateDateTo = DateTime.Now;
        }
        void OnSelectEstimateStatus(object commandParameter)
        {
            // The parameter is a Code whose IsSelected has already been set by the view, so the
            // flag tells which way the user toggled it.
            if (commandParameter != null)
            {
                Code code = commandParameter as Code;
                if (code.IsSelected)
                {
                    EstimateStatuses.Add(code);
                }
                else
                {
                    EstimateStatuses.Remove(code);
                }
                // Rebuilds the display text from the whole list in selection order rather than
                // editing it. Selecting A then B gives "A,B"; removing every status leaves an
                // empty string, because TrimEnd strips the lone trailing comma.
                StringBuilder sb = new StringBuilder();
                foreach (var c in EstimateStatuses)
                {
                    sb.Append(c.CodeDescription);
                    sb.Append(',');
                }
                DisplayTextEstimateStatus = sb.ToString().TrimEnd(',');
            }
        }
        void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "EstimateID":
                    EstimateID = null;
                    break;
                case "CustomerName":
                    CustomerName = null;
                    break;
                case "EstimateDate":
                    (EstimateDateFrom, EstimateDateTo) = (DateTime.Now.AddDays(-7), DateTime.Now);
                    break;
                case "Currency":
                    Currency = null;
                    break;
                case "EstimateStatus":
                    // Clearing the list alone would leave the codes ticked in the view, so each
                    // code's IsSelected flag is also reset to keep both in step.
                    EstimateStatuses.Clear();
                    foreach (var c in EstimateStatusCodes.ListOfCodes)
                    {
                        c.IsSelected = false;
                    }
                    DisplayTextEstimateStatus = "";
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        void OnSortByDesc(string commandParameter)
        {
            // Each case writes all eight flags in one tuple assignment, so choosing a column also
            // clears the sort on every other column. For example, "Vat" yields only SortVat =
            // true.
            switch (commandParameter)
            {
                case "EstimateID":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (true, null, null, null, null, null, null, null);
                    break;
                case "CustomerName":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, true, null, null, null, null, null, null);
                    break;
                case "EstimateDate":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, true, null, null, null, null, null);
                    break;
                case "Currency":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, true, null, null, null, null);
                    break;
                case "SupplyPrice":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, true, null, null, null);
                    break;
                case "Vat":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, true, null, null);
                    break;
                case "TotalPrice":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, null, true, null);
                    break;
                case "EstimateStatus":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, null, null, true);
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        void OnSortByAsc(string commandParameter)
        {
            // Mirrors OnSortByDesc with false in place of true, so at most one column carries an
            // ascending sort after a matched case.
            switch (commandParameter)
            {
                case "EstimateID":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (false, null, null, null, null, null, null, null);
                    break;
                case "CustomerName":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, false, null, null, null, null, null, null);
                    break;
                case "EstimateDate":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, false, null, null, null, null, null);
                    break;
                case "Currency":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, false, null, null, null, null);
                    break;
                case "SupplyPrice":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, false, null, null, null);
                    break;
                case "Vat":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, false, null, null);
                    break;
                case "TotalPrice":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, null, false, null);
                    break;
                case "EstimateStatus":
                    (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, null, null, false);
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e) { }
        #region dialog
        IDialogService _dialogService;
        protected sealed override void OnSelectItem()
        {
            // Opens the detail dialog for the selected estimate in update mode. The callback
            // ignores the dialog result and re-queries with the current filters and page, so edits
            // show up in the list. The token is stored first because Activate needs it.
            _token = _dialogService.ShowManaged("EstimateDetailsDialog", new DialogParameters
            {
                { "EstimateID", _selectedEntity.EstimateID },
                { "mode", Mode.Update }

            }, r =>
            {
                GetEntitiesByFilter();
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }
        protected sealed override void OnNew()
        {
            // EstimateID 0 together with Mode.New asks the dialog for a blank estimate; after it
            // closes, the list is reloaded the same way as in OnSelectItem.
            _token = _dialogService.ShowManaged("EstimateDetailsDialog", new DialogParameters
            {
                { "EstimateID", 0 },
                { "mode", Mode.New }

            }, r =>
            {
                GetEntitiesByFilter();
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }
        protected sealed override void OnDelete() { }
        WindowToken _token;
        #endregion
        protected sealed override void OnRefresh()
        {
            // Clears every filter through its setter, returns the date range to the default window
            // and then removes all sorting, so the reload below runs with a fully reset query.
            EstimateID = null;
            CustomerName = null;
            (EstimateDateFrom, EstimateDateTo) = (DateTime.Now.AddDays(-7), DateTime.Now);
            Currency = null;
            // Assigning null here drops the selected status list; the getter hands back a fresh
            // empty collection afterwards. The IsSelected flags on EstimateStatusCodes are
            // cleared as well.
            EstimateStatuses = null;
            foreach (var c in EstimateStatusCodes.ListOfCodes)
            {
                c.IsSelected = false;
            }
            DisplayTextEstimateStatus = null;
            (SortEstimateID, SortCustomerName, SortEstimateDate, SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus) = (null, null, null, null, null, null, null, null);
            // Goes back to the first page before reloading so the reset query does not land on a
            // page past the end of the new results.
            PageNumber = 1;
            IsChanged = false;
            GetEntitiesByFilter();
        }

        protected sealed override void GetEntitiesByFilter()
        {
            // Currency?.CurrencyID passes null when no currency is chosen. The service fills the
            // total and filtered row counts through the ref parameters, and a fresh collection
            // replaces EntityList rather than editing it in place.
            EntityList = new ObservableCollection<Estimate>(_service.GetEstimatesByFilter(_pageNumber, _pageRowCount,
                EstimateID, CustomerName, EstimateDateFrom, EstimateDateTo, Currency?.CurrencyID, EstimateStatuses, SortEstimateID, SortCustomerName, SortEstimateDate, 
                SortCurrency, SortSupplyPrice, SortVat, SortTotalPrice, SortEstimateStatus, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // Shows the unfiltered total in parentheses; a total of 42 becomes "(42)".
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
            // Auto-selection only happens when the page has rows and nothing is selected yet. The
            // else below pairs with the inner if: with no pending _updatedID the first row is
            // chosen; otherwise the row with that ID is chosen, or null if it is not on this page.
            if (_entityList.Count >= 1 && _selectedEntity == null)
                if (_updatedID == 0)
                {
                    SelectedEntity = _entityList[0];
                }
                else
                {
                    var selectedEntity = _entityList.Where(x => x.EstimateID == _updatedID).FirstOrDefault();
                    SelectedEntity = selectedEntity;
                    // The pending ID is reset after one use, so later reloads fall back to
                    // selecting the first row.
                    _updatedID = 0;
                }
            
        }

        /// <summary>
        /// Returns the filtered count rather than the overall total, so the page control sizes its
        /// pages against the rows the current filters match.
        /// </summary>
        public uint GetTotalCount() { return _numberOfFilteredRows; }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // Stores the requested page and size in the shared paging fields before querying,
            // because GetEntitiesByFilter reads those fields and not its parameters.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            // Returns a copy of the loaded page as objects, so the caller's list does not share a
            // reference with EntityList.
            var res = EntityList.ToList();
            return res.ToList<object>();
        }
    }
}
