/*
 * Describes one step of a product's manufacturing route: which process runs, its position, whether
 * it is the last step, how much one run yields and in which unit, notes, and the quality check
 * list used there. ProductionBOMConsumption refers back to a step through its
 * ProductManufacturingProcessID. Each setter raises OnPropertyChanged with the property name.
 */
using BELTATRO.Core.Codes;

// 제품 제조 공정
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 제품 제조 공정: one step of a product's route. ProductManufacturingProcessID is 0 for a
    /// manufacturing process that is not (yet) on the route.
    /// </summary>
    public class ProductManufacturingProcess : Classes.DomainObject
    {
        private int _productManufacturingProcessID;
        public int ProductManufacturingProcessID { get => _productManufacturingProcessID; set { _productManufacturingProcessID = value; OnPropertyChanged("ProductManufacturingProcessID"); } }

        /// <summary>
        /// The product is kept only as its int key, not as an object, so a step cannot reach the
        /// product's other data.
        /// </summary>
        private int _productID;
        public int ProductID { get => _productID; set { _productID = value; OnPropertyChanged("ProductID"); } }

        private ManufacturingProcess _manufacturingProcess;
        public ManufacturingProcess ManufacturingProcess { get => _manufacturingProcess; set { _manufacturingProcess = value; OnPropertyChanged("ManufacturingProcess"); } }

        /// <summary>
        /// Nullable, so null (no quantity given) stays distinct from an entered 0.
        /// </summary>
        private double? _unitProductionQty;
        public double? UnitProductionQty { get => _unitProductionQty; set { _unitProductionQty = value; OnPropertyChanged("UnitProductionQty"); } }

        private Code _unitProductionUOM;
        public Code UnitProductionUOM { get => _unitProductionUOM; set { _unitProductionUOM = value; OnPropertyChanged("UnitProductionUOM"); } }

        private bool _isLastProcess;
        public bool IsLastProcess { get => _isLastProcess; set { _isLastProcess = value; OnPropertyChanged("IsLastProcess"); } }

        /// <summary>
        /// The step's position in the route; it is set separately from IsLastProcess.
        /// </summary>
        private int _processOrder;
        public int ProcessOrder { get => _processOrder; set { _processOrder = value; OnPropertyChanged("ProcessOrder"); } }

        private string _specialNotes;
        public string SpecialNotes { get => _specialNotes; set { _specialNotes = value; OnPropertyChanged("SpecialNotes"); } }

        /// <summary>
        /// The check list applied at this step; null when the step has none.
        /// </summary>
        private QualityCheckList _qualityCheckList;
        public QualityCheckList QualityCheckList { get => _qualityCheckList; set { _qualityCheckList = value; OnPropertyChanged("QualityCheckList"); } }
    }
}
