/*
 * Declares raw data access for estimates and their lines. Reads return DataSet or DataTable, and
 * most writes return an int.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// 견적 데이터 액세스.
    /// </summary>
    public interface IEstimateDAL
    {
        DataSet GetEstimatesByFilter(uint pageNumber, uint pageRowCount,
            string estimateID, string customerName, DateTime? estimateDateFrom, DateTime? estimateDateTo, int? currencyID,
            DataTable estimateStatuses,
            bool? sortEstimateID, bool? sortCustomerName, bool? sortEstimateDate, bool? sortCurrency,
            bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice, bool? sortEstimateStatus,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        DataSet GetEstimateByID(int estimateID);
        int InsertEstimate(Estimate estimate, ILoginUser loginUser);
        int UpdateEstimate(Estimate estimate, ILoginUser loginUser);
        /// <summary>
        /// A line is inserted with its parent estimateID passed separately, so the estimate must
        /// already have an ID before its lines go in. UpdateEstimateLine relies on the line alone.
        /// </summary>
        int InsertEstimateLine(EstimateLine estimateLine, int estimateID, ILoginUser loginUser);
        int UpdateEstimateLine(EstimateLine estimateLine, ILoginUser loginUser);
        int DeleteEstimate(int estimateID);
        void DeleteEstimateLine(int estimateLineID);
        /// <summary>
        /// Looks up prices by the same material kind, back sheet and adhesive codes that a
        /// BaseCalculation holds, taken at the estimate date.
        /// </summary>
        DataTable GetMaterialPrice(Code materialKind, Code backSheetType, Code adhesiveType, DateTime estimateDate);
    }
}
