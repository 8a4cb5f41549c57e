/*
 * Exposes laminating prices as LaminatingPrice collections. It has one save call in place of
 * separate insert and update calls.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;
using BELTATRO.Core.Codes;
using System;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ILaminatingPriceService
    {
        /// <summary>
        /// Receives two collections, laminatingPrices and beginningLaminatingPrices, together with
        /// the login user, and writes them in a single save call.
        /// </summary>
        void SaveLaminatingPrice(ObservableCollection<LaminatingPrice> laminatingPrices, ObservableCollection<LaminatingPrice> beginningLaminatingPrices, ILoginUser loginUser);
        void DeleteLaminatingPrice(int laminatingPriceID);
        ObservableCollection<LaminatingPrice> GetLaminatingPricesByFilter(uint pageNumber, uint pageRowCount,
            DateTime applyDate, Currency currency, bool visibleRecord, bool? sortApplyDate, bool? SortCurrency, bool? sortBasePrice, bool? sortMaterialPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
    }
}
