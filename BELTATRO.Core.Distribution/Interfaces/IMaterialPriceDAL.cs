/*
 * Declares material price storage. Insert and update take a MaterialPrice model and the login
 * user, delete is by ID, and the listing is paged.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IMaterialPriceDAL
    {
        void InsertMaterialPrice(MaterialPrice materialPrice, ILoginUser loginUser);
        void UpdateMaterialPrice(MaterialPrice materialPrice, ILoginUser loginUser);
        void DeleteMaterialPrice(int materialPriceID);
        /// <summary>
        /// Filters by three Code types, currency and apply date. visibleHistory is a plain bool,
        /// while the sort flags are nullable.
        /// </summary>
        DataSet GetMaterialPricesByFilter(uint pageNumber, uint pageRowCount, Code materialType,
            Code backSheetType, Code AdhesiveType, Currency currency, DateTime applyDate, bool visibleHistory, bool? sortMaterialType, bool? sortBackSheetType,
            bool? sortAdhesiveType, bool? sortCurrency, bool? sortPrice, bool? sortDefaultPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
    }
}
