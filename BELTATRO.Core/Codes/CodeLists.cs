using BELTATRO.Core.Interfaces;

namespace BELTATRO.Core.Codes
{
    /// <summary>The adhesive types (code type "AdhesiveType").</summary>
    public class AdhesiveTypeCodes : Codes { public AdhesiveTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "AdhesiveType") { } }

    /// <summary>The back sheet types (code type "BacksheetType").</summary>
    public class BackSheetTypeCodes : Codes { public BackSheetTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "BacksheetType") { } }

    /// <summary>The barcode types (code type "BarcodeType").</summary>
    public class BarcodeTypeCodes : Codes { public BarcodeTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "BarcodeType") { } }

    /// <summary>The CMYK print colour options (code type "CMYK").</summary>
    public class CMYKCodes : Codes { public CMYKCodes(ICodeDAL codeDAL) : base(codeDAL, "CMYK") { } }

    /// <summary>The reasons a sales order is cancelled (code type "CancelReason").</summary>
    public class CancelReasonCodes : Codes { public CancelReasonCodes(ICodeDAL codeDAL) : base(codeDAL, "CancelReason") { } }

    /// <summary>The coating types (code type "CoatingType").</summary>
    public class CoatingTypeCodes : Codes { public CoatingTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "CoatingType") { } }

    /// <summary>The first-level product types, a separate list for filter combos (code type "ProductType1").</summary>
    public class ComboProductType1Codes : Codes { public ComboProductType1Codes(ICodeDAL codeDAL) : base(codeDAL, "ProductType1") { } }

    /// <summary>The second-level product types, a separate list for filter combos (code type "ProductType2").</summary>
    public class ComboProductType2Codes : Codes { public ComboProductType2Codes(ICodeDAL codeDAL) : base(codeDAL, "ProductType2") { } }

    /// <summary>The contact point types (code type "ContactPointType").</summary>
    public class ContactPointTypeCodes : Codes { public ContactPointTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "ContactPointType") { } }

    /// <summary>The cultures; each code is named after a culture ("ko-KR", "en-US") (code type "Culture").</summary>
    public class CultureCodes : Codes { public CultureCodes(ICodeDAL codeDAL) : base(codeDAL, "Culture") { } }

    /// <summary>The customer types (code type "CustomerType").</summary>
    public class CustomerTypeCodes : Codes { public CustomerTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "CustomerType") { } }

    /// <summary>The cutting types (code type "CuttingType").</summary>
    public class CuttingTypeCodes : Codes { public CuttingTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "CuttingType") { } }

    /// <summary>The delivery modes (code type "DeliveryMode").</summary>
    public class DeliveryModeCodes : Codes { public DeliveryModeCodes(ICodeDAL codeDAL) : base(codeDAL, "DeliveryMode") { } }

    /// <summary>The dot densities (code type "DotDensity").</summary>
    public class DotDensityCodes : Codes { public DotDensityCodes(ICodeDAL codeDAL) : base(codeDAL, "DotDensity") { } }

    /// <summary>The engraving types (code type "EngravingType").</summary>
    public class EngravingTypeCodes : Codes { public EngravingTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "EngravingType") { } }

    /// <summary>The system environments (code type "EnvironmentType").</summary>
    public class EnvironmentTypeCodes : Codes { public EnvironmentTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "EnvironmentType") { } }

    /// <summary>The equipment types (code type "EquipmentType").</summary>
    public class EquipmentTypeCodes : Codes { public EquipmentTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "EquipmentType") { } }

    /// <summary>The estimate statuses (code type "EstimateStatus").</summary>
    public class EstimateStatusCodes : Codes { public EstimateStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "EstimateStatus") { } }

    /// <summary>The extra attribute groups (code type "ExtraAttributeGroup").</summary>
    public class ExtraAttributeGroupCodes : Codes { public ExtraAttributeGroupCodes(ICodeDAL codeDAL) : base(codeDAL, "ExtraAttributeGroup") { } }

    /// <summary>The extra attribute value types (code type "ExtraAttributeValueType").</summary>
    public class ExtraAttributeValueTypeCodes : Codes { public ExtraAttributeValueTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "ExtraAttributeValueType") { } }

    /// <summary>The attachment types (code type "FileAttachType").</summary>
    public class FileAttachTypeCodes : Codes { public FileAttachTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "FileAttachType") { } }

    /// <summary>The foil types (code type "FoilType").</summary>
    public class FoilTypeCodes : Codes { public FoilTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "FoilType") { } }

    /// <summary>The inventory statuses (code type "InventStatus").</summary>
    public class InventStatusCodes : Codes { public InventStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "InventStatus") { } }

    /// <summary>The inventory transaction reasons (code type "InventTransReason").</summary>
    public class InventTransReasonCodes : Codes { public InventTransReasonCodes(ICodeDAL codeDAL) : base(codeDAL, "InventTransReason") { } }

    /// <summary>The inventory transaction types (code type "InventTransType").</summary>
    public class InventTransTypeCodes : Codes { public InventTransTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "InventTransType") { } }

    /// <summary>The invoicee types (code type "InvoiceeType").</summary>
    public class InvoiceeTypeCodes : Codes { public InvoiceeTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "InvoiceeType") { } }

    /// <summary>The invoice statuses of sales lines (code type "InvoiceStatus").</summary>
    public class InvoiceStatusCodes : Codes { public InvoiceStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "InvoiceStatus") { } }

    /// <summary>The partial adhesive options (code type "IsPartialAdhesive").</summary>
    public class IsPartialAdhesiveCodes : Codes { public IsPartialAdhesiveCodes(ICodeDAL codeDAL) : base(codeDAL, "IsPartialAdhesive") { } }

    /// <summary>The item types (code type "ItemType").</summary>
    public class ItemTypeCodes : Codes { public ItemTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "ItemType") { } }

    /// <summary>The lot types (code type "LotType").</summary>
    public class LotTypeCodes : Codes { public LotTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "LotType") { } }

    /// <summary>The material kinds (code type "MaterialKind").</summary>
    public class MaterialKindCodes : Codes { public MaterialKindCodes(ICodeDAL codeDAL) : base(codeDAL, "MaterialKind") { } }

    /// <summary>The material types (code type "MaterialType").</summary>
    public class MaterialTypeCodes : Codes { public MaterialTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "MaterialType") { } }

    /// <summary>The menu levels; codes "1" and "2" (code type "MenuLevel").</summary>
    public class MenuLevelCodes : Codes { public MenuLevelCodes(ICodeDAL codeDAL) : base(codeDAL, "MenuLevel") { } }

    /// <summary>The paper tube types (code type "PaperTubeType").</summary>
    public class PaperTubeTypeCodes : Codes { public PaperTubeTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "PaperTubeType") { } }

    /// <summary>The payment methods (code type "PaymentMethod").</summary>
    public class PaymentMethodCodes : Codes { public PaymentMethodCodes(ICodeDAL codeDAL) : base(codeDAL, "PaymentMethod") { } }

    /// <summary>The payment terms (code type "PaymentTerms").</summary>
    public class PaymentTermsCodes : Codes { public PaymentTermsCodes(ICodeDAL codeDAL) : base(codeDAL, "PaymentTerms") { } }

    /// <summary>The picking statuses (code type "PickingStatus").</summary>
    public class PickingStatusCodes : Codes { public PickingStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "PickingStatus") { } }

    /// <summary>The price types (code type "PriceType").</summary>
    public class PriceTypeCodes : Codes { public PriceTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "PriceType") { } }

    /// <summary>The printing resolutions (code type "PrintingResolution").</summary>
    public class PrintingResolutionCodes : Codes { public PrintingResolutionCodes(ICodeDAL codeDAL) : base(codeDAL, "PrintingResolution") { } }

    /// <summary>The product attributes (code type "ProductAttribute").</summary>
    public class ProductAttributeCodes : Codes { public ProductAttributeCodes(ICodeDAL codeDAL) : base(codeDAL, "ProductAttribute") { } }

    /// <summary>The first-level product categories (code type "ProductCategory1").</summary>
    public class ProductCategory1Codes : Codes { public ProductCategory1Codes(ICodeDAL codeDAL) : base(codeDAL, "ProductCategory1") { } }

    /// <summary>The second-level product categories (code type "ProductCategory2").</summary>
    public class ProductCategory2Codes : Codes { public ProductCategory2Codes(ICodeDAL codeDAL) : base(codeDAL, "ProductCategory2") { } }

    /// <summary>The first-level product types (code type "ProductType1").</summary>
    public class ProductType1Codes : Codes { public ProductType1Codes(ICodeDAL codeDAL) : base(codeDAL, "ProductType1") { } }

    /// <summary>The second-level product types (code type "ProductType2").</summary>
    public class ProductType2Codes : Codes { public ProductType2Codes(ICodeDAL codeDAL) : base(codeDAL, "ProductType2") { } }

    /// <summary>The purchase statuses (code type "PurchaseStatus").</summary>
    public class PurchaseStatusCodes : Codes { public PurchaseStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "PurchaseStatus") { } }

    /// <summary>The purchase types (code type "PurchaseType").</summary>
    public class PurchaseTypeCodes : Codes { public PurchaseTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "PurchaseType") { } }

    /// <summary>The quotation option kinds (code type "QuotationOptionKind").</summary>
    public class QuotationOptionKindCodes : Codes { public QuotationOptionKindCodes(ICodeDAL codeDAL) : base(codeDAL, "QuotationOptionKind") { } }

    /// <summary>The quotation statuses (code type "QuotationStatus").</summary>
    public class QuotationStatusCodes : Codes { public QuotationStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "QuotationStatus") { } }

    /// <summary>The roll types (code type "RollType").</summary>
    public class RollTypeCodes : Codes { public RollTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "RollType") { } }

    /// <summary>The sales order statuses (code type "SalesStatus").</summary>
    public class SalesStatusCodes : Codes { public SalesStatusCodes(ICodeDAL codeDAL) : base(codeDAL, "SalesStatus") { } }

    /// <summary>The sales order types (code type "SalesType").</summary>
    public class SalesTypeCodes : Codes { public SalesTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "SalesType") { } }

    /// <summary>The transaction types (code type "TransactionType").</summary>
    public class TransactionTypeCodes : Codes { public TransactionTypeCodes(ICodeDAL codeDAL) : base(codeDAL, "TransactionType") { } }

    /// <summary>The units of measure (code type "UOM").</summary>
    public class UOMCodes : Codes { public UOMCodes(ICodeDAL codeDAL) : base(codeDAL, "UOM") { } }
}
