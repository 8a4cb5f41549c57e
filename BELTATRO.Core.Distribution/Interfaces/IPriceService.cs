/*
 * Mirrors IPriceDAL with Price models. The purchase and sales lookups return a single Price
 * instead of a DataTable.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPriceService
    {
        ObservableCollection<Price> GetPrices(string productName, string vendorName, string customerName, string fromDate, string toDate, int priceTypeID);
        ObservableCollection<Price> GetPricesByFilter(uint pageNumber, uint pageRowCount, string productName, string customerName, string vendorName, DateTime? fromDate, DateTime? toDate, int priceTypeID, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Takes the whole Price and returns a bool, so a caller can check for a duplicate before
        /// calling InsertPrice or UpdatePrice.
        /// </summary>
        bool ChkPriceDuplicate(Price price);
        int InsertPrice(Price price, ILoginUser loginUser);
        int UpdatePrice(Price price, ILoginUser loginUser);
        void DeletePrice(int priceID);
        /// <summary>
        /// Purchase prices are keyed by vendor and sales prices by customer, both at an apply date.
        /// </summary>
        Price GetPurchasePrice(int productID, int vendorID, DateTime applyDate);
        Price GetSalesPrice(int productID, int customerID, DateTime applyDate);
    }
}
