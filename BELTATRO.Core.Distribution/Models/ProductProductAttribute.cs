/*
 * Holds the material settings of one product, optionally tied to a sales line, as two parallel
 * groups of fields for a first and a second material, followed by coating, paper tube and foil
 * details. Each group has a material, back sheet and adhesive type as Code objects, a vendor,
 * sizes, a number of colors, a CMYK flag and ten color slots. Nothing here ties the number of
 * colors to how many slots are filled, or checks the two groups against each other. Every setter
 * stores the value and raises a change notification with the property's name as a literal string.
 */
using BELTATRO.Core.Codes;

// 제품 자재 속성
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 제품 자재 속성
    /// </summary>
    public class ProductProductAttribute : Classes.DomainObject
    {
        private int _productProductAttributeID;
        public int ProductProductAttributeID { get => _productProductAttributeID; set { _productProductAttributeID = value; OnPropertyChanged("ProductProductAttributeID"); } }

        /// <summary>
        /// A plain int, so 0 when unset; SalesLineID below is nullable, so a row can belong to the
        /// product alone.
        /// </summary>
        private int _productID;
        public int ProductID { get => _productID; set { _productID = value; OnPropertyChanged("ProductID"); } }

        private int? _salesLineID;
        public int? SalesLineID { get => _salesLineID; set { _salesLineID = value; OnPropertyChanged("SalesLineID"); } }

        /// <summary>
        /// The first material's type, back sheet and adhesive are separate Code choices, and any of
        /// them may be null.
        /// </summary>
        private Code _material1Type;
        public Code Material1Type { get => _material1Type; set { _material1Type = value; OnPropertyChanged("Material1Type"); } }

        private Code _material1BacksheetType;
        public Code Material1BacksheetType { get => _material1BacksheetType; set { _material1BacksheetType = value; OnPropertyChanged("Material1BacksheetType"); } }

        private Code _material1AdhesiveType;
        public Code Material1AdhesiveType { get => _material1AdhesiveType; set { _material1AdhesiveType = value; OnPropertyChanged("Material1AdhesiveType"); } }

        /// <summary>
        /// The vendor is held as a whole Vendor object, not its ID.
        /// </summary>
        private Vendor _material1Vendor;
        public Vendor Material1Vendor { get => _material1Vendor; set { _material1Vendor = value; OnPropertyChanged("Material1Vendor"); } }

        /// <summary>
        /// Sizes are nullable, so a size that was never entered stays null rather than 0; no width
        /// or height is checked against another.
        /// </summary>
        private double? _material1Width;
        public double? Material1Width { get => _material1Width; set { _material1Width = value; OnPropertyChanged("Material1Width"); } }

        /// <summary>
        /// Height, like width, is a nullable double with no unit or range checked here.
        /// </summary>
        private double? _material1Height;
        public double? Material1Height { get => _material1Height; set { _material1Height = value; OnPropertyChanged("Material1Height"); } }

        /// <summary>
        /// Nullable and never compared with the color slots below, so it may differ from how many
        /// of them are filled.
        /// </summary>
        private int? _material1NumberOfColors;
        public int? Material1NumberOfColors { get => _material1NumberOfColors; set { _material1NumberOfColors = value; OnPropertyChanged("Material1NumberOfColors"); } }

        /// <summary>
        /// MaterialWidth is a separate value from Width; the code computes neither from the other.
        /// </summary>
        private double? _material1MaterialWidth;
        public double? Material1MaterialWidth { get => _material1MaterialWidth; set { _material1MaterialWidth = value; OnPropertyChanged("Material1MaterialWidth"); } }

        /// <summary>
        /// A plain bool, false until set, so a new row reads as not CMYK.
        /// </summary>
        private bool _material1ColorCMYK;
        public bool Material1ColorCMYK { get => _material1ColorCMYK; set { _material1ColorCMYK = value; OnPropertyChanged("Material1ColorCMYK"); } }

        /// <summary>
        /// Color slots 1 to 10 are independent strings; none is required and no order of filling is
        /// enforced.
        /// </summary>
        private string _material1Color1;
        public string Material1Color1 { get => _material1Color1; set { _material1Color1 = value; OnPropertyChanged("Material1Color1"); } }

        private string _material1Color2;
        public string Material1Color2 { get => _material1Color2; set { _material1Color2 = value; OnPropertyChanged("Material1Color2"); } }

        private string _material1Color3;
        public string Material1Color3 { get => _material1Color3; set { _material1Color3 = value; OnPropertyChanged("Material1Color3"); } }

        private string _material1Color4;
        public string Material1Color4 { get => _material1Color4; set { _material1Color4 = value; OnPropertyChanged("Material1Color4"); } }

        private string _material1Color5;
        public string Material1Color5 { get => _material1Color5; set { _material1Color5 = value; OnPropertyChanged("Material1Color5"); } }

        private string _material1Color6;
        public string Material1Color6 { get => _material1Color6; set { _material1Color6 = value; OnPropertyChanged("Material1Color6"); } }

        private string _material1Color7;
        public string Material1Color7 { get => _material1Color7; set { _material1Color7 = value; OnPropertyChanged("Material1Color7"); } }

        private string _material1Color8;
        public string Material1Color8 { get => _material1Color8; set { _material1Color8 = value; OnPropertyChanged("Material1Color8"); } }

        private string _material1Color9;
        public string Material1Color9 { get => _material1Color9; set { _material1Color9 = value; OnPropertyChanged("Material1Color9"); } }

        private string _material1Color10;
        /// <summary>
        /// Slot 10 is the last one; this group has no field for an eleventh color.
        /// </summary>
        public string Material1Color10 { get => _material1Color10; set { _material1Color10 = value; OnPropertyChanged("Material1Color10"); } }

        /// <summary>
        /// The second material mirrors the first field for field; the two groups share no code, so
        /// a field added to one is not added to the other.
        /// </summary>
        private Code _material2Type;
        public Code Material2Type { get => _material2Type; set { _material2Type = value; OnPropertyChanged("Material2Type"); } }

        /// <summary>
        /// Back sheet and adhesive for the second material are separate Code choices, null until
        /// chosen.
        /// </summary>
        private Code _material2BacksheetType;
        public Code Material2BacksheetType { get => _material2BacksheetType; set { _material2BacksheetType = value; OnPropertyChanged("Material2BacksheetType"); } }

        private Code _material2AdhesiveType;
        public Code Material2AdhesiveType { get => _material2AdhesiveType; set { _material2AdhesiveType = value; OnPropertyChanged("Material2AdhesiveType"); } }

        private Vendor _material2Vendor;
        public Vendor Material2Vendor { get => _material2Vendor; set { _material2Vendor = value; OnPropertyChanged("Material2Vendor"); } }

        /// <summary>
        /// Second material sizes, nullable like the first group's.
        /// </summary>
        private double? _material2Width;
        public double? Material2Width { get => _material2Width; set { _material2Width = value; OnPropertyChanged("Material2Width"); } }

        private double? _material2Height;
        public double? Material2Height { get => _material2Height; set { _material2Height = value; OnPropertyChanged("Material2Height"); } }

        /// <summary>
        /// Like the first group's count, this is not tied to the second group's color slots.
        /// </summary>
        private int? _material2NumberOfColors;
        public int? Material2NumberOfColors { get => _material2NumberOfColors; set { _material2NumberOfColors = value; OnPropertyChanged("Material2NumberOfColors"); } }

        private double? _material2MaterialWidth;
        public double? Material2MaterialWidth { get => _material2MaterialWidth; set { _material2MaterialWidth = value; OnPropertyChanged("Material2MaterialWidth"); } }

        /// <summary>
        /// Defaults to false, independently of Material1ColorCMYK.
        /// </summary>
        private bool _material2ColorCMYK;
        public bool Material2ColorCMYK { get => _material2ColorCMYK; set { _material2ColorCMYK = value; OnPropertyChanged("Material2ColorCMYK"); } }

        /// <summary>
        /// Ten more independent color strings, as in the first group.
        /// </summary>
        private string _material2Color1;
        public string Material2Color1 { get => _material2Color1; set { _material2Color1 = value; OnPropertyChanged("Material2Color1"); } }

        private string _material2Color2;
        public string Material2Color2 { get => _material2Color2; set { _material2Color2 = value; OnPropertyChanged("Material2Color2"); } }

        private string _material2Color3;
        public string Material2Color3 { get => _material2Color3; set { _material2Color3 = value; OnPropertyChanged("Material2Color3"); } }

        private string _material2Color4;
        public string Material2Color4 { get => _material2Color4; set { _material2Color4 = value; OnPropertyChanged("Material2Color4"); } }

        private string _material2Color5;
        public string Material2Color5 { get => _material2Color5; set { _material2Color5 = value; OnPropertyChanged("Material2Color5"); } }

        private string _material2Color6;
        public string Material2Color6 { get => _material2Color6; set { _material2Color6 = value; OnPropertyChanged("Material2Color6"); } }

        private string _material2Color7;
        public string Material2Color7 { get => _material2Color7; set { _material2Color7 = value; OnPropertyChanged("Material2Color7"); } }

        private string _material2Color8;
        public string Material2Color8 { get => _material2Color8; set { _material2Color8 = value; OnPropertyChanged("Material2Color8"); } }

        private string _material2Color9;
        public string Material2Color9 { get => _material2Color9; set { _material2Color9 = value; OnPropertyChanged("Material2Color9"); } }

        private string _material2Color10;
        public string Material2Color10 { get => _material2Color10; set { _material2Color10 = value; OnPropertyChanged("Material2Color10"); } }

        /// <summary>
        /// Free text, with no format checked here.
        /// </summary>
        private string _partialAdhesiveStandard;
        public string PartialAdhesiveStandard { get => _partialAdhesiveStandard; set { _partialAdhesiveStandard = value; OnPropertyChanged("PartialAdhesiveStandard"); } }

        /// <summary>
        /// Coating is a Code choice plus CoatingOthers, a free text that nothing here links to a
        /// particular coating code.
        /// </summary>
        private Code _coatingType;
        public Code CoatingType { get => _coatingType; set { _coatingType = value; OnPropertyChanged("CoatingType"); } }

        private string _coatingOthers;
        public string CoatingOthers { get => _coatingOthers; set { _coatingOthers = value; OnPropertyChanged("CoatingOthers"); } }

        private Code _paperTubeType;
        public Code PaperTubeType { get => _paperTubeType; set { _paperTubeType = value; OnPropertyChanged("PaperTubeType"); } }

        /// <summary>
        /// Foil is described by a free-text standard and a nullable count; nothing relates the
        /// count to the text.
        /// </summary>
        private string _foilStandard;
        public string FoilStandard { get => _foilStandard; set { _foilStandard = value; OnPropertyChanged("FoilStandard"); } }

        /// <summary>
        /// Nullable, so a foil count that was never entered stays null rather than 0.
        /// </summary>
        private int? _numberOfFoil;
        public int? NumberOfFoil { get => _numberOfFoil; set { _numberOfFoil = value; OnPropertyChanged("NumberOfFoil"); } }
    }
}
