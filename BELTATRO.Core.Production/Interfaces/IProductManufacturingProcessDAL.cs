/*
 * Declares the data access for a product's process sequence: the manufacturing processes assigned
 * to a product with their order and last-step flag, the attribute values of each step, and the BOM
 * consumption rows of each step. Reads return DataSet or DataTable, inserts return an int, and
 * each write takes appUserID.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductManufacturingProcessDAL
    {
        DataSet GetProductManufacturingProcesses(int productID);
        /// <summary>
        /// processOrder and isLastProcess place the step within the product's sequence;
        /// unitProductionQty, its UOM and the quality check list are all optional.
        /// </summary>
        int InsertProductManufacturingProcess(int manufacturingProcessID, int productID, double? unitProductionQty, int?  unitProductionUOMID, bool isLastProcess, int processOrder, string specialNotes, int? qualityCheckListID, int appUserID);
        void UpdateProductManufacturingProcess(int productManufacturingProcessID, int manufacturingProcessID, int productID, double? unitProductionQty, int? unitProductionUOMID, bool isLastProcess, int processOrder, string specialNotes, int? qualityCheckListID, int appUserID);
        /// <summary>
        /// Each attribute row carries an optional coded value ID and a text value under a
        /// subCodeTypeID.
        /// </summary>
        int InsertProductManufacturingProcessAttribute(int productManufacturingProcessID, int subCodeTypeID, int? processAttributeValueID, string processAttributeTextValue, int appUserID);
        void UpdateProductManufacturingProcessAttribute(int productManufacturingProcessAttributeID, int productManufacturingProcessID, int subCodeTypeID, int? processAttributeValueID, string processAttributeTextValue, int appUserID);
        void DeleteProductanufacturingProcessAttribute(int productManufacturingProcessAttributeID, int appUserID);
        /// <summary>
        /// A consumption row ties a codeID and a product to one process step with a required qty.
        /// </summary>
        int InsertProductionBOMConsumption(int productManufacturingProcessID, int codeID, int productID, double qty, int appUserID);
        void UpdateProductionBOMConsumption(int productionBOMConsumptionID, int productManufacturingProcessID, int codeID, int productID, double qty, int appUserID);
        void DeleteProductionBOMConsumption(int productionBOMConsumptionID, int appUserID);
        void DeleteProductManufacturingProcess(int productManufacturingProcessID, int appUserID);
        DataSet GetProductManufacturingProcessByID(int productManufacturingProcessID);
        /// <summary>
        /// Returns a single DataTable rather than a DataSet, keyed by product instead of by process
        /// step.
        /// </summary>
        DataTable GetProductionBOMConsumptionByProductID(int productID);
        DataSet GetYKProductManufacturingProcesses(int productID);
    }
}
