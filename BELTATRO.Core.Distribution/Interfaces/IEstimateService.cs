/*
 * Declares the model-level estimate operations. The signatures mirror IEstimateDAL but take and
 * return Estimate, Code collections and MaterialPrice objects instead of DataSet, DataTable and
 * flat rows.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// 견적 서비스.
    /// </summary>
    public interface IEstimateService
    {
        /// <summary>
        /// Status filtering takes an ObservableCollection of Code here, where the DAL takes a
        /// DataTable. The ref counts come back together with the requested page.
        /// </summary>
        ObservableCollection<Estimate> GetEstimatesByFilter(uint pageNumber, uint pageRowCount,
            string estimateID, string customerName, DateTime? estimateDateFrom, DateTime? estimateDateTo, int? currencyID,
            ObservableCollection<Code> estimateStatuses,
            bool? sortEstimateID, bool? sortCustomerName, bool? sortEstimateDate, bool? sortCurrency,
            bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice, bool? sortEstimateStatus,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        Estimate GetEstimateByID(int estimateID);
        /// <summary>
        /// Inserts or updates the estimate by its Action, then its lines; returns the estimate ID.
        /// </summary>
        int SaveEstimate(Estimate estimate, ILoginUser loginUser);
        int DeleteEstimate(int estimateID);
        void DeleteEstimateLine(int estimateLineID);
        /// <summary>
        /// Returns a single MaterialPrice where the DAL returns a DataTable for the same four
        /// arguments.
        /// </summary>
        MaterialPrice GetMaterialPrice(Code materialKind, Code backSheetType, Code adhesiveType, DateTime estimateDate);
    }
}
