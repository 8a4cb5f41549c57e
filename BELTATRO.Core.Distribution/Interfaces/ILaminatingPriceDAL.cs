/*
 * Declares storage of laminating prices. Insert and update are model-based and take the login
 * user, delete is by ID, and the listing is paged and filtered by apply date and currency.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ILaminatingPriceDAL
    {
        void InsertLaminatingPrice(LaminatingPrice laminatingPrice, ILoginUser loginUser);
        void UpdateLaminatingPrice(LaminatingPrice laminatingPrice, ILoginUser loginUser);
        void DeleteLaminatingPrice(int laminatingPriceID);
        /// <summary>
        /// visibleRecord is a plain bool filter, while the four sort flags are nullable.
        /// </summary>
        DataSet GetLaminatingPricesByFilter(uint pageNumber, uint pageRowCount,
            DateTime applyDate, Currency currency, bool visibleRecord, bool? sortApplyDate, bool? sortCurrency, bool? sortBasePrice, bool? sortMaterialPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
    }
}
