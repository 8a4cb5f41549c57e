/*
 * Declares the data-access contract for production quality check results and their per-point
 * detail rows. It works in primitive ids and ADO.NET DataSet and DataTable values rather than
 * models. Insert methods return an int, and update methods take the row id as their first argument
 * followed by the same fields. Every write carries an appUserID. Detail rows are keyed by
 * productionQualityCheckResultID.
 */
using System;
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductionQualityCheckResultDAL
    {
        /// <summary>
        /// qualityCheckType is a string here, while the insert and update methods take a numeric
        /// qualityCheckTypeID.
        /// </summary>
        DataSet GetProductionQualityCheckResultByProductionOrder(int productionOrderID, string qualityCheckType);

        int InsertProductionQualityCheckResult(
            int productionOrderID, int qualityCheckTypeID, int qualityCheckListID,
            DateTime qualityCheckDate, double samplingQty, double passedQty, int appUserID);

        void UpdateProductionQualityCheckResult(
            int productionQualityCheckResultID,
            int productionOrderID, int qualityCheckTypeID, int qualityCheckListID,
            DateTime qualityCheckDate, double samplingQty, double passedQty, int appUserID);

        /// <summary>
        /// value and qualityValueID are both nullable, so a detail row can carry a numeric reading,
        /// a chosen quality value, both or neither. qty and resultID are always required.
        /// </summary>
        int InsertProductionQualityCheckResultDetails(
            int productionQualityCheckResultID, int qualityCheckPointID,
            double qty, double? value, int? qualityValueID, int resultID, int appUserID);

        void UpdateProductionQualityCheckResultDetails(
            int productionQualityCheckResultDetailsID,
            int productionQualityCheckResultID, int qualityCheckPointID,
            double qty, double? value, int? qualityValueID, int resultID, int appUserID);

        /// <summary>
        /// Deletes by the detail id and takes the user, as the other detail writes do.
        /// </summary>
        void DeleteProductionQualityCheckResultDetails(int productionQualityCheckResultDetailsID, int appUserID);

        DataSet GetProductionQualityCheckResultDetailsList(int productionQualityCheckResultID);
        DataSet GetProductionQualityResultByDates(DateTime fromDate, DateTime toDate);
        DataSet GetProductionQualityResultDetailsByDates(DateTime fromDate, DateTime toDate);

        DataTable GetProductionQualityCheckResultByProductionQualityCheckResultID(int productionQualityCheckResultID);
        DataTable GetProductionQualityCheckResult(int productionOrderID, int qualityCheckTypeID);
        /// <summary>
        /// Returns a DataTable rather than a DataSet, so the caller reads a single table directly.
        /// </summary>
        DataTable GetProductionQualityCheckResultPassedQtyByProductionOrderID(int productionOrderID, string qualityCheckType);
    }
}
