/*
 * Runs the purchase order detail screen. On navigation it switches between new, show, edit and
 * save states, and it lets the user edit order lines, pick vendors and products from dialogs
 * placed under the clicked control, recalculate totals, and persist the order through
 * IPurchaseOrderService. Navigation passes a Command and a HashCode. The hash is kept in _hashcode
 * and sent back with every PurchaseOrderUpdatedEvent that an insert, update or cancel publishes.
 * Lines already stored are soft-deleted by setting Action to DELETENEW and hidden by the line
 * view's filter, while lines still marked ADD are removed outright. Lines can only be added once a
 * vendor and an order date are set, and the product lookup relies on both to fetch a purchase
 * price.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Entity, _entity, _entityService, _loginUser, _eventAggregator, _hashcode and the IsReadOnly,
    /// IsEnabled, IsChanged and Nothing flags are not declared here and come from
    /// SelfEnableListDetailsViewModelBase. Because the class implements IConfirmNavigationRequest,
    /// Prism calls ConfirmNavigationRequest before it navigates away from this view.
    /// </summary>
    public class PurchaseOrderDetailsViewModel : SelfEnableListDetailsViewModelBase<PurchaseOrder, IPurchaseOrderService>,
                                                     INavigationAware, IConfirmNavigationRequest
    {
        #region Commands
        /// <summary>
        /// Runs GetVendorsByName, which searches with whatever SearchVendorText holds when the
        /// command fires.
        /// </summary>
        public DelegateCommand GetVendorsCommand { get; private set; }
        /// <summary>
        /// Both lookup commands expect their parameter to be the Control the dialog should open
        /// under, because the handlers cast it with "as Control" to read its position and Height.
        /// </summary>
        public DelegateCommand<object> VendorLookupCommand { get; private set; }
        public DelegateCommand<object> ProductLookupCommand { get; private set; }

        #endregion

        #region Fields

        private DelegateCommand<string> _closeDialogCommand;
        private IDialogService _dialogService;
        private PurchaseTypeCodes _purchaseTypeCodes;
        private PurchaseStatusCodes _purchaseStatusCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;
        private Currencies _currencies;
        private IVendorService _vendorService;
        private IPriceService _priceService;
        private Mode _mode;
        private int _purchaseOrderID;
        private string _title;
        /// <summary>
        /// Holds the token that ShowManaged returns for the purchase receipt dialog. Each click on
        /// the receipt button overwrites it.
        /// </summary>
        private WindowToken _token;

        /// <summary>
        /// OnPaymentMethodChanged sets this flag to true only for the Cash payment method.
        /// </summary>
        private bool _visibleBank = false;
        /// <summary>
        /// This flag is set to true only when the Show command loads an existing order.
        /// </summary>
        private bool _visiblePackingSlip = false;
        private ObservableCollection<Vendor> _vendorList;
        private ObservableCollection<Product> _productList;
        private bool _isEditingVendor = false;
        private Vendor _selectedVendor;
        private PurchaseOrderLine _selectedPurchaseOrderLine;

        #endregion

        #region Properties
        public PurchaseTypeCodes PurchaseTypes
        {
            get { return _purchaseTypeCodes; }
            set { SetProperty(ref _purchaseTypeCodes, value); }
        }

        public PurchaseStatusCodes PurchaseStatuses
        {
            get { return _purchaseStatusCodes; }
            set { SetProperty(ref _purchaseStatusCodes, value); }
        }

        public PaymentTermsCodes PaymentTerms
        {
            get { return _paymentTermsCodes; }
            set { SetProperty(ref _paymentTermsCodes, value); }
        }

        public PaymentMethodCodes PaymentMethods
        {
            get { return _paymentMethodCodes; }
            set { SetProperty(ref _paymentMethodCodes, value); }
        }
        public Currencies Currencies
        {
            get { return _currencies; }
            set { SetProperty(ref _currencies, value); }
        }
        public string Message { get; set; }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        public ObservableCollection<Vendor> VendorList
        {
            // The getter creates an empty list on first read without raising a change
            // notification, so bindings never see null. GetVendorsByName later replaces the whole
            // list through the setter.
            get { if (_vendorList == null) _vendorList = new ObservableCollection<Vendor>(); return _vendorList; }
            set { SetProperty(ref _vendorList, value); }
        }
        public ObservableCollection<Product> ProductList
        {
            get { if (_productList == null) _productList = new ObservableCollection<Product>(); return _productList; }
            set { SetProperty(ref _productList, value); }
        }
        public bool IsEditingVendor
        {
            get { return _isEditingVendor; }
            set { SetProperty(ref _isEditingVendor, value); }
        }

        private string _searchVendorText = "";
        public string SearchVendorText
        {
            get { return _searchVendorText; }
            set { SetProperty(ref _searchVendorText, value); }
        }

        private string _searchProductText = "";
        public string SearchProductText
        {
            get { return _searchProductText; }
            set { SetProperty(ref _searchProductText, value); }
        }

        public Vendor SelectedVendor
        {
            get => _selectedVendor;
            set
            {
                // IsEditingVendor is cleared after every assignment, even one with the same
                // vendor, because it runs whether or not SetProperty reports a change.
                SetProperty(ref _selectedVendor, value);
                IsEditingVendor = false;
            }
        }
        public PurchaseOrderLine SelectedPurchaseOrderLine
        {
            get => _selectedPurchaseOrderLine;
            set => SetProperty(ref _selectedPurchaseOrderLine, value);
        }

        private ICollectionView _purchaseContactCollection;
        public ICollectionView PurchaseContactCollection
        {
            get => _purchaseContactCollection;
            set => SetProperty(ref _purchaseContactCollection, value);
        }

        /// <summary>
        /// Hides contacts whose Action is DELETENEW. Any other object, including a
        /// non-PurchaseContact, is kept.
        /// </summary>
        private bool PurchaseContactFilter(object purchaseContact)
        {
            if ((purchaseContact is PurchaseContact purchaseContactEntity) && purchaseContactEntity.Action == ListAction.DELETENEW) return false;
            return true;
        }

        private ICollectionView _purchaseOrderLineCollection;
        public ICollectionView PurchaseOrderLineCollection
        {
            get => _purchaseOrderLineCollection;
            set => SetProperty(ref _purchaseOrderLineCollection, value);
        }

        /// <summary>
        /// OnDelete installs this as the line view's Filter. It hides only PurchaseOrderLine items
        /// marked DELETENEW, so soft-deleted lines disappear from the grid but stay in
        /// Entity.PurchaseOrderLine.
        /// </summary>
        private bool PurchaseOrderLineFilter(object purchaseOrderLine)
        {
            if ((purchaseOrderLine is PurchaseOrderLine purchaseOrderLineEntity) && purchaseOrderLineEntity.Action == ListAction.DELETENEW) return false;
            return true;
        }
        public bool VisibleBank
        {
            get { return _visibleBank; }
            set { SetProperty(ref _visibleBank, value); }
        }

        public bool VisiblePackingSlip
        {
            get { return _visiblePackingSlip; }
            set { SetProperty(ref _visiblePackingSlip, value); }
        }
        #endregion

        #region IConfirmNavigationRequest
        /// <summary>
        /// Navigation proceeds unless the user answers No to the unsaved-changes question. For a
        /// Save command, navigation proceeds only when _entity.ValidateProperties() returns false.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            var result = true;
            var command = navigationContext.Parameters.GetValue<string>("Command");
            // Unsaved changes trigger the question only for commands other than Save. Save skips
            // it and goes to the validation branch below.
            if (IsChanged && !command.Equals("Save"))
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // ShowDialog is modal, so this callback has already set result before
                // continuationCallback runs at the end.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                }
                );
            }
            else if (command.Equals("Save"))
            {
                if (_entity.ValidateProperties())
                    result = false;
            }
            continuationCallback(result);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Stores the code lists, services and dialog service for later use and wires the three
        /// public commands. No data is loaded here; loading happens in OnNavigatedTo.
        /// </summary>
        public PurchaseOrderDetailsViewModel(IPurchaseOrderService purchaseOrderService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService,
            PurchaseTypeCodes purchaseTypeCodes, PurchaseStatusCodes purchaseStatusCodes, PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes, Currencies currencies,
            IVendorService vendorService, IPriceService priceService)
            : base(purchaseOrderService, loginUser, ea)
        {
            _dialogService = dialogService;

            _purchaseTypeCodes = purchaseTypeCodes;
            _purchaseStatusCodes = purchaseStatusCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _paymentMethodCodes = paymentMethodCodes;
            _currencies = currencies;

            _vendorService = vendorService;
            _priceService = priceService;

            VendorLookupCommand = new DelegateCommand<object>(OnVendorLookup);
            ProductLookupCommand = new DelegateCommand<object>(OnProductLookup);
            GetVendorsCommand = new DelegateCommand(GetVendorsByName);

        }
        #endregion

        #region Grid filter
        public void GetVendorsByName()
        {
            // Replaces VendorList with a new collection built from the vendor service's results
            // for the current search text. Bindings update through the setter's change
            // notification.
            VendorList = new ObservableCollection<Vendor>(_vendorService.GetVendors(_searchVendorText, false));
        }
        #endregion

        #region INavigationAware
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var command = navigationContext.Parameters.GetValue<string>("Command");
            // The hash from the navigation parameters is saved in _hashcode so that OnCancel and
            // OnSave, which run outside navigation, can send the same value in their events.
            var hashCode = _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");

            PurchaseOrder purchaseOrder = null;
            var purchaseOrderID = -1;

            switch (command)
            {
                // New creates an empty, editable order and attaches the base class's
                // property-changed handler. IsChanged is cleared afterwards so the form starts out
                // unmodified.
                case "New":
                    IsReadOnly = false;
                    IsEnabled = true;
                    Entity = new PurchaseOrder();
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    IsChanged = false;
                    break;
                case "Show":
                    // With EntityCount 0 there is nothing to show, so only Nothing is set and the
                    // current Entity is left in place. The read-only flags below are still
                    // applied.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        // Update된 사항을 반영한다.
                        purchaseOrderID = navigationContext.Parameters.GetValue<int>("PurchaseOrderID");
                        // Re-reads the order from the service by PurchaseOrderID, so the view
                        // shows the stored state rather than a copy held by the list.
                        purchaseOrder = _entityService.GetPurchaseOrderByID(purchaseOrderID);
                        Entity = purchaseOrder;
                        Entity.setEventHandler(_propertyChangedEventHandler);
                        Nothing = false;
                        VisiblePackingSlip = true;
                    }
                    IsReadOnly = true;
                    IsEnabled = false;
                    IsChanged = false;
                    break;
                // Edit only unlocks the current entity. It does not reload it, so any earlier
                // unsaved values remain.
                case "Edit":
                    IsReadOnly = false;
                    IsEnabled = true;
                    IsChanged = false;
                    break;
                // Saves the current entity without running ChkSave. A PurchaseOrderID of 0 means
                // it has never been stored, so it is inserted; otherwise it is updated. This
                // branch also clears IsEnabled, which OnSave does not.
                case "Save":
                    if (_entity.PurchaseOrderID == 0)
                    {
                        var purchaseOrderId = _entityService.InsertPurchaseOrder(_entity, _loginUser);
                        if (purchaseOrderId != 0)
                        {
                            _entity.PurchaseOrderID = purchaseOrderId;
                            purchaseOrder = _entity;
                            IsReadOnly = true;
                            IsEnabled = false;
                            IsChanged = false;
                            _eventAggregator.GetEvent<PurchaseOrderUpdatedEvent>().Publish(new EventArgsStrInt("NEW", purchaseOrderId, hashCode));
                        }
                    }
                    else
                    {
                        _entityService.UpdatePurchaseOrder(_entity, _loginUser);
                        IsReadOnly = true;
                        IsEnabled = false;
                        IsChanged = false;
                        _eventAggregator.GetEvent<PurchaseOrderUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.PurchaseOrderID, hashCode));
                    }
                    Nothing = false;
                    break;
                // Any other command, including null, leaves every flag and the entity untouched.
                default:
                    break;
            }
        }
        #endregion
        protected sealed override void OnNew()
        {
            // Adding a line requires a vendor and an order date, because OnProductLookup uses both
            // to look up a price. A new line starts as ADD with the "KRW" currency and the "NA"
            // status. List.Find returns null when no code matches, so either field can be null.
            if (Entity.Vendor == null || Entity.OrderedDate == null)
            {
                var dialogParameters = new DialogParameters();
                dialogParameters = new DialogParameters();
                dialogParameters.Add("Message", "공급업체 혹은 발주일자를 선택 하세요.");
                _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
            }
            else
                Entity.PurchaseOrderLine.Add(new PurchaseOrderLine()
                {
                    Action = ListAction.ADD,
                    Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyCode.Equals("KRW")),
                    PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeName.Equals("NA"))
                });

        }

        protected sealed override void OnDelete()
        {
            // The loop runs backwards so that RemoveAt only shifts items that have already been
            // visited. Running forwards would skip the line after each removed one.
            for (var counter = Entity.PurchaseOrderLine.Count - 1; counter >= 0; counter--)
                if (Entity.PurchaseOrderLine[counter].IsSelected)
                {
                    // A line still marked ADD was never stored, so it is dropped from the list. A
                    // stored line is marked DELETENEW instead and stays in the collection.
                    if (Entity.PurchaseOrderLine[counter].Action == ListAction.ADD)
                    {
                        Entity.PurchaseOrderLine.RemoveAt(counter);
                    }
                    else
                    {
                        Entity.PurchaseOrderLine[counter].Action = ListAction.DELETENEW;
                    }
                }
            // GetDefaultView returns the collection's shared default view. Setting the filter on
            // it again makes the soft-deleted lines disappear from the grid.
            PurchaseOrderLineCollection = CollectionViewSource.GetDefaultView(Entity.PurchaseOrderLine);
            PurchaseOrderLineCollection.Filter = PurchaseOrderLineFilter;
        }

        /// <summary>
        /// Cancel asks for confirmation only when IsChanged is true. If the user proceeds, an order
        /// that was never stored publishes CANCEL with ID 0 and _hashcode for the owning window to
        /// handle, and a stored order returns to read-only mode. The entity's edited values are not
        /// reloaded here.
        /// </summary>
        protected sealed override void OnCancel()
        {
            var isProceed = true;
            if (IsChanged)
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                 {
                     if (r.Result == ButtonResult.No)
                         isProceed = false;
                 }
                );
            }

            // isProceed is final here because the modal ConfirmationDialog has already run its
            // callback.
            if (isProceed)
            {
                if (Entity.PurchaseOrderID == 0)
                    _eventAggregator.GetEvent<PurchaseOrderUpdatedEvent>().Publish(new EventArgsStrInt("CANCEL", 0, _hashcode));
                else
                {
                    IsReadOnly = true;
                    IsChanged = false;
                }
            }
        }

        /// <summary>
        /// ChkSave must pass before anything is written. A new order (ID 0) is inserted, and the
        /// returned ID is copied onto the entity before NEW is published with that ID. An existing
        /// order is updated and publishes Update.
        /// </summary>
        protected sealed override void OnSave()
        {
            PurchaseOrder purchaseOrder = null;
            if (!ChkSave()) return;
            if (_entity.PurchaseOrderID == 0)
            {
                var purchaseOrderId = _entityService.InsertPurchaseOrder(_entity, _loginUser);
                // An ID of 0 from InsertPurchaseOrder is treated as no insert. The entity keeps ID
                // 0, the view stays editable and no event is published, but Nothing is still set
                // to false below.
                if (purchaseOrderId != 0)
                {
                    _entity.PurchaseOrderID = purchaseOrderId;
                    purchaseOrder = _entity;
                    IsReadOnly = true;
                    IsChanged = false; 
                    _eventAggregator.GetEvent<PurchaseOrderUpdatedEvent>().Publish(new EventArgsStrInt("NEW", purchaseOrderId, _hashcode));
                }
            }
            else
            {
                _entityService.UpdatePurchaseOrder(_entity, _loginUser);
                IsReadOnly = true;
                IsChanged = false;
                _eventAggregator.GetEvent<PurchaseOrderUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.PurchaseOrderID, _hashcode));
            }
            Nothing = false;

        }

        /// <summary>
        /// Returns false only for a CustomerContact marked DELETENEW. Every other item passes.
        /// </summary>
        private bool Filter(object Item)
        {
            if (Item is CustomerContact customerContact && customerContact.Action == ListAction.DELETENEW) return false;
            return true;
        }

        #region Lookup
        /// <summary>
        /// Opens VendorLookupDialog directly under the clicked control. On OK it sets the order's
        /// vendor and copies that vendor's bank account, depositor and bank name onto the order.
        /// </summary>
        private void OnVendorLookup(object parameter)
        {
            var dialogParameters = new DialogParameters();

            // PointToScreen gives the control's top-left corner in device pixels.
            // TransformFromDevice converts it to WPF device-independent units. At 150% scaling, a
            // screen point of (150, 300) becomes (100, 200).
            Point ptScreen = (parameter as Control).PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual(parameter as Control);
            Point ptVirt = source.CompositionTarget.TransformFromDevice.Transform(ptScreen);

            double screenX = ptVirt.X;
            double screenY = ptVirt.Y;

            dialogParameters.Add("X", screenX);
            // Adding the control's Height puts the dialog just below it. For example, Y 200 with
            // Height 24 gives 224.
            dialogParameters.Add("Y", screenY + (parameter as Control).Height);

            _dialogService.ShowDialog("VendorLookupDialog", dialogParameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    Entity.Vendor = r.Parameters.GetValue<Vendor>("SelectedVendor");
                    Entity.BankAccount = r.Parameters.GetValue<Vendor>("SelectedVendor").BankAccount;
                    Entity.Depositor = r.Parameters.GetValue<Vendor>("SelectedVendor").Depositor;
                    Entity.BankName = r.Parameters.GetValue<Vendor>("SelectedVendor").BankName;
                }
            }
            );
        }
        /// <summary>
        /// Opens ProductLookupDialog under the clicked control. On OK it fills
        /// SelectedPurchaseOrderLine with the chosen product and its UOM, then looks up a purchase
        /// price for that product, the order's vendor and its order date.
        /// </summary>
        private void OnProductLookup(object parameter)
        {
            DialogParameters dialogParameters = new DialogParameters();


            Point ptScreen = (parameter as Control).PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual(parameter as Control);
            Point ptVirt = source.CompositionTarget.TransformFromDevice.Transform(ptScreen);

            double screenX = ptVirt.X;
            double screenY = ptVirt.Y;

            dialogParameters.Add("X", screenX);
            dialogParameters.Add("Y", screenY + (parameter as Control).Height);


            _dialogService.ShowDialog("ProductLookupDialog", dialogParameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    SelectedPurchaseOrderLine.Product = r.Parameters.GetValue<Product>("SelectedProduct");
                    SelectedPurchaseOrderLine.UOM = SelectedPurchaseOrderLine.Product.UOM;
                    
                    // The cast to DateTime needs OrderedDate to be set, and Entity.Vendor must be
                    // non-null. OnNew only adds lines after both are set.
                    var price = _priceService.GetPurchasePrice(r.Parameters.GetValue<Product>("SelectedProduct").ProductID, Entity.Vendor.VendorID, (DateTime)Entity.OrderedDate);
                    // A PriceID of 0 means no price was found. The unit price is then reset to 0
                    // and the line keeps its current currency, so ChkSave will reject the line
                    // until a price is typed in.
                    if (price.PriceID != 0)
                    {
                        SelectedPurchaseOrderLine.UnitPrice = price.UnitPrice;
                        SelectedPurchaseOrderLine.Currency = price.Currency;
                    }
                    else
                    {
                        SelectedPurchaseOrderLine.UnitPrice = 0;
                    }
                }
            }
            );
        }
        #endregion

        #region Evenet Handler
        /// <summary>
        /// Shows the bank fields only for the Cash payment method. For a new order (ID 0), the bank
        /// details are prefilled from the selected vendor, if there is one.
        /// </summary>
        public void OnPaymentMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no payment method selected, VisibleBank keeps its previous value.
            if (Entity.PaymentMethod == null) return;
            else if (Entity.PaymentMethod.CodeName.Equals("Cash") && Entity.PurchaseOrderID == 0)
            {
                VisibleBank = true;
                if (Entity.Vendor != null)
                {
                    Entity.BankName = Entity.Vendor.BankName;
                    Entity.Depositor = Entity.Vendor.Depositor;
                    Entity.BankAccount = Entity.Vendor.BankAccount;
                }
            }
            else if (Entity.PaymentMethod.CodeName.Equals("Cash") && Entity.PurchaseOrderID != 0)
            {
                // For a stored order, the bank values already saved on the order are kept rather
                // than taken from the vendor.
                VisibleBank = true;
                Entity.BankName = Entity.BankName;
                Entity.Depositor = Entity.Depositor;
                Entity.BankAccount = Entity.BankAccount;
            }
            else
            {
                // Any method other than Cash hides the bank fields but leaves the stored bank
                // values on the order.
                VisibleBank = false;
            }
        }

        /// <summary>
        /// Rebuilds the order totals from scratch, adding every line in the collection whatever its
        /// Action. For example, lines with supply 1000 and 2000, VAT 100 and 200, and totals 1100
        /// and 2200 give 3000, 300 and 3300.
        /// </summary>
        public void OnPriceChanged(object sender, RoutedEventArgs e)
        {
            var totalSupplyPrice = 0.0; 
            var totalVat = 0.0;
            var totalPrice = 0.0;


            foreach (var line in Entity.PurchaseOrderLine)
            {
                totalSupplyPrice = totalSupplyPrice + line.SupplyPrice;
                totalVat = totalVat + line.Vat;
                totalPrice = totalPrice + line.TotalPrice;
            }

            Entity.TotalSupplyPrice = totalSupplyPrice;
            Entity.TotalVat = totalVat;
            Entity.TotalPrice = totalPrice;
        }
        #endregion

        /// <summary>
        /// Checks run in a fixed order: vendor, order date, at least one line, then for each line a
        /// product, a non-zero quantity and a non-zero unit price. The first failure shows a single
        /// InformationDialog and returns false.
        /// </summary>
        private bool ChkSave()
        {

            var dialogParameters = new DialogParameters();
            if (Entity.Vendor == null)
            {
                dialogParameters = new DialogParameters();
                dialogParameters.Add("Message", "공급업체를 선택하세요.");
                _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
                return false;
            }
            else if (Entity.OrderedDate == null)
            {
                dialogParameters = new DialogParameters();
                dialogParameters.Add("Message", "발주일자를 선택하세요.");
                _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
                return false;
            }
            else if (Entity.PurchaseOrderLine.Count == 0)
            {
                dialogParameters = new DialogParameters();
                dialogParameters.Add("Message", "품목을 추가하세요.");
                _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
                return false;
            } 

            // Lines are checked in list order, so the message always refers to the first line that
            // fails.
            for (int i = 0; i < Entity.PurchaseOrderLine.Count; i++) {
                if (Entity.PurchaseOrderLine[i].Product is null) {
                    dialogParameters = new DialogParameters();
                    dialogParameters.Add("Message", "제품을 선택하세요.");
                    _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
                    return false;
                } else if (Entity.PurchaseOrderLine[i].Qty == 0) {
                    dialogParameters = new DialogParameters();
                    dialogParameters.Add("Message", "수량을 입력하세요.");
                    _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
                    return false;
                } else if (Entity.PurchaseOrderLine[i].UnitPrice == 0) {
                    dialogParameters = new DialogParameters();
                    dialogParameters.Add("Message", "단가를 입력하세요.");
                    _dialogService.ShowDialog("InformationDialog", dialogParameters, null);
                    return false;
                }

            }
            return true;

        }

        /// <summary>
        /// Opens the receipt dialog for this order's PurchaseOrderID in Show mode inside a
        /// CustomDialogWindow. The dialog's result is ignored by the empty callback.
        /// </summary>
        public void OnClickPurchaseReceipt(object sender, RoutedEventArgs e)
        {
            string message = "This is a message that should be shown in the dialog.";
            DialogParameters dialogParameters = new DialogParameters();
            dialogParameters.Add("message", message);
            dialogParameters.Add("PurchaseOrderID", (int)Entity.PurchaseOrderID);
            dialogParameters.Add("mode", (Mode)Mode.Show);

            // The token from ShowManaged is kept in _token and passed straight to Activate.
            _token = _dialogService.ShowManaged("PurchaseReceiptDetailsDialog", dialogParameters, r =>
            {
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);

        }

    }
}
