/*
 * Exposes material prices as MaterialPrice collections. A whole list is saved in one call instead
 * of row by row.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IMaterialPriceService
    {
        /// <summary>
        /// Takes the current list and beginningMaterialPrice together with the login user. The
        /// listing below uses the same filters, sort flags and ref row counts as the data-access
        /// layer.
        /// </summary>
        void SaveMaterialPrice(ObservableCollection<MaterialPrice> materialPrices, ObservableCollection<MaterialPrice> beginningMaterialPrice, ILoginUser loginUser);
        void DeleteMaterialPrice(int materialPriceID);
        ObservableCollection<MaterialPrice> GetMaterialPricesByFilter(uint pageNumber, uint pageRowCount,
            Code materialType, Code backSheetType, Code adhesiveType, Currency currency, DateTime applyDate,
            bool visibleHistory, bool? sortMaterialType, bool? sortBackSheetType, bool? sortAdhesiveType, bool? sortCurrency, bool? sortPrice, bool? sortDefaultPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
    }
}
