/*
 * Declares data access for InventTrans headers and their lines. It has separate entry points for
 * sales, for production, for model-based edits and for paged, filtered listings. Each header
 * insert returns an int that the matching line methods take as inventTransID, so a header is
 * written before its lines.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IInventTransDAL
    {
        /// <summary>
        /// The returned int feeds the sales line inserts below as inventTransID. pickingListID is
        /// nullable and may be left null.
        /// </summary>
        int InsertInventTransForSales(string transactionTypeName, DateTime transactionDate,
            int customerID, int salesOrderID, int? pickingListID, int transactionReasonID, int appUserID);

        /// <summary>
        /// Returns a QueryResult rather than an ID, unlike the model-based InsertInventTransLine.
        /// lotID and pickingListLineID are nullable.
        /// </summary>
        QueryResult InsertInventTransLineForSales(int inventTransID, int productID, int locationFromID, int locationToID,
            int? lotID, int salesLineID, int? pickingListLineID, double qty, int appUserID);

        /// <summary>
        /// Identifies the stock by serialNumber alone, with no product, location or quantity given.
        /// </summary>
        QueryResult InsertInventTransLineBySerialForSales(string serialNumber, int inventTransID, int appUserID);

        /// <summary>
        /// Unlike InsertInventTransLineForSales, this takes no locations and no lot.
        /// </summary>
        QueryResult InsertInventTransLineOnlyForSales(int inventTransID, int productID, int salesLineID,
            int? pickingListLineID, double qty, int appUserID);

        DataTable GetInventTransLineByInventTransID(int inventTransID);

        DataTable GetInventTransByID(int inventTransID);

        int InsertInventTrans(InventTrans inventTrans, ILoginUser loginUser);

        int UpdateInventTrans(InventTrans inventTrans, ILoginUser loginUser);

        int InsertInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser);

        int UpdateInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser);

        void DeleteInventTrans(int inventTransID);

        void DeleteInventTransLine(int inventTransLineID);

        /// <summary>
        /// pageNumber and pageRowCount select the page. Each nullable desc flag controls the sort
        /// for one column. The two counts are passed by ref so the implementation can set them for
        /// the caller.
        /// </summary>
        DataSet GetInventoryReceiptsByFilter(uint pageNumber, uint pageRowCount,
            int transactionTypeID, string customerName, string vendorName, string locationFrom,
            string locationTo, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descTransactionType,
            bool? descCustomerName, bool? descVendorName, bool? descTransactionDate, bool? descLocationFrom, bool? descLocationTo,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        DataSet GetInventTransProductByFiltersAndSortOrder(uint pageNumber, uint pageRowCount,
            int productID, string lotNumber, int transactionTypeID, string customerName, string vendorName,
            int locationFromID, int locationToID, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descLotNumber,
            bool? descTransactionType, bool? descTransactionDate, bool? descCustomerName, bool? descVendorName, bool? descLocationFrom, bool? descLocationTo, bool? descQty, bool? descReason, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        // For production

        int PostInventTransForProduction(string transactionTypeName, DateTime transactionDate, int productionOrderID, int appUserID);

        /// <summary>
        /// Locations and lot are nullable here, unlike the sales line insert, and productNegative
        /// is a nullable flag.
        /// </summary>
        QueryResult PostInventTransLineForProduction(int inventTransID, int productID, int? locationFromID, int? locationToID, int? lotID, double qty, int appUserID, bool? productNegative);

        DataSet GetInventTransListBySalesOrderID(int salesOrderID);

        DataSet CreateLot(string lotNumber, int appUserID);
    }
}
