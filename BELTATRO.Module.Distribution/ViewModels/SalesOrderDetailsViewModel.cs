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
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// One sales order in the SalesOrderDetails region of the sales order list: header codes,
    /// lines, and the material, coating and process attributes of the selected line's product.
    /// The list shows an order with the "Show" navigation command; Edit, Save and Cancel act here.
    /// Lines are added with a product lookup and soft-deleted through their Action.
    /// </summary>
    public class SalesOrderDetailsViewModel : SelfEnableListDetailsViewModelBase<SalesOrder, ISalesOrderService>, INavigationAware, IConfirmNavigationRequest
    {
        #region 멤버 변수
        protected IDialogService _dialogService;
        private IProductService _productService;
        private IPriceService _priceService;
        private SalesLine _selectedSalesLine;
        private Product _selectedProduct;
        private ICollectionView _salesLineCollection;
        #endregion

        #region 생성자
        public SalesOrderDetailsViewModel(ISalesOrderService salesOrderService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService,
            IProductService productService, IPriceService priceService, Currencies currencies,
            SalesTypeCodes salesTypeCodes, SalesStatusCodes salesStatusCodes, CancelReasonCodes cancelReasonCodes, PaymentTermsCodes paymentTermsCodes,
            PaymentMethodCodes paymentMethodCodes, ItemTypeCodes itemTypeCodes, BackSheetTypeCodes backSheetTypeCodes, AdhesiveTypeCodes adhesiveTypeCodes,
            MaterialTypeCodes materialTypeCodes, CoatingTypeCodes coatingTypeCodes, PaperTubeTypeCodes paperTubeTypeCodes, EngravingTypeCodes engravingTypeCodes,
            PrintingResolutionCodes printingResolutionCodes, DotDensityCodes dotDensityCodes)
            : base(salesOrderService, loginUser, ea)
        {
            _dialogService = dialogService;
            _productService = productService;
            _priceService = priceService;
            Currencies = currencies;
            SalesTypes = salesTypeCodes;
            SalesStatuses = salesStatusCodes;
            CancelReasons = cancelReasonCodes;
            PaymentTerms = paymentTermsCodes;
            PaymentMethods = paymentMethodCodes;
            ItemTypes = itemTypeCodes;
            BacksheetTypes = backSheetTypeCodes;
            AdhesiveTypes = adhesiveTypeCodes;
            MaterialTypes = materialTypeCodes;
            CoatingTypes = coatingTypeCodes;
            PaperTubeTypes = paperTubeTypeCodes;
            EngravingTypes = engravingTypeCodes;
            PrintingResolutions = printingResolutionCodes;
            DotDensities = dotDensityCodes;

            ProductLookupCommand = new DelegateCommand<object>(OnProductLookup);
            CancelOrderCommand = new DelegateCommand(OnCancelOrder);
        }
        #endregion

        #region 명령
        public DelegateCommand<object> ProductLookupCommand { get; private set; }
        public DelegateCommand CancelOrderCommand { get; private set; }
        #endregion

        #region 프로퍼티
        public Currencies Currencies { get; }
        public SalesTypeCodes SalesTypes { get; }
        public SalesStatusCodes SalesStatuses { get; }
        public CancelReasonCodes CancelReasons { get; }
        public PaymentTermsCodes PaymentTerms { get; }
        public PaymentMethodCodes PaymentMethods { get; }
        public ItemTypeCodes ItemTypes { get; }
        public BackSheetTypeCodes BacksheetTypes { get; }
        public AdhesiveTypeCodes AdhesiveTypes { get; }
        public MaterialTypeCodes MaterialTypes { get; }
        public CoatingTypeCodes CoatingTypes { get; }
        public PaperTubeTypeCodes PaperTubeTypes { get; }
        public EngravingTypeCodes EngravingTypes { get; }
        public PrintingResolutionCodes PrintingResolutions { get; }
        public DotDensityCodes DotDensities { get; }

        /// <summary>
        /// Choosing a line loads its product with the product's material (ProductProductAttribute)
        /// and process (ProductProcessAttribute) attributes into SelectedProduct.
        /// </summary>
        public SalesLine SelectedSalesLine
        {
            get { return _selectedSalesLine; }
            set
            {
                SetProperty(ref _selectedSalesLine, value);
                SelectedProduct = value?.Item == null ? null : _productService.GetProductByID(value.Item.ProductID);
                OnSelectedSalesLineChanged();
            }
        }

        public Product SelectedProduct
        {
            get { return _selectedProduct; }
            set { SetProperty(ref _selectedProduct, value); }
        }

        /// <summary>
        /// The order's lines without those marked for deletion; they stay in Entity.SalesLines so
        /// that the save deletes them.
        /// </summary>
        public ICollectionView SalesLineCollection
        {
            get { return _salesLineCollection; }
            set { SetProperty(ref _salesLineCollection, value); }
        }
        #endregion

        #region IConfirmNavigationRequest
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            continuationCallback(ConfirmDiscardChanges());
        }
        #endregion

        #region INavigationAware
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");
            if (navigationContext.Parameters.GetValue<string>("Command") != "Show")
                return;

            if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                Nothing = true;
            else
            {
                ShowSalesOrder(navigationContext.Parameters.GetValue<int>("SalesOrderID"));
                Nothing = false;
            }
            IsReadOnly = true;
            IsEnabled = false;
            IsChanged = false;
        }
        #endregion

        #region 명령구현
        protected override void OnEdit()
        {
            if (Entity == null)
                return;
            IsReadOnly = false;
            IsEnabled = true;
        }

        /// <summary>
        /// A new line needs the customer, whose sales price the product lookup reads. It starts as
        /// a product in the order's currency and expected shipping date.
        /// </summary>
        protected sealed override void OnNew()
        {
            if (Entity.Customer == null)
            {
                ShowInformation("Information.SelectCustomer");
                return;
            }
            var salesLine = new SalesLine
            {
                Action = ListAction.Add,
                ItemType = ItemTypes.ListOfCodes.FirstOrDefault(c => c.CodeName == "Product"),
                Currency = Entity.Currency,
                ExpectedShippingDate = Entity.ExpectedShippingDate
            };
            Entity.SalesLines.Add(salesLine);
            SelectedSalesLine = salesLine;
        }

        /// <summary>
        /// A selected line never stored is dropped with its process attribute; a stored one is
        /// marked for deletion and hidden.
        /// </summary>
        protected sealed override void OnDelete()
        {
            foreach (var salesLine in Entity.SalesLines.Where(l => l.IsSelected).ToList())
            {
                if (salesLine.Action == ListAction.Add)
                {
                    Entity.SalesLines.Remove(salesLine);
                    foreach (var attribute in Entity.SalesLineProcessAttributes.Where(a => a.SalesLine == salesLine).ToList())
                        Entity.SalesLineProcessAttributes.Remove(attribute);
                }
                else
                    salesLine.Action = ListAction.Delete;
                IsChanged = true;
            }
            SalesLineCollection.Refresh();
        }

        protected sealed override void OnRefresh()
        {
            SalesLineCollection?.Refresh();
        }

        protected override void OnSave()
        {
            if (!ChkSave())
                return;

            var isNew = Entity.SalesOrderID == 0;
            if (isNew)
                _entityService.AddSalesOrder(Entity, Entity.SalesLineProcessAttributes, _loginUser);
            else
                _entityService.UpdateSalesOrder(Entity, Entity.SalesLineProcessAttributes, _loginUser);

            ShowSalesOrder(Entity.SalesOrderID);
            IsReadOnly = true;
            IsEnabled = false;
            IsChanged = false;
            _eventAggregator.GetEvent<SalesOrderUpdatedEvent>().Publish(new EventArgsStrInt(isNew ? "NEW" : "Update", Entity.SalesOrderID, _hashcode));
        }

        /// <summary>
        /// Edits are dropped by reading the stored order again (after confirmation).
        /// </summary>
        protected override void OnCancel()
        {
            if (!ConfirmDiscardChanges())
                return;
            if (Entity.SalesOrderID != 0)
                ShowSalesOrder(Entity.SalesOrderID);
            IsReadOnly = true;
            IsEnabled = false;
            IsChanged = false;
        }

        /// <summary>
        /// Cancels the order with the chosen cancel reason: the order is saved with the reason,
        /// then cancelled. The procedure refuses an order that already has inventory transactions.
        /// </summary>
        private void OnCancelOrder()
        {
            if (Entity == null || Entity.SalesOrderID == 0)
                return;
            if (Entity.CancelReason == null)
            {
                ShowInformation("Information.SelectCancelReason");
                return;
            }

            _entityService.UpdateSalesOrder(Entity, Entity.SalesLineProcessAttributes, _loginUser);
            if (_entityService.CancelOrder(Entity, _loginUser) != QueryResult.Success)
                ShowInformation("Information.ImpossibleCancelSalesOrder");

            ShowSalesOrder(Entity.SalesOrderID);
            IsReadOnly = true;
            IsEnabled = false;
            IsChanged = false;
            _eventAggregator.GetEvent<SalesOrderUpdatedEvent>().Publish(new EventArgsStrInt("Update", Entity.SalesOrderID, _hashcode));
        }

        /// <summary>
        /// Places the product lookup below the line's product box and puts the chosen product on
        /// that line with its unit, and the customer's sales price when there is one.
        /// </summary>
        private void OnProductLookup(object parameter)
        {
            SelectedSalesLine = (parameter as FrameworkElement)?.DataContext as SalesLine ?? SelectedSalesLine;
            if (SelectedSalesLine == null || Entity.Customer == null)
                return;

            _dialogService.ShowDialog("ProductLookupDialog", LookupPosition(parameter), r =>
            {
                if (r.Result != ButtonResult.OK)
                    return;
                var product = r.Parameters.GetValue<Product>("SelectedProduct");
                SelectedSalesLine.Item = product;
                SelectedSalesLine.UOM = product.UOM;
                var price = _priceService.GetSalesPrice(product.ProductID, Entity.Customer.CustomerID, Entity.OrderedDate);
                if (price.PriceID != 0)
                {
                    SelectedSalesLine.UnitPrice = price.UnitPrice;
                    SelectedSalesLine.Currency = price.Currency;
                }
                SelectedProduct = _productService.GetProductByID(product.ProductID);
            });
        }
        #endregion

        #region 도움 메소드
        protected virtual void OnSelectedSalesLineChanged()
        {
        }

        protected void ShowSalesOrder(int salesOrderID)
        {
            SetEntity(_entityService.GetSalesOrderByID(salesOrderID));
        }

        /// <summary>
        /// Shows the order and its first line.
        /// </summary>
        protected virtual void SetEntity(SalesOrder salesOrder)
        {
            Entity = salesOrder;
            Entity.setEventHandler(_propertyChangedEventHandler);
            SalesLineCollection = CollectionViewSource.GetDefaultView(Entity.SalesLines);
            SalesLineCollection.Filter = line => ((SalesLine)line).Action != ListAction.Delete;
            SelectedSalesLine = Entity.SalesLines.FirstOrDefault();
        }

        /// <summary>
        /// Stops at the first failure with one message: customer, at least one line, then per line
        /// a product and a quantity.
        /// </summary>
        protected bool ChkSave()
        {
            var lines = Entity.SalesLines.Where(l => l.Action != ListAction.Delete).ToList();
            if (Entity.Customer == null)
                ShowInformation("Information.SelectCustomer");
            else if (lines.Count == 0)
                ShowInformation("Information.AddSalesLine");
            else if (lines.Any(l => l.Item == null))
                ShowInformation("Information.SelectProduct");
            else if (lines.Any(l => l.Qty <= 0))
                ShowInformation("Information.EnterQty");
            else
                return true;
            return false;
        }

        /// <summary>
        /// True when there are no unsaved edits or the user chooses to drop them.
        /// </summary>
        protected bool ConfirmDiscardChanges()
        {
            var result = true;
            if (IsChanged)
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r => result = r.Result != ButtonResult.No);
            }
            return result;
        }

        protected void ShowInformation(string resourceKey)
        {
            var parameters = new DialogParameters();
            parameters.Add("Message", (string)Application.Current.Resources[resourceKey]);
            _dialogService.ShowDialog("InformationDialog", parameters, null);
        }

        /// <summary>
        /// "X" and "Y" of a lookup dialog: just below the clicked control, in device-independent
        /// units.
        /// </summary>
        protected static DialogParameters LookupPosition(object parameter)
        {
            var control = (Control)parameter;
            Point point = PresentationSource.FromVisual(control).CompositionTarget.TransformFromDevice.Transform(control.PointToScreen(new Point(0, 0)));
            var parameters = new DialogParameters();
            parameters.Add("X", point.X);
            parameters.Add("Y", point.Y + control.ActualHeight);
            return parameters;
        }
        #endregion
    }
}
