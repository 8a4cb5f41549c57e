using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// 기본 계산 단가 서비스.
    /// </summary>
    public interface IBaseCalculationService
    {
        /// <summary>
        /// Writes the rows marked for insert, change or deletion; beginningBaseCalculations holds
        /// the rows as loaded, to tell a changed apply date (a new row) from an edit.
        /// </summary>
        void SaveBaseCalculation(ObservableCollection<BaseCalculation> baseCalculations, ObservableCollection<BaseCalculation> beginningBaseCalculations, ILoginUser loginUser);
        void DeleteBaseCalculation(int baseCalculationID);
        ObservableCollection<BaseCalculation> GetBaseCalculationsByFilter(uint pageNumber, uint pageRowCount,
            Code materialKind, Code backSheetType, Code adhesiveType, Currency currency, Code cmyk, DateTime applyDate, bool visibleRecord,
            bool? sortMaterialKind, bool? sortBackSheetType, bool? sortAdhesiveType, bool? sortCMYK, bool? sortCurrency,
            bool? sortPriceByArea1, bool? sortPriceByArea2, bool? sortPriceByArea3, bool? sortApplyDate,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        ObservableCollection<BaseCalculation> GetBaseCalculations(int materialKindID, int CMYKID, DateTime applyDate);
    }
}
