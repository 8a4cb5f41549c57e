/*
 * Holds the process settings of one product, optionally tied to a sales line: equipment, cylinder
 * and print measures, roll, cutting and engraving choices, and print resolution and density codes.
 * Choices from code lists are Code objects, measures are nullable numbers and a few entries are
 * free text. Every setter stores the value and raises a change notification with the property's
 * name as a literal string, so renaming a property means changing that string too.
 */
using BELTATRO.Core.Codes;

// 제품 공정 속성
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 제품 공정 속성
    /// </summary>
    public class ProductProcessAttribute : Classes.DomainObject
    {
        private int _productProcessAttributeID;
        public int ProductProcessAttributeID { get => _productProcessAttributeID; set { _productProcessAttributeID = value; OnPropertyChanged("ProductProcessAttributeID"); } }

        private int _productID;
        public int ProductID { get => _productID; set { _productID = value; OnPropertyChanged("ProductID"); } }

        /// <summary>
        /// Nullable, so a row can belong to the product alone with no sales line; ProductID is a
        /// plain int and reads 0 when unset.
        /// </summary>
        private int? _salesLineID;
        public int? SalesLineID { get => _salesLineID; set { _salesLineID = value; OnPropertyChanged("SalesLineID"); } }

        private Code _equipmentType;
        public Code EquipmentType { get => _equipmentType; set { _equipmentType = value; OnPropertyChanged("EquipmentType"); } }

        /// <summary>
        /// The measures are nullable, so a value that was never entered stays null instead of
        /// reading as 0.
        /// </summary>
        private double? _cylinderPhi;
        public double? CylinderPhi { get => _cylinderPhi; set { _cylinderPhi = value; OnPropertyChanged("CylinderPhi"); } }

        private double? _cylinderSize1;
        public double? CylinderSize1 { get => _cylinderSize1; set { _cylinderSize1 = value; OnPropertyChanged("CylinderSize1"); } }

        private double? _cylinderSize2;
        public double? CylinderSize2 { get => _cylinderSize2; set { _cylinderSize2 = value; OnPropertyChanged("CylinderSize2"); } }

        private double? _cylinderSize3;
        public double? CylinderSize3 { get => _cylinderSize3; set { _cylinderSize3 = value; OnPropertyChanged("CylinderSize3"); } }

        private double? _scaleDownRate;
        public double? ScaleDownRate { get => _scaleDownRate; set { _scaleDownRate = value; OnPropertyChanged("ScaleDownRate"); } }

        private double? _printWidth;
        public double? PrintWidth { get => _printWidth; set { _printWidth = value; OnPropertyChanged("PrintWidth"); } }

        private double? _spaceVertical;
        public double? SpaceVertical { get => _spaceVertical; set { _spaceVertical = value; OnPropertyChanged("SpaceVertical"); } }

        /// <summary>
        /// The property keeps the name SpaceHorizental and the notification string matches it;
        /// bindings must use that spelling.
        /// </summary>
        private double? _spaceHorizental;
        public double? SpaceHorizental { get => _spaceHorizental; set { _spaceHorizental = value; OnPropertyChanged("SpaceHorizental"); } }

        private Code _rollType;
        public Code RollType { get => _rollType; set { _rollType = value; OnPropertyChanged("RollType"); } }

        private Code _cuttingType;
        public Code CuttingType { get => _cuttingType; set { _cuttingType = value; OnPropertyChanged("CuttingType"); } }

        /// <summary>
        /// Nullable like the measures; no check keeps it above zero.
        /// </summary>
        private int? _sheetPerSet;
        public int? SheetPerSet { get => _sheetPerSet; set { _sheetPerSet = value; OnPropertyChanged("SheetPerSet"); } }

        /// <summary>
        /// Free text with no format enforced here.
        /// </summary>
        private string _arrangement;
        public string Arrangement { get => _arrangement; set { _arrangement = value; OnPropertyChanged("Arrangement"); } }

        private string _backsheetNumbering;
        public string BacksheetNumbering { get => _backsheetNumbering; set { _backsheetNumbering = value; OnPropertyChanged("BacksheetNumbering"); } }

        private Code _engravingType;
        public Code EngravingType { get => _engravingType; set { _engravingType = value; OnPropertyChanged("EngravingType"); } }

        /// <summary>
        /// Resolution and density are chosen codes, not numbers, so no arithmetic is done on them
        /// here.
        /// </summary>
        private Code _printingResolution;
        public Code PrintingResolution { get => _printingResolution; set { _printingResolution = value; OnPropertyChanged("PrintingResolution"); } }

        private Code _dotDensity;
        public Code DotDensity { get => _dotDensity; set { _dotDensity = value; OnPropertyChanged("DotDensity"); } }
    }
}
