/*
 * Drives the purchase order details dialog. OnDialogOpened reads the mode and order ID from the
 * dialog parameters, and OnLoad, run by LoadedCommand, then either builds a new PurchaseOrder with
 * a default type, status, date and currency or loads the stored order from the purchase order
 * service. The user picks the vendor and products through lookup dialogs: the vendor's bank
 * details are copied onto the order, and each product's purchase price is looked up for the
 * order's vendor and order date. Contacts and lines are edited as lists in which New rows are
 * removed outright, other rows are only marked Delete, and a collection-view filter hides the
 * marked rows. OnSave validates, then inserts or updates; on a nonzero returned ID it reloads the
 * order and swaps in the shared code instances, and CloseDialog hands the order back to the caller
 * through RequestClose.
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
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Entity, IsReadOnly, IsChanged, IsEnabled, _entityService and _loginUser come from
    /// SelfEnableListDetailsViewModelBase; OnNew, OnDelete, OnSave, OnCancel and OnRefresh are
    /// sealed overrides of its members, and IDialogAware lets Prism's dialog service host this view
    /// model.
    /// </summary>
    public class PurchaseOrderDetailsDialogViewModel : SelfEnableListDetailsViewModelBase<PurchaseOrder, IPurchaseOrderService>, IDialogAware
    {
        private DelegateCommand<string> _closeDialogCommand;
        private IDialogService _dialogService;
        private PurchaseTypeCodes _purchaseTypeCodes;
        private PurchaseStatusCodes _purchaseStatusCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;
        private Currencies _currencies;
        private IVendorService _vendorService;
        private IPriceService _priceService;
        /// <summary>
        /// Set from the "mode" dialog parameter, used by OnLoad to pick its branch, and switched
        /// from New to Edit by OnSave after the insert call, so a second save updates instead of
        /// inserting again.
        /// </summary>
        private Mode _mode;
        /// <summary>
        /// Read only by OnLoad's Edit branch; after a save or cancel the order is reloaded by the
        /// ID held on the entity instead.
        /// </summary>
        private int _purchaseOrderID;
        private string _title;
        /// <summary>
        /// Handle of the last managed window shown by the receipt or report command; each
        /// ShowManaged call overwrites it before it is passed to Activate.
        /// </summary>
        private WindowToken _token;
        /// <summary>
        /// True only while the order's payment method is Cash; set by OnPaymentMethodChanged and
        /// cleared by OnPaymentMethodRefresh.
        /// </summary>
        private bool _visibleBank;
        private bool _visiblePackingSlip;
        private ObservableCollection<Vendor> _vendorList;
        private ObservableCollection<Product> _productList;
        /// <summary>
        /// True for a new order until a vendor is chosen through SelectedVendor.
        /// </summary>
        private bool _isEditingVendor;
        private Vendor _selectedVendor;
        private PurchaseOrderLine _selectedPurchaseOrderLine;
        private ICollectionView _purchaseContactCollection;
        private ICollectionView _purchaseOrderLineCollection;

        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance.
        /// </summary>
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public DelegateCommand GetVendorsCommand { get; private set; }
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand<object> VendorLookupCommand { get; private set; }
        public DelegateCommand<object> ProductLookupCommand { get; private set; }
        public DelegateCommand AddPurchaseContactCommand { get; private set; }
        public DelegateCommand DeletePurchaseContactCommand { get; private set; }
        public DelegateCommand PurchaseOrderReportPrintCommand { get; private set; }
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
        /// <summary>
        /// Never returns null: an empty collection is created on first read. GetVendorsByName
        /// replaces the whole collection instead of filling it, so the setter raises a property
        /// change for the binding.
        /// </summary>
        public ObservableCollection<Vendor> VendorList
        {
            get
            {
                if (_vendorList == null)
                    _vendorList = new ObservableCollection<Vendor>();
                return _vendorList;
            }

            set { SetProperty(ref _vendorList, value); }
        }
        /// <summary>
        /// Never returns null: an empty collection is created on first read, the same way as
        /// VendorList.
        /// </summary>
        public ObservableCollection<Product> ProductList
        {
            get
            {
                if (_productList == null)
                    _productList = new ObservableCollection<Product>();
                return _productList;
            }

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
            get { return _selectedVendor; }

            // IsEditingVendor is cleared after SetProperty whether or not the value changed, so
            // choosing the same vendor again still ends vendor editing.
            set
            {
                SetProperty(ref _selectedVendor, value);
                IsEditingVendor = false;
            }
        }
        public PurchaseOrderLine SelectedPurchaseOrderLine
        {
            get => _selectedPurchaseOrderLine;

            set
            {
                SetProperty(ref _selectedPurchaseOrderLine, value);
            }
        }
        public ICollectionView PurchaseContactCollection
        {
            get { return _purchaseContactCollection; }
            set { SetProperty(ref _purchaseContactCollection, value); }
        }
        /// <summary>
        /// View filter for contacts: a contact whose Action is Delete is hidden from the grid but
        /// stays in Entity.PurchaseContacts with that action.
        /// </summary>
        private bool PurchaseContactFilter(object purchaseContact)
        {
            var cast_purchContact = purchaseContact as PurchaseContact;

            if (cast_purchContact.Action == ListAction.Delete) return false;
            else return true;
        }
        public ICollectionView PurchaseOrderLineCollection
        {
            get { return _purchaseOrderLineCollection; }
            set { SetProperty(ref _purchaseOrderLineCollection, value); }
        }
        /// <summary>
        /// View filter for order lines: a line whose Action is Delete is hidden from the grid but
        /// stays in Entity.PurchaseOrderLine with that action.
        /// </summary>
        private bool PurchaseOrderLineFilter(object purchaseOrderLine)
        {
            var cast_OrderLine = purchaseOrderLine as PurchaseOrderLine;

            if (cast_OrderLine.Action == ListAction.Delete) return false;
            else return true;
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
        /// <summary>
        /// Stores the services and code tables, builds the commands, and reads the base title once
        /// from the application resources.
        /// </summary>
        public PurchaseOrderDetailsDialogViewModel(IPurchaseOrderService purchaseOrderService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService, PurchaseTypeCodes purchaseTypeCodes, PurchaseStatusCodes purchaseStatusCodes, PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes, Currencies currencies, IVendorService vendorService, IPriceService priceService)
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
            LoadedCommand = new DelegateCommand(OnLoad);
            VendorLookupCommand = new DelegateCommand<object>(OnVendorLookup);
            ProductLookupCommand = new DelegateCommand<object>(OnProductLookup);
            GetVendorsCommand = new DelegateCommand(GetVendorsByName); //Name으로 검색 CommandButton
            AddPurchaseContactCommand = new DelegateCommand(OnAddPurchaseContact);
            DeletePurchaseContactCommand = new DelegateCommand(OnDeletePurchaseContact);
            PurchaseOrderReportPrintCommand = new DelegateCommand(OnReportPrint);
            // For a new order, OnLoad appends " - " and the status translation to this base title.
            Title = (string)Application.Current.Resources["Title.PurchaseOrder"];
        }        
        public void GetVendorsByName()
        {
            // Reads the backing field, so the search uses whatever text the binding last pushed
            // into SearchVendorText.
            VendorList = new ObservableCollection<Vendor>(_vendorService.GetVendors(_searchVendorText, false));//GetVendors 비 Whole List
        }
        /// <summary>
        /// The parameter must be the WPF Control that raised the lookup. Its top-left corner is
        /// converted to screen pixels, then to device-independent units through its presentation
        /// source, and Y is moved down by the control's Height so the lookup opens just below it.
        /// Example: a control at device point (200, 300) on a 150% DPI screen gives (133.3, 200),
        /// and a Height of 24 gives Y = 224.
        /// </summary>
        private void OnVendorLookup(object parameter)
        {
            IDialogParameters parameter_Lookup = new DialogParameters();

            //Lookup dialog position
            Point locationFromScreen = ((Control)parameter).PointToScreen(new Point(0, 0));
            var source = PresentationSource.FromVisual((Control)parameter);
            Point posScreen = source.CompositionTarget.TransformFromDevice.Transform(locationFromScreen);

            double deviceX = posScreen.X;
            double deviceY = posScreen.Y + ((Control)parameter).Height;

            parameter_Lookup.Add("X", deviceX);
            parameter_Lookup.Add("Y", deviceY);
            // The callback runs when the lookup closes; only an OK result changes the order.
            _dialogService.ShowDialog("VendorLookupDialog", parameter_Lookup, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    Entity.Vendor = r.Parameters.GetValue<Vendor>("SelectedVendor");

                    // The vendor's bank account, depositor and bank name are copied onto the
                    // order's own fields, the same three that OnPaymentMethodChanged fills for a
                    // Cash payment on an unsaved order.
                    Entity.BankAccount = r.Parameters.GetValue<Vendor>("SelectedVendor").BankAccount;
                    Entity.Depositor = r.Parameters.GetValue<Vendor>("SelectedVendor").Depositor;
                    Entity.BankName = r.Parameters.GetValue<Vendor>("SelectedVendor").BankName;
                }
            });
        }
        /// <summary>
        /// Positions the product lookup below the control the same way as OnVendorLookup. The
        /// result is written into SelectedPurchaseOrderLine, so a line must be selected, and
        /// Entity.Vendor and Entity.OrderedDate must be set, because the price lookup reads both.
        /// </summary>
        private void OnProductLookup(object parameter)
        {
            IDialogParameters parameter_Lookup = new DialogParameters();

            //Lookup dialog position
            Point locationFromScreen = ((Control)parameter).PointToScreen(new Point(0, 0));
            var source = PresentationSource.FromVisual((Control)parameter);
            Point posScreen = source.CompositionTarget.TransformFromDevice.Transform(locationFromScreen);

            double deviceX = posScreen.X;
            double deviceY = posScreen.Y + ((Control)parameter).Height;

            parameter_Lookup.Add("X", deviceX);
            parameter_Lookup.Add("Y", deviceY);
            _dialogService.ShowDialog("ProductLookupDialog", parameter_Lookup, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    SelectedPurchaseOrderLine.Product = r.Parameters.GetValue<Product>("SelectedProduct");

                    // The line's unit of measure is taken from the chosen product.
                    SelectedPurchaseOrderLine.UOM = SelectedPurchaseOrderLine.Product.UOM;

                    // Looks up the purchase price for this product, the order's vendor and the
                    // order date; OrderedDate is cast from a nullable value, so it must hold a
                    // date here.
                    Price res = _priceService.GetPurchasePrice(r.Parameters.GetValue<Product>("SelectedProduct").ProductID
                                                      , Entity.Vendor.VendorID
                                                      , (DateTime)Entity.OrderedDate
                                                    );
                    // A PriceID of 0 means no price was found: the unit price is reset to 0 and
                    // the line keeps its current currency, and ChkSave then rejects the line until
                    // a price is entered.
                    if (res.PriceID != 0)
                    {
                        SelectedPurchaseOrderLine.UnitPrice = res.UnitPrice;
                        SelectedPurchaseOrderLine.Currency = res.Currency;
                    }
                    else
                    {
                        SelectedPurchaseOrderLine.UnitPrice = 0;
                    }
                }
            });
        }
        /// <summary>
        /// Runs after OnDialogOpened has set _mode and _purchaseOrderID. A new order starts
        /// editable and already marked changed; a stored order starts read-only, unchanged and with
        /// IsEnabled false.
        /// </summary>
        protected void OnLoad()
        {
            switch (_mode)
            {
                case Mode.New:
                    Entity = new PurchaseOrder();
                    IsReadOnly = false;
                    IsChanged = true;

                    // Defaults are found by CodeName or CurrencyCode in the injected code tables,
                    // so the order refers to the same objects those tables list; Find gives null
                    // when no entry has that name.
                    Entity.PurchaseType = PurchaseTypes.ListOfCodes.ToList().Find(s => s.CodeName.Equals("PurchaseOrder"));
                    Entity.PurchaseStatus = PurchaseStatuses.ListOfCodes.ToList().Find(s => s.CodeName.Equals("NA"));
                    Entity.OrderedDate = DateTime.Today;
                    Entity.Currency = Currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyCode.Equals("KRW"));
                    // Shows the new order's status next to the base title.
                    Title = Title + " - " + Entity.PurchaseStatus.CodeTranslation;
                    IsEditingVendor = true;
                    VisiblePackingSlip = false;
                    break;
                case Mode.Edit:
                    Entity = _entityService.GetPurchaseOrderByID(_purchaseOrderID);
                    // Attaches the shared property-changed handler to the loaded entity; OnSave
                    // and OnCancel do the same after each reload.
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    // Swaps the loaded type and status for the code-table entries with the same
                    // CodeID, so the order holds the same objects the selectors list.
                    Entity.PurchaseType = PurchaseTypes.ListOfCodes.ToList().Find(c => c.CodeID == Entity.PurchaseType.CodeID);

                    Entity.PurchaseStatus = PurchaseStatuses.ListOfCodes.ToList().Find(c => c.CodeID == Entity.PurchaseStatus.CodeID);

                    // Called with null arguments to set VisibleBank from the loaded payment
                    // method; the handler does not use its arguments.
                    OnPaymentMethodChanged(null, null);

                    Nothing = false;
                    IsReadOnly = true;
                    IsChanged = false;
                    IsEnabled = false;
                    VisiblePackingSlip = true;
                    break;
            }
        }
        /// <summary>
        /// A contact with an empty ContactPersonName counts as an unfinished row. While one exists,
        /// an information dialog is shown and no row is added. Example: contacts [A, ""] show the
        /// message and add nothing; [A] gets a new row with Action New.
        /// </summary>
        private void OnAddPurchaseContact()
        {
            bool isNewRowExist = false;

            if (Entity.PurchaseContacts.Any(sc => string.IsNullOrEmpty(sc.ContactPersonName)))
            {
                IDialogParameters parameters = new DialogParameters();
                string message = string.Format((string)Application.Current.Resources["Information.EmptyRecordAlreadyExisted"]
                                               , (string)Application.Current.Resources["PurchaseOrder.Section.Contacts"]);

                parameters.Add("Message", message);
                _dialogService.ShowDialog("InformationDialog", parameters, r =>
                {
                });

                isNewRowExist = true;
            }

            if (!isNewRowExist || Entity.PurchaseContacts.Count == 0)
            {
                Entity.PurchaseContacts.Add(new PurchaseContact() { Action = ListAction.New });

                // The default view is fetched and its filter set again after each change, so rows
                // marked Delete stay hidden and the setter notifies the grid binding.
                PurchaseContactCollection = CollectionViewSource.GetDefaultView(Entity.PurchaseContacts);
                PurchaseContactCollection.Filter = PurchaseContactFilter;
            }
        }
        /// <summary>
        /// Walks backwards so that removing an item does not shift the indexes still to be visited.
        /// Selected contacts with Action Nothing or Update are marked Delete and unselected, and
        /// selected New contacts are removed from the list. Selected contacts with any other action
        /// are left unchanged.
        /// </summary>
        private void OnDeletePurchaseContact()
        {
            for (int i = Entity.PurchaseContacts.Count - 1; i >= 0; i--)
            {
                var contact = Entity.PurchaseContacts[i];

                if (contact.IsSelected)
                {
                    if (contact.Action == ListAction.Nothing || contact.Action == ListAction.Update)
                    {
                        contact.Action = ListAction.Delete;
                        contact.IsSelected = false;
                    }
                    else if (contact.Action == ListAction.New)
                    {
                        Entity.PurchaseContacts.Remove(contact);
                    }
                }
            }

            PurchaseContactCollection = CollectionViewSource.GetDefaultView(Entity.PurchaseContacts);
            PurchaseContactCollection.Filter = PurchaseContactFilter;
        }
        /// <summary>
        /// A line is added only after a vendor is chosen, because the product lookup prices a line
        /// by the order's vendor; otherwise an information dialog is shown. New lines start with
        /// the KRW currency and the NA status from the code tables.
        /// </summary>
        protected sealed override void OnNew()
        {
            if (Entity.Vendor == null)
            {
                var diaologParameters = new DialogParameters();
                diaologParameters.Add("Message", "공급업체 혹은 발주일자를 선택 하세요.");
                _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
            }
            else
            {
                Entity.PurchaseOrderLine.Add(new PurchaseOrderLine()
                {
                    Action = ListAction.New,
                    Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyCode.Equals("KRW")),
                    PurchaseStatus = PurchaseStatuses.ListOfCodes.ToList().Find(c => c.CodeName.Equals("NA"))
                });
            }
        }
        /// <summary>
        /// Walks backwards for the same reason as OnDeletePurchaseContact. A selected New line is
        /// removed by index, and every other selected line, whatever its action, is marked Delete;
        /// the view is then fetched again with its filter.
        /// </summary>
        protected sealed override void OnDelete()
        {
            for (int i = Entity.PurchaseOrderLine.Count - 1; i >= 0; i--)
            {
                if (Entity.PurchaseOrderLine[i].IsSelected)
                {
                    if (Entity.PurchaseOrderLine[i].Action == ListAction.New)
                    {
                        Entity.PurchaseOrderLine.RemoveAt(i);

                    }
                    else
                    {
                        Entity.PurchaseOrderLine[i].Action = ListAction.Delete;
                    }
                }
            }

            PurchaseOrderLineCollection = CollectionViewSource.GetDefaultView(Entity.PurchaseOrderLine);
            PurchaseOrderLineCollection.Filter = PurchaseOrderLineFilter;
        }
        /// <summary>
        /// Shows the bank fields only for the Cash payment method. On an unsaved order
        /// (PurchaseOrderID 0) that has a vendor, the vendor's bank name, depositor and account are
        /// copied onto the order; on a stored order the order's own values are kept. With no
        /// payment method, the method returns and VisibleBank keeps its value.
        /// </summary>
        public void OnPaymentMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Entity.PaymentMethod == null)
            {
                return;
            }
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
                VisibleBank = true;

                Entity.BankName = Entity.BankName;
                Entity.Depositor = Entity.Depositor;
                Entity.BankAccount = Entity.BankAccount;
            }
            else
            {
                VisibleBank = false;
            }
        }
        /// <summary>
        /// Recomputes the order totals from every line in Entity.PurchaseOrderLine, whatever its
        /// Action. Example: lines with supply price, VAT and total of (1000, 100, 1100) and (500,
        /// 50, 550) give 1500, 150 and 1650.
        /// </summary>
        public void OnPriceChanged(object sender, RoutedEventArgs e)
        {
            double init = 0;

            double totalSupplyPrice = init,
                   totalVat = init,
                   totalPrice = init;

            foreach (var poLine in Entity.PurchaseOrderLine)
            {
                totalSupplyPrice += poLine.SupplyPrice;
                totalVat += poLine.Vat;
                totalPrice += poLine.TotalPrice;
            }

            Entity.TotalSupplyPrice = totalSupplyPrice;
            Entity.TotalVat = totalVat;
            Entity.TotalPrice = totalPrice;
        }
        protected sealed override void OnRefresh()
        {
            // Re-runs the view's filter, so lines marked Delete drop out of the grid.
            PurchaseOrderLineCollection.Refresh();
        }
        /// <summary>
        /// Checks in order: a vendor is set, at least one line exists, and then for each line a
        /// product, a nonzero Qty and a nonzero UnitPrice. The first failure shows its message and
        /// returns false, so a single save reports only one problem.
        /// </summary>
        private bool ChkSave()
        {
            var diaologParameters = new DialogParameters();

            if (Entity.Vendor == null)
            {
                diaologParameters = new DialogParameters();
                diaologParameters.Add("Message", "공급업체를 선택하세요.");
                _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
                return false;
            }
            else if (Entity.PurchaseOrderLine.Count == 0)
            {
                diaologParameters = new DialogParameters();
                diaologParameters.Add("Message", "품목을 추가하세요.");
                _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
                return false;
            }
            else
            {
                for (int i = 0; i < Entity.PurchaseOrderLine.Count; i++)
                {
                    if (Entity.PurchaseOrderLine[i].Product == null)
                    {
                        diaologParameters = new DialogParameters();
                        diaologParameters.Add("Message", "제품을 선택하세요.");
                        _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
                        return false;
                    }
                    if (Entity.PurchaseOrderLine[i].Qty == 0)
                    {
                        diaologParameters = new DialogParameters();
                        diaologParameters.Add("Message", "수량을 입력하세요.");
                        _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
                        return false;
                    }
                    if (Entity.PurchaseOrderLine[i].UnitPrice == 0)
                    {
                        diaologParameters = new DialogParameters();
                        diaologParameters.Add("Message", "단가를 입력하세요.");
                        _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
                        return false;
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Opens the purchase receipt dialog in New mode for this order through ShowManaged in the
        /// CustomDialogWindow host. It passes the order ID, which is 0 for an unsaved order, and
        /// then activates the returned window. The close callback does nothing.
        /// </summary>
        public void OnClickPurchaseReceipt(object sender, RoutedEventArgs e)
        {
            string message = "This is a message that should be shown in the dialog.";

            var p = new DialogParameters();

            p.Add("message", message);
            p.Add("PurchaseOrderID", Entity.PurchaseOrderID);
            p.Add("mode", Mode.New);

            _token = _dialogService.ShowManaged("PurchaseReceiptDetailsDialog", p, r =>
            {
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }
        /// <summary>
        /// Runs only when ChkSave passes. The service inserts the order in New mode or updates it
        /// in Edit mode. A nonzero returned ID counts as success: the order is reloaded, its type
        /// and status are matched again to the shared code entries, and the change handler is
        /// attached again. A zero ID shows a failure message. In both cases the form becomes
        /// enabled, unchanged and read-only.
        /// </summary>
        protected sealed override void OnSave()
        {
            int PurchaseOrderID = 0;

            if (!ChkSave())
            {
            }
            else
            {
                if (_mode == Mode.New)
                {
                    PurchaseOrderID = _entityService.InsertPurchaseOrder(_entity, _loginUser);

                    // The mode changes right after the insert call, before the returned ID is
                    // checked.
                    _mode = Mode.Edit;
                }
                else if (_mode == Mode.Edit)
                {
                    PurchaseOrderID = _entityService.UpdatePurchaseOrder(_entity, _loginUser);
                }

                if (PurchaseOrderID != 0)
                {
                    Entity = _entityService.GetPurchaseOrderByID(PurchaseOrderID);

                    Entity.PurchaseType = PurchaseTypes.ListOfCodes.ToList().Find(c => c.CodeID == Entity.PurchaseType.CodeID);

                    Entity.PurchaseStatus = PurchaseStatuses.ListOfCodes.ToList().Find(c => c.CodeID == Entity.PurchaseStatus.CodeID);
                    Entity.setEventHandler(_propertyChangedEventHandler);

                    VisiblePackingSlip = true;
                }
                else
                {
                    DialogParameters diaologParameters = new DialogParameters();
                    diaologParameters = new DialogParameters();
                    diaologParameters.Add("Message", "저장하지 못했습니다.");
                    _dialogService.ShowDialog("InformationDialog", diaologParameters, null);
                }

                IsEnabled = true;
                IsChanged = false;
                IsReadOnly = true;
            }
        }
        /// <summary>
        /// Acts only in Edit mode. When there are unsaved changes, a confirmation is asked first,
        /// and a No answer keeps the edits. Otherwise the order is reloaded by its ID, which drops
        /// the edits, and the form returns to read-only.
        /// </summary>
        protected sealed override void OnCancel()
        {
            if (_mode == Mode.Edit)
            {
                bool result = true;

                if (IsChanged)
                {
                    IDialogParameters parameters = new DialogParameters();

                    parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);

                    // result is read after ShowDialog returns, so this relies on the confirmation
                    // being modal, as Prism's ShowDialog is, and on the callback having already
                    // run.
                    _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                    {
                        if (r.Result == ButtonResult.No)
                            result = false;
                    });
                }

                if (result == true)
                {
                    Entity = _entityService.GetPurchaseOrderByID(Entity.PurchaseOrderID);
                    Entity.setEventHandler(_propertyChangedEventHandler);

                    Entity.PurchaseType = PurchaseTypes.ListOfCodes.ToList().Find(c => c.CodeID == Entity.PurchaseType.CodeID);

                    Entity.PurchaseStatus = PurchaseStatuses.ListOfCodes.ToList().Find(c => c.CodeID == Entity.PurchaseStatus.CodeID);

                    IsChanged = false;
                    IsEnabled = true;
                    IsChanged = false;
                    IsReadOnly = true;
                }
            }
        }
        /// <summary>
        /// Prism listens to this event and closes the hosting window with the given result.
        /// </summary>
        public event Action<IDialogResult> RequestClose;
        /// <summary>
        /// "true" in any letter case returns OK with the current order under "PurchaseOrder";
        /// "false" returns Cancel; any other value, including null, returns None with empty
        /// parameters.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult buttonResult = ButtonResult.None;
            var result = new DialogParameters();

            if (parameter?.ToLower() == "true")
            {
                buttonResult = ButtonResult.OK;
                result.Add("PurchaseOrder", _entity);
            }
            else if (parameter?.ToLower() == "false")
                buttonResult = ButtonResult.Cancel;

            RaiseRequestClose(new DialogResult(buttonResult, result));
        }
        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }
        /// <summary>
        /// Closing is never blocked, whatever the value of IsChanged.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }
        public virtual void OnDialogClosed()
        {
        }
        /// <summary>
        /// Stores the values that OnLoad relies on, so this must run before the view's Loaded
        /// command fires.
        /// </summary>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _mode = parameters.GetValue<Mode>("mode");
            _purchaseOrderID = parameters.GetValue<int>("PurchaseOrderID");
        }
        public void OnPaymentTermRefresh(object sender, RoutedEventArgs e)
        {
            // Clears only the payment terms; nothing else depends on them in this view model.
            Entity.PaymentTerms = null;
        }
        public void OnPaymentMethodRefresh(object sender, RoutedEventArgs e)
        {
            // Cleared directly, because OnPaymentMethodChanged returns early when the method is
            // null and so would leave the bank fields visible.
            Entity.PaymentMethod = null;

            VisibleBank = false;
        }
        /// <summary>
        /// Passes the whole current order object to the report dialog, opens it in the
        /// CustomDialogWindow host and activates the returned window.
        /// </summary>
        private void OnReportPrint()
        {
            var parameters = new DialogParameters();

            parameters.Add("PurchaseOrder", _entity);

            _token = _dialogService.ShowManaged("PurchaseOrderReportDialog", parameters, r =>
            {
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }
    }
}
