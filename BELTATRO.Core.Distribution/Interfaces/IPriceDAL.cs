/*
 * Declares price storage and lookups. It covers listings by product, party and date range, a
 * duplicate check, model-based writes, and single purchase or sales price reads for an apply date.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPriceDAL
    {
        /// <summary>
        /// Dates come as strings here. GetPricesByFilter takes nullable DateTime values instead and
        /// adds paging.
        /// </summary>
        DataSet GetPrices(string productName, string vendorName, string customerName, String fromDate, String toDate, int priceTypeID);
        DataSet GetPricesByFilter(uint pageNumber, uint pageRowCount, string productName, string customerName, string vendorName, DateTime? fromDate, DateTime? toDate, int priceTypeID, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        int InsertPrice(Price price, ILoginUser loginUser);
        int UpdatePrice(Price price, ILoginUser loginUser);
        void DeletePrice(int priceID);
        bool ChkPriceDuplicate(Price price);
        DataTable GetPurchasePrice(int productID, int vendorID, System.DateTime applyDate);
        DataTable GetSalesPrice(int productID, int customerID, System.DateTime applyDate);
    }
}
