/*
 * Runs one sales order as a modal Prism dialog on top of the details pane's order handling.
 * OnDialogOpened stores the mode and order ID, and the view's Loaded command then runs OnLoad,
 * which fills WoodPatterns and either builds a new order or reads the stored one. The SetEntity
 * override adds filtered views over contacts and shipping infos, and their add and delete follow
 * the same rule as lines: an unsaved record is removed, a stored one is marked Delete and hidden.
 * Each line change looks up that line's process attribute and wood pattern. Once a save gives the
 * order an ID, mode becomes Edit and the picking list, packing slip and sales issue commands work.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Dialog for one sales order, new (mode New) or read by "SalesOrderID" (mode Edit). Besides
    /// what the details pane shows, it picks the customer, keeps the order's contacts and shipping
    /// infos, and gives each line a wood pattern, label text and notes (its process attribute).
    /// A saved order opens its picking list, packing slip and sales issue dialogs.
    /// </summary>
    public class SalesOrderDetailsDialogViewModel : SalesOrderDetailsViewModel, IDialogAware
    {
        #region 멤버 변수
        /// <summary>
        /// Created on first read of CloseDialogCommand.
        /// </summary>
        private DelegateCommand<string> _closeDialogCommand;
        /// <summary>
        /// Read only by SearchWoodPatterns.
        /// </summary>
        private IWoodPatternService _woodPatternService;
        /// <summary>
        /// Set in OnDialogOpened and read by OnLoad only in Edit mode.
        /// </summary>
        private int _salesOrderID;
        private string _title;
        private ICollectionView _salesContactCollection;
        private ICollectionView _shippingInfoCollection;
        private ObservableCollection<WoodPattern> _woodPatterns;
        /// <summary>
        /// Starts non-null so the first search, run by OnLoad before any typing, has a text to
        /// pass.
        /// </summary>
        private string _searchWoodPatternText = "";
        /// <summary>
        /// OnSelectedSalesLineChanged writes this field directly, so showing a line's pattern skips
        /// the setter's attribute creation.
        /// </summary>
        private WoodPattern _selectedWoodPattern;
        /// <summary>
        /// The selected line's attribute that is not marked Delete, or null when the line has none.
        /// </summary>
        private SalesLineProcessAttribute _selectedProcessAttribute;
        /// <summary>
        /// Holds the token of the latest order dialog; each ShowOrderDialog call overwrites it.
        /// </summary>
        private WindowToken _token;
        #endregion

        #region 생성자
        public SalesOrderDetailsDialogViewModel(ISalesOrderService salesOrderService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService,
            IProductService productService, IPriceService priceService, IWoodPatternService woodPatternService, Currencies currencies,
            SalesTypeCodes salesTypeCodes, SalesStatusCodes salesStatusCodes, CancelReasonCodes cancelReasonCodes, PaymentTermsCodes paymentTermsCodes,
            PaymentMethodCodes paymentMethodCodes, ItemTypeCodes itemTypeCodes, BackSheetTypeCodes backSheetTypeCodes, AdhesiveTypeCodes adhesiveTypeCodes,
            MaterialTypeCodes materialTypeCodes, CoatingTypeCodes coatingTypeCodes, PaperTubeTypeCodes paperTubeTypeCodes, EngravingTypeCodes engravingTypeCodes,
            PrintingResolutionCodes printingResolutionCodes, DotDensityCodes dotDensityCodes)
            : base(salesOrderService, loginUser, ea, dialogService, productService, priceService, currencies, salesTypeCodes, salesStatusCodes, cancelReasonCodes,
                  paymentTermsCodes, paymentMethodCodes, itemTypeCodes, backSheetTypeCodes, adhesiveTypeCodes, materialTypeCodes, coatingTypeCodes,
                  paperTubeTypeCodes, engravingTypeCodes, printingResolutionCodes, dotDensityCodes)
        {
            _woodPatternService = woodPatternService;

            LoadedCommand = new DelegateCommand(OnLoad);
            CustomerLookupCommand = new DelegateCommand<object>(OnCustomerLookup);
            // Contact and shipping rows start with Action Add, so DeleteFrom drops them outright
            // instead of marking them for deletion.
            AddSalesContactCommand = new DelegateCommand(() => AddTo(Entity.SalesContacts, new SalesContact { Action = ListAction.Add }, SalesContactCollection));
            DeleteSalesContactCommand = new DelegateCommand(() => DeleteFrom(Entity.SalesContacts, SalesContactCollection));
            AddShippingInfoCommand = new DelegateCommand(() => AddTo(Entity.ShippingInfos, new ShippingInfo { Action = ListAction.Add }, ShippingInfoCollection));
            DeleteShippingInfoCommand = new DelegateCommand(() => DeleteFrom(Entity.ShippingInfos, ShippingInfoCollection));
            SearchWoodPatternsCommand = new DelegateCommand(SearchWoodPatterns);
            // The picking list gets the order object itself plus Transaction.Load, the packing
            // slip the object, and the sales issue only the ID. ShowOrderDialog ignores all three
            // while the order is unsaved.
            PickingListCommand = new DelegateCommand(() => ShowOrderDialog("PickingListDialog", new DialogParameters { { "transaction", Transaction.Load }, { "SalesOrder", Entity } }));
            PackingSlipCommand = new DelegateCommand(() => ShowOrderDialog("PackingSlipDialog", new DialogParameters { { "SalesOrder", Entity } }));
            SalesIssueCommand = new DelegateCommand(() => ShowOrderDialog("SalesIssueDetailsDialog", new DialogParameters { { "SalesOrderID", Entity.SalesOrderID } }));
            Title = (string)Application.Current.Resources["Title.SalesOrder"];
        }
        #endregion

        #region 명령
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand<object> CustomerLookupCommand { get; private set; }
        public DelegateCommand AddSalesContactCommand { get; private set; }
        public DelegateCommand DeleteSalesContactCommand { get; private set; }
        public DelegateCommand AddShippingInfoCommand { get; private set; }
        public DelegateCommand DeleteShippingInfoCommand { get; private set; }
        public DelegateCommand SearchWoodPatternsCommand { get; private set; }
        public DelegateCommand PickingListCommand { get; private set; }
        public DelegateCommand PackingSlipCommand { get; private set; }
        public DelegateCommand SalesIssueCommand { get; private set; }
        #endregion

        #region 프로퍼티
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public ICollectionView SalesContactCollection
        {
            get { return _salesContactCollection; }
            set { SetProperty(ref _salesContactCollection, value); }
        }

        public ICollectionView ShippingInfoCollection
        {
            get { return _shippingInfoCollection; }
            set { SetProperty(ref _shippingInfoCollection, value); }
        }

        public ObservableCollection<WoodPattern> WoodPatterns
        {
            get { return _woodPatterns; }
            set { SetProperty(ref _woodPatterns, value); }
        }

        public string SearchWoodPatternText
        {
            get { return _searchWoodPatternText; }
            set { SetProperty(ref _searchWoodPatternText, value); }
        }

        /// <summary>
        /// The wood pattern of the selected line. Choosing one gives the line a process attribute
        /// when it has none.
        /// </summary>
        public WoodPattern SelectedWoodPattern
        {
            get { return _selectedWoodPattern; }
            set
            {
                // Ends when the value did not change, is null, or no line is selected, so clearing
                // the pattern never removes or empties an attribute.
                if (!SetProperty(ref _selectedWoodPattern, value) || value == null || SelectedSalesLine == null)
                    return;
                if (SelectedProcessAttribute == null)
                {
                    // The new attribute is tied to the selected line and added to the order's
                    // list, because that list is what Add and UpdateSalesOrder send.
                    SelectedProcessAttribute = new SalesLineProcessAttribute { Action = ListAction.Add, SalesLine = SelectedSalesLine };
                    Entity.SalesLineProcessAttributes.Add(SelectedProcessAttribute);
                }
                // Compares by ID, so the same pattern from a fresh search (another instance)
                // leaves the attribute untouched; for example, attribute pattern 7 and chosen
                // pattern 7 assign nothing.
                if (SelectedProcessAttribute.WoodPattern?.WoodPatternID != value.WoodPatternID)
                    SelectedProcessAttribute.WoodPattern = value;
            }
        }

        public SalesLineProcessAttribute SelectedProcessAttribute
        {
            get { return _selectedProcessAttribute; }
            set { SetProperty(ref _selectedProcessAttribute, value); }
        }
        #endregion

        #region 명령구현
        /// <summary>
        /// A new order starts editable, dated today, of the first sales type, in KRW.
        /// </summary>
        private void OnLoad()
        {
            // Runs first because SetEntity selects the first line, and OnSelectedSalesLineChanged
            // looks that line's pattern up in WoodPatterns.
            SearchWoodPatterns();
            if (_mode == Mode.New)
            {
                // Either FirstOrDefault gives null when there are no sales types or no currency
                // with code KRW.
                SetEntity(new SalesOrder
                {
                    OrderedDate = DateTime.Today,
                    SalesType = SalesTypes.ListOfCodes.FirstOrDefault(),
                    Currency = Currencies.ListOfCurrencies.FirstOrDefault(c => c.CurrencyCode == "KRW")
                });
                IsReadOnly = false;
                IsEnabled = true;
            }
            else
            {
                // A stored order opens read-only; the user must press Edit to change it.
                ShowSalesOrder(_salesOrderID);
                IsReadOnly = true;
                IsEnabled = false;
            }
            // Loading or building the order must not count as an unsaved edit.
            IsChanged = false;
        }

        private void SearchWoodPatterns()
        {
            uint numberOfTotalRows = 0, numberOfFilteredRows = 0;
            // The counts filled through ref are not used here.
            WoodPatterns = _woodPatternService.GetEntitesBySearchText(1, 0, SearchWoodPatternText, ref numberOfTotalRows, ref numberOfFilteredRows);
        }

        /// <summary>
        /// The chosen customer's payment terms and method fill those of the order that are empty.
        /// </summary>
        private void OnCustomerLookup(object parameter)
        {
            _dialogService.ShowDialog("CustomerLookupDialog", LookupPosition(parameter), r =>
            {
                if (r.Result != ButtonResult.OK)
                    return;
                // Replaces any customer chosen earlier.
                Entity.Customer = r.Parameters.GetValue<Customer>("SelectedCustomer");
                // Because of ??, terms already on the order are kept and only empty ones take the
                // customer's.
                Entity.PaymentTerms = Entity.PaymentTerms ?? PaymentTerms.ListOfCodes.FirstOrDefault(c => c.CodeID == Entity.Customer.PaymentTerms?.CodeID);
                Entity.PaymentMethod = Entity.PaymentMethod ?? PaymentMethods.ListOfCodes.FirstOrDefault(c => c.CodeID == Entity.Customer.PaymentMethod?.CodeID);
            });
        }

        private void AddTo<T>(ObservableCollection<T> records, T record, ICollectionView view)
        {
            // Marks the order changed and refreshes the view so its filter sees the new record.
            records.Add(record);
            IsChanged = true;
            view.Refresh();
        }

        /// <summary>
        /// A selected record never stored is dropped; a stored one is marked for deletion and
        /// hidden.
        /// </summary>
        private void DeleteFrom<T>(ObservableCollection<T> records, ICollectionView view) where T : DomainObject
        {
            // ToList copies the selected records first, so removing from records inside the loop
            // does not alter the sequence being enumerated.
            foreach (var record in records.Where(r => r.IsSelected).ToList())
            {
                if (record.Action == ListAction.Add)
                    records.Remove(record);
                else
                    record.Action = ListAction.Delete;
                // Set only when at least one record was selected.
                IsChanged = true;
            }
            // Re-runs the filter so records just marked Delete disappear.
            view.Refresh();
        }

        /// <summary>
        /// Opens a dialog of the saved order (picking list, packing slip, sales issue); when it
        /// closes the order is read again, so that its status and back orders show what was posted.
        /// </summary>
        private void ShowOrderDialog(string name, DialogParameters parameters)
        {
            // An unsaved order has nothing for these dialogs to read.
            if (Entity.SalesOrderID == 0)
                return;
            // The callback runs whatever the dialog's result is.
            _token = _dialogService.ShowManaged(name, parameters, r => ShowSalesOrder(Entity.SalesOrderID), "CustomDialogWindow");
            _dialogService.Activate(_token);
        }

        protected override void OnSave()
        {
            // The base save returns early when ChkSave fails; a new order then keeps ID 0 and the
            // mode stays New.
            base.OnSave();
            if (Entity.SalesOrderID != 0)
                _mode = Mode.Edit;
        }

        protected override void OnCancel()
        {
            // In New mode Cancel does nothing, so the unsaved order and its editable state remain.
            if (_mode == Mode.Edit)
                base.OnCancel();
        }
        #endregion

        #region 도움 메소드
        protected override void SetEntity(SalesOrder salesOrder)
        {
            // The base call already selects the first line, so OnSelectedSalesLineChanged runs
            // before the two views below exist.
            base.SetEntity(salesOrder);
            // GetDefaultView returns the collection's shared default view, so the filter applies
            // to every control bound to that collection.
            SalesContactCollection = CollectionViewSource.GetDefaultView(Entity.SalesContacts);
            SalesContactCollection.Filter = record => ((DomainObject)record).Action != ListAction.Delete;
            ShippingInfoCollection = CollectionViewSource.GetDefaultView(Entity.ShippingInfos);
            ShippingInfoCollection.Filter = record => ((DomainObject)record).Action != ListAction.Delete;
        }

        protected override void OnSelectedSalesLineChanged()
        {
            // Entity?. guards against a line change before any order is set; attributes marked
            // Delete are skipped.
            SelectedProcessAttribute = Entity?.SalesLineProcessAttributes.FirstOrDefault(a => a.SalesLine == SelectedSalesLine && a.Action != ListAction.Delete);
            // Null when the line has no attribute or its pattern is not among the current search
            // results.
            _selectedWoodPattern = WoodPatterns?.FirstOrDefault(w => w.WoodPatternID == SelectedProcessAttribute?.WoodPattern?.WoodPatternID);
            RaisePropertyChanged(nameof(SelectedWoodPattern));
        }
        #endregion

        #region IDialogAware
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// "true" closes with OK and returns the order as "SalesOrder", "false" with Cancel.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            // Any parameter other than "true" or "false", in any letter case, closes with None and
            // empty parameters.
            var buttonResult = ButtonResult.None;
            var result = new DialogParameters();
            if (parameter?.ToLower() == "true")
            {
                buttonResult = ButtonResult.OK;
                // The same order object is handed back, not a copy made here.
                result.Add("SalesOrder", _entity);
            }
            else if (parameter?.ToLower() == "false")
                buttonResult = ButtonResult.Cancel;

            RequestClose?.Invoke(new DialogResult(buttonResult, result));
        }

        public virtual bool CanCloseDialog()
        {
            // Closing is never refused here, even with unsaved edits.
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        /// <summary>
        /// OnLoad uses the mode and ID, so both are read before the view's Loaded command runs.
        /// </summary>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            // Read before OnLoad, which branches on the mode.
            _mode = parameters.GetValue<Mode>("mode");
            _salesOrderID = parameters.GetValue<int>("SalesOrderID");
        }
        #endregion
    }
}
