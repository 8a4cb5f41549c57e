/*
 * Registers the Distribution module's services, data access classes, code lists, navigable views
 * and dialogs with Prism's container when the module is loaded. All of the work is in
 * RegisterTypes; OnInitialized is empty, so nothing is resolved, shown or navigated to at load
 * time. Services and DALs use plain Register, which gives a new instance on each resolution, with
 * constructor dependencies resolved from the container at that moment. Code lists use
 * RegisterSingleton, so every service and view model that takes one gets the same instance.
 * SalesOrderService and ProductManufacturingProcessService, for example, are built from these
 * registrations with their DALs and code lists.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.DAL.Distribution;
using BELTATRO.DAL.Production;
using BELTATRO.Module.Distribution.Services;
using BELTATRO.Module.Distribution.Views;
using Prism.Ioc;
using Prism.Modularity;

namespace BELTATRO.Module.Distribution
{
    /// <summary>
    /// Prism module of the Distribution part, listed in App.config. Registers its services and
    /// DALs, the code lists its screens use, its views under the names the menu rows, regions and
    /// navigation calls use (the class names), and its dialogs under the names the view models
    /// open them by. The App registers ILocationDAL, ICodeDAL, ICurrencyDAL, Currencies,
    /// Locations, EnvironmentTypeCodes and OrganizationalUnits; InfraModule registers CultureCodes,
    /// MenuLevelCodes and FileAttachTypeCodes.
    /// </summary>
    public class DistributionModule : IModule
    {
        /// <summary>
        /// Nothing runs after registration. This module places no view into a region here, so its
        /// screens appear only when something navigates to, or opens, them by their registered
        /// names.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        /// <summary>
        /// Prism calls this before OnInitialized. The order of the registrations below does not
        /// matter for resolution, because the container builds each constructor's arguments only
        /// when the type is resolved. What matters is that every type a constructor asks for has
        /// been registered, here or by another module, before that first resolution; otherwise
        /// resolving the service fails.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            #region 서비스
            // Each service interface maps to its implementation as a transient registration: two
            // resolutions give two separate instances, so a service must not count on state shared
            // with another consumer of the same interface.
            containerRegistry.Register<IBaseCalculationService, BaseCalculationService>();
            containerRegistry.Register<ICustomerService, CustomerService>();
            containerRegistry.Register<IEstimateService, EstimateService>();
            containerRegistry.Register<IExtraAttributeService, ExtraAttributeService>();
            containerRegistry.Register<IInventTransService, InventTransService>();
            containerRegistry.Register<IInventoryService, InventoryService>();
            containerRegistry.Register<ILaminatingPriceService, LaminatingPriceService>();
            containerRegistry.Register<ILocationService, LocationService>();
            containerRegistry.Register<ILotService, LotService>();
            containerRegistry.Register<IMaterialPriceService, MaterialPriceService>();
            containerRegistry.Register<INoticsService, NoticsService>();
            containerRegistry.Register<IPickingListService, PickingListService>();
            containerRegistry.Register<IPriceService, PriceService>();
            containerRegistry.Register<IProductService, ProductService>();
            // These two distribution services sit over production-side DALs
            // (IProductManufacturingProcessDAL, IProductQualityCheckListDAL) registered in the
            // second DAL group below; removing those registrations makes these services
            // unresolvable.
            containerRegistry.Register<IProductManufacturingProcessService, ProductManufacturingProcessService>();
            containerRegistry.Register<IProductQualityCheckListService, ProductQualityCheckListService>();
            containerRegistry.Register<IPurchaseOrderService, PurchaseOrderService>();
            containerRegistry.Register<IPurchaseReceiptService, PurchaseReceiptService>();
            containerRegistry.Register<IQuotationOptionService, QuotationOptionService>();
            containerRegistry.Register<IQuotationService, QuotationService>();
            containerRegistry.Register<ISalesIssueService, SalesIssueService>();
            containerRegistry.Register<ISalesOrderService, SalesOrderService>();
            containerRegistry.Register<IVendorService, VendorService>();
            containerRegistry.Register<IWeeklyWorkReportService, WeeklyWorkReportService>();
            containerRegistry.Register<IWoodPatternService, WoodPatternService>();
            #endregion

            #region DAL
            // DALs are transient as well, so each service instance built from the container
            // receives its own DAL instance.
            containerRegistry.Register<IBaseCalculationDAL, BaseCalculationDAL>();
            containerRegistry.Register<ICustomerDAL, CustomerDAL>();
            containerRegistry.Register<IEstimateDAL, EstimateDAL>();
            containerRegistry.Register<IExtraAttributeDAL, ExtraAttributeDAL>();
            containerRegistry.Register<IInventTransDAL, InventTransDAL>();
            containerRegistry.Register<IInventoryDAL, InventoryDAL>();
            containerRegistry.Register<ILaminatingPriceDAL, LaminatingPriceDAL>();
            containerRegistry.Register<ILotDAL, LotDAL>();
            containerRegistry.Register<IMaterialPriceDAL, MaterialPriceDAL>();
            containerRegistry.Register<INoticsDAL, NoticsDAL>();
            containerRegistry.Register<IPickingListDAL, PickingListDAL>();
            containerRegistry.Register<IPriceDAL, PriceDAL>();
            containerRegistry.Register<IProductDAL, ProductDAL>();
            containerRegistry.Register<IPurchaseOrderDAL, PurchaseOrderDAL>();
            containerRegistry.Register<IPurchaseReceiptDAL, PurchaseReceiptDAL>();
            containerRegistry.Register<IQuotationDAL, QuotationDAL>();
            containerRegistry.Register<IQuotationOptionDAL, QuotationOptionDAL>();
            containerRegistry.Register<ISalesIssueDAL, SalesIssueDAL>();
            containerRegistry.Register<ISalesOrderDAL, SalesOrderDAL>();
            containerRegistry.Register<IVendorDAL, VendorDAL>();
            containerRegistry.Register<IWeeklyWorkReportDAL, WeeklyWorkReportDAL>();
            containerRegistry.Register<IWoodPatternDAL, WoodPatternDAL>();

            // This second group maps production-side DAL interfaces. Among them are the DALs the
            // shown services take alongside their own: IProductManufacturingProcessDAL for
            // ProductManufacturingProcessService, IProductQualityCheckListDAL for
            // ProductQualityCheckListService and ISalesLineProcessAttributeDAL for
            // SalesOrderService.
            containerRegistry.Register<IConformityDAL, ConformityDAL>();
            containerRegistry.Register<IEquipmentDAL, EquipmentDAL>();
            containerRegistry.Register<IManufacturingProcessDAL, ManufacturingProcessDAL>();
            containerRegistry.Register<IProductManufacturingProcessDAL, ProductManufacturingProcessDAL>();
            containerRegistry.Register<IProductQualityCheckListDAL, ProductQualityCheckListDAL>();
            containerRegistry.Register<IProductionOrderDAL, ProductionOrderDAL>();
            containerRegistry.Register<IProductionOrderResultDAL, ProductionOrderResultDAL>();
            containerRegistry.Register<IProductionQualityCheckResultDAL, ProductionQualityCheckResultDAL>();
            containerRegistry.Register<IQualityCheckListDAL, QualityCheckListDAL>();
            containerRegistry.Register<IQualityCheckPointDAL, QualityCheckPointDAL>();
            containerRegistry.Register<IQualityValueDAL, QualityValueDAL>();
            // SalesOrderService reads and writes the lines' process attributes through this DAL,
            // so without it the sales order service cannot be built.
            containerRegistry.Register<ISalesLineProcessAttributeDAL, SalesLineProcessAttributeDAL>();
            containerRegistry.Register<ISalesProductionDAL, SalesProductionDAL>();
            containerRegistry.Register<IWorkerDAL, WorkerDAL>();
            #endregion

            #region 코드 목록
            // Code lists are singletons, so every consumer holds the same instance. The services
            // above look up Code objects in ListOfCodes by ID, so a code they put on a model is
            // the very object any other holder of that list sees.
            containerRegistry.RegisterSingleton<AdhesiveTypeCodes>();
            containerRegistry.RegisterSingleton<BackSheetTypeCodes>();
            containerRegistry.RegisterSingleton<BarcodeTypeCodes>();
            containerRegistry.RegisterSingleton<CMYKCodes>();
            containerRegistry.RegisterSingleton<CancelReasonCodes>();
            containerRegistry.RegisterSingleton<CoatingTypeCodes>();
            containerRegistry.RegisterSingleton<ComboProductType1Codes>();
            containerRegistry.RegisterSingleton<ComboProductType2Codes>();
            containerRegistry.RegisterSingleton<ContactPointTypeCodes>();
            containerRegistry.RegisterSingleton<CustomerTypeCodes>();
            containerRegistry.RegisterSingleton<CuttingTypeCodes>();
            containerRegistry.RegisterSingleton<DeliveryModeCodes>();
            containerRegistry.RegisterSingleton<DotDensityCodes>();
            containerRegistry.RegisterSingleton<EngravingTypeCodes>();
            containerRegistry.RegisterSingleton<EquipmentTypeCodes>();
            containerRegistry.RegisterSingleton<EstimateStatusCodes>();
            containerRegistry.RegisterSingleton<ExtraAttributeGroupCodes>();
            containerRegistry.RegisterSingleton<ExtraAttributeValueTypeCodes>();
            containerRegistry.RegisterSingleton<FoilTypeCodes>();
            containerRegistry.RegisterSingleton<InventStatusCodes>();
            containerRegistry.RegisterSingleton<InventTransReasonCodes>();
            containerRegistry.RegisterSingleton<InventTransTypeCodes>();
            containerRegistry.RegisterSingleton<InvoiceeTypeCodes>();
            containerRegistry.RegisterSingleton<InvoiceStatusCodes>();
            containerRegistry.RegisterSingleton<IsPartialAdhesiveCodes>();
            containerRegistry.RegisterSingleton<ItemTypeCodes>();
            containerRegistry.RegisterSingleton<LotTypeCodes>();
            containerRegistry.RegisterSingleton<MaterialKindCodes>();
            containerRegistry.RegisterSingleton<MaterialTypeCodes>();
            containerRegistry.RegisterSingleton<PaperTubeTypeCodes>();
            containerRegistry.RegisterSingleton<PaymentMethodCodes>();
            containerRegistry.RegisterSingleton<PaymentTermsCodes>();
            containerRegistry.RegisterSingleton<PickingStatusCodes>();
            containerRegistry.RegisterSingleton<PriceTypeCodes>();
            containerRegistry.RegisterSingleton<PrintingResolutionCodes>();
            containerRegistry.RegisterSingleton<ProductAttributeCodes>();
            containerRegistry.RegisterSingleton<ProductCategory1Codes>();
            containerRegistry.RegisterSingleton<ProductCategory2Codes>();
            containerRegistry.RegisterSingleton<ProductType1Codes>();
            containerRegistry.RegisterSingleton<ProductType2Codes>();
            containerRegistry.RegisterSingleton<PurchaseStatusCodes>();
            containerRegistry.RegisterSingleton<PurchaseTypeCodes>();
            containerRegistry.RegisterSingleton<QuotationOptionKindCodes>();
            containerRegistry.RegisterSingleton<QuotationStatusCodes>();
            containerRegistry.RegisterSingleton<RollTypeCodes>();
            // SalesOrderService finds the codes named "Open" and "Invoiced" in this list, and
            // "NotInvoiced" and "Invoiced" in InvoiceStatusCodes, with First; a list that lacks
            // those names makes its saves throw.
            containerRegistry.RegisterSingleton<SalesStatusCodes>();
            containerRegistry.RegisterSingleton<SalesTypeCodes>();
            containerRegistry.RegisterSingleton<TransactionTypeCodes>();
            // UOMCodes is taken by both ProductManufacturingProcessService and SalesOrderService.
            // SalesOrderService also takes the sales type, sales status, cancel reason, invoice
            // status, payment terms, payment method, delivery mode and item type lists from this
            // group.
            containerRegistry.RegisterSingleton<UOMCodes>();
            #endregion

            #region 화면 (탭 화면과 영역 화면)
            // RegisterForNavigation without a name registers each view under its class name.
            // Renaming a view class changes the key it is reached by, so every string that
            // navigates to it has to change with it.
            containerRegistry.RegisterForNavigation<CustomerList>();
            containerRegistry.RegisterForNavigation<CustomerDetails>();
            containerRegistry.RegisterForNavigation<VendorList>();
            containerRegistry.RegisterForNavigation<VendorDetails>();
            containerRegistry.RegisterForNavigation<LocationList>();
            containerRegistry.RegisterForNavigation<LocationDetails>();
            containerRegistry.RegisterForNavigation<ProductList>();
            containerRegistry.RegisterForNavigation<ProductDetails>();
            // The ForSYBEVAN views are navigation targets separate from ProductList and
            // ProductDetails. Both pairs are registered, so which one a caller gets depends only
            // on the name it navigates to.
            containerRegistry.RegisterForNavigation<ProductListForSYBEVAN>();
            containerRegistry.RegisterForNavigation<ProductDetailsForSYBEVAN>();
            containerRegistry.RegisterForNavigation<ProductAttributeList>();
            containerRegistry.RegisterForNavigation<ProductAttributeDetails>();
            containerRegistry.RegisterForNavigation<ExtraAttributeList>();
            containerRegistry.RegisterForNavigation<ExtraAttributeDetails>();
            containerRegistry.RegisterForNavigation<WoodPatternList>();
            // From here down several screens register only a list view, with no details view
            // registered for navigation.
            containerRegistry.RegisterForNavigation<BaseCalculationList>();
            containerRegistry.RegisterForNavigation<LaminatingPriceList>();
            containerRegistry.RegisterForNavigation<MaterialPriceList>();
            containerRegistry.RegisterForNavigation<PurchasePriceList>();
            containerRegistry.RegisterForNavigation<SalesPriceList>();
            containerRegistry.RegisterForNavigation<QuotationOptionList>();
            containerRegistry.RegisterForNavigation<NoticsList>();
            containerRegistry.RegisterForNavigation<WeeklyWorkReportList>();
            containerRegistry.RegisterForNavigation<SalesOrderList>();
            containerRegistry.RegisterForNavigation<SalesOrderDetails>();
            containerRegistry.RegisterForNavigation<PurchaseOrderList>();
            containerRegistry.RegisterForNavigation<PurchaseOrderDetails>();
            containerRegistry.RegisterForNavigation<InventoryList>();
            containerRegistry.RegisterForNavigation<InventoryDetails>();
            containerRegistry.RegisterForNavigation<InventTransList>();
            containerRegistry.RegisterForNavigation<EstimateList>();
            #endregion

            #region 대화 상자
            // RegisterDialog without a name registers each dialog under its class name for Prism's
            // dialog service; a request to show a dialog by any other name finds nothing.
            containerRegistry.RegisterDialog<CustomerLookupDialog>();
            containerRegistry.RegisterDialog<VendorLookupDialog>();
            containerRegistry.RegisterDialog<ProductLookupDialog>();
            containerRegistry.RegisterDialog<ProductDetailsDialog>();
            // The SYBEVAN product details dialog is registered next to ProductDetailsDialog in the
            // same way as the navigation views, so callers choose between the two by name.
            containerRegistry.RegisterDialog<ProductDetailsDialogForSYBEVAN>();
            containerRegistry.RegisterDialog<ProductAttributeDialog>();
            containerRegistry.RegisterDialog<ProductBarcodeDialog>();
            containerRegistry.RegisterDialog<ProductManufacturingProcessDialog>();
            containerRegistry.RegisterDialog<ProductQualityCheckListDialog>();
            containerRegistry.RegisterDialog<ExtraAttributeDialog>();
            containerRegistry.RegisterDialog<NoticsDialog>();
            containerRegistry.RegisterDialog<WeeklyWorkReportDialog>();
            containerRegistry.RegisterDialog<SalesOrderDetailsDialog>();
            containerRegistry.RegisterDialog<SalesOrderLookupDialog>();
            containerRegistry.RegisterDialog<PickingListDialog>();
            containerRegistry.RegisterDialog<PackingSlipDialog>();
            containerRegistry.RegisterDialog<SalesIssueDetailsDialog>();
            containerRegistry.RegisterDialog<SalesIssueInventoryListDialog>();
            containerRegistry.RegisterDialog<SalesIssueRecordDialog>();
            containerRegistry.RegisterDialog<SalesIssueTestReportDialog>();
            containerRegistry.RegisterDialog<ShowInvoiceDialog>();
            containerRegistry.RegisterDialog<TransactionStatementReportDialog>();
            containerRegistry.RegisterDialog<PurchaseOrderDetailsDialog>();
            containerRegistry.RegisterDialog<PurchaseOrderReportDialog>();
            containerRegistry.RegisterDialog<PurchaseReceiptDetailsDialog>();
            // Although their names end in Details, these inventory screens are registered as
            // dialogs and not for navigation, so they can only be opened through the dialog
            // service and not through RequestNavigate.
            containerRegistry.RegisterDialog<InventoryTransDetails>();
            containerRegistry.RegisterDialog<InventoryReceiptDetails>();
            containerRegistry.RegisterDialog<InventoryIssueDetails>();
            containerRegistry.RegisterDialog<InventoryMovementDetails>();
            containerRegistry.RegisterDialog<InventoryAdjustmentDetails>();
            containerRegistry.RegisterDialog<InventTransListByProductDialog>();
            containerRegistry.RegisterDialog<EstimateDetailsDialog>();
            containerRegistry.RegisterDialog<EstimateDialog>();
            #endregion
        }
    }
}
