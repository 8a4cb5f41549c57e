/*
 * Declares the raw data access for base calculation prices. Inserts and updates take a
 * BaseCalculation model plus the login user, deletion takes only the row ID, and reads return
 * DataSet or DataTable rather than model objects.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// 기본 계산 단가 데이터 액세스.
    /// </summary>
    public interface IBaseCalculationDAL
    {
        void InsertBaseCalculation(BaseCalculation baseCalculation, ILoginUser loginUser);
        void UpdateBaseCalculation(BaseCalculation baseCalculation, ILoginUser loginUser);
        void DeleteBaseCalculation(int baseCalculationID);
        /// <summary>
        /// Filters on the same codes, currency and apply date that a BaseCalculation holds, pages
        /// by pageNumber and pageRowCount, and takes one three-state nullable sort flag per column;
        /// the two ref counts are passed back to the caller.
        /// </summary>
        DataSet GetBaseCalculationsByFilter(uint pageNumber, uint pageRowCount,
            Code materialKind, Code backSheetType, Code adhesiveType, Currency currency, Code cmyk, DateTime applyDate, bool visibleRecord,
            bool? sortMaterialKind, bool? sortBackSheetType, bool? sortAdhesiveType, bool? sortCMYK, bool? sortCurrency,
            bool? sortPriceByArea1, bool? sortPriceByArea2, bool? sortPriceByArea3, bool? sortApplyDate,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        DataTable GetBaseCalculations(int materialKindID, int CMYKID, DateTime applyDate);
    }
}
