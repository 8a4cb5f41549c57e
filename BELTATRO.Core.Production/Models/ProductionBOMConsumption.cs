/*
 * Records how much of one material Product a single route step consumes. The step is linked by
 * ProductManufacturingProcessID and the BOM type by ProductionBOMTypeID, both plain int keys,
 * while the material itself is a full Product object from the distribution models.
 */
using BELTATRO.Core.Distribution.Models;

// 생산 자재 소요
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 자재 소요: quantity of a material product consumed by one route step.
    /// </summary>
    public class ProductionBOMConsumption : Classes.DomainObject
    {
        private int _productionBOMConsumptionID;
        public int ProductionBOMConsumptionID { get => _productionBOMConsumptionID; set { _productionBOMConsumptionID = value; OnPropertyChanged("ProductionBOMConsumptionID"); } }

        private int _productManufacturingProcessID;
        public int ProductManufacturingProcessID { get => _productManufacturingProcessID; set { _productManufacturingProcessID = value; OnPropertyChanged("ProductManufacturingProcessID"); } }

        private int _productionBOMTypeID;
        public int ProductionBOMTypeID { get => _productionBOMTypeID; set { _productionBOMTypeID = value; OnPropertyChanged("ProductionBOMTypeID"); } }

        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        /// <summary>
        /// Quantity consumed by the step; a new instance starts at 0.
        /// </summary>
        private double _qty;
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }
    }
}
