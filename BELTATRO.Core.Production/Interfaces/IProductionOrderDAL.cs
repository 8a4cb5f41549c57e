/*
 * Declares the data access for production orders and the records tied to them: the sales
 * production, run results with start and end, equipment links, default locations, extra and
 * quality attribute values, and reports. Reads return DataSet or DataTable, paging uses an
 * unsigned page number and row count, and each insert, update and delete takes appUserID.
 */
using System;
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductionOrderDAL
    {
        DataSet GetProductionOrdersBySalesProductionID(int? salesProductionID);
        int InsertSalesProduction(int salesOrderID, int productID, double? qtyRequestedForProduction, int appUserID);
        void UpdateSalesProduction(int salesProductionID, int salesOrderID, int productID, double? qtyRequestedForProduction, int appUserID);
        /// <summary>
        /// Unlike InsertProductionOrder, this cannot change salesProductionID, productID or
        /// manufacturingProcessID, but it does set the quality check and optical inspection pass
        /// flags; useIntermediateProduct also comes later in the argument order here, after the
        /// pass flags, so positional calls must not be copied between the two.
        /// </summary>
        void UpdateProductionOrder(int productionOrderID, int process_order, bool isLastProcess, string specialNotes, int? equipmentID, int? workerID, int estimatedProductionTime, DateTime? orderedDate, DateTime? dueDate, int statusID, DateTime? startDate, double? qty, double? qtyHalfFinished, bool isVisionInspectionRequested, string notes, int? locationFrom, int? locationTo, bool isQualityCheckPassed, bool isOpticalInspectionPassed, bool useIntermediateProduct, int? woodPatternID, int appUserID);
        DataSet GetProductionOrdersByFilter(uint pageNumber, uint pageRowCount, bool chkDelete);
        DataSet GetProductionOrderByID(int productionOrderID);
        int InsertProductionOrder(int? salesProductionID, int productID, int manufacturingProcessID, int process_order, bool isLastProcess, string specialNotes, int? equipmentID, int? workerID, int estimatedProductionTime, DateTime? orderedDate, DateTime? dueDate, int statusID, DateTime? startDate, double? qty, double? qtyHalfFinished, bool isVisionInspectionRequested, bool useIntermediateProduct, string notes, int? locationFrom, int? locationTo, int? woodPatternID, int appUserID);
        /// <summary>
        /// Opening a result needs a start date and completing it needs an end date, while
        /// UpdateProductionOrderResult changes only qty and notes.
        /// </summary>
        int InsertProductionOrderResult(int productionOrderID, DateTime startDate, int appUserID);
        /// <summary>
        /// Both dates are nullable here, unlike in the result methods.
        /// </summary>
        void UpdateProductionOrderStatus(int productionOrderID, DateTime? startDate, DateTime? endDate, int statusID, int appUserID);
        void CompleteProductionOrderResult(int productionOrderResultID, DateTime endDate, double? qty, string notes, int appUserID);
        void UpdateProductionOrderResult(int productionOrderResultID, double? qty, string notes, int appUserID);
        void UpdateProductionForDefaultLocations(int productionOrderID, int? locationID1, int? locationID2, int appUserID);
        bool CheckEquipmentAvailability(int productionOrderID, int equipmentID);
        /// <summary>
        /// Both quality inspection page reads take only paging values, with no delete filter,
        /// unlike GetProductionOrdersByFilter.
        /// </summary>
        DataSet GetProductionOrdersForProductionQIByFilter(uint pageNumber, uint pageRowCount);
        DataSet GetProductionOrdersOrdersForInProductionQIByFilter(uint pageNumber, uint pageRowCount);
        void DeleteProductionOrder(int productionOrderID, int appUserID);
        /// <summary>
        /// Removal takes only the order ID and cannot target one equipment, while insert adds one
        /// equipment at a time.
        /// </summary>
        void DeleteProductionOrderEquipment(int productionOrderID, int appUserID);
        void InsertProductionOrderEquipment(int productionOrderID, int equipmentID, int appUserID);
        DataTable GetProductionQualityCheckListByProductionOrderID(int productionOrderID);
        DataSet GetProductionOrderExtraAttributes(int productionOrderID);
        DataSet GetExtraAttributeValues(int productionOrderID);
        /// <summary>
        /// A value may be a coded value ID, text or a number, all optional; insert returns a
        /// nullable int and update takes a nullable ID, the same as the quality attribute pair
        /// below.
        /// </summary>
        int? InsertProductionOrderExtraAttribute(int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID);
        void UpdateProductionOrderExtraAttribute(int? productionOrderExtraAttributeID, int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID);
        int? InsertProductionOrderQualityAttribute(int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID);
        void UpdateProductionOrderQualityAttribute(int? productionOrderQualityAttributeID, int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID);
        DataSet GetProductionOrderQualityAttributes(int productionOrderID);
        DataSet GetProductionStandardReport(int productionOrderID);
        int? GetProductionOrderFor2ndPrinting(int productionOrderID);
    }
}
