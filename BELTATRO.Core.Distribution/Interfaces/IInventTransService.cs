/*
 * Presents the InventTrans operations as models and ObservableCollections. Where the data-access
 * layer takes int IDs, it takes Code, Location and SalesOrder objects instead.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IInventTransService
    {
        /// <summary>
        /// Reports failure text through the ref string err in addition to returning an int. The
        /// lines arrive as PackingSlipLine objects rather than InventTransLine.
        /// </summary>
        int IssueInventTransForSalePackingSlip(InventTrans inventTrans, ObservableCollection<PackingSlipLine> ListOfPackingSlipLine, ILoginUser loginUser, ref string err);
        ObservableCollection<InventTransLine> GetInventTransLineByInventTransID(int inventTransID);
        InventTrans GetInventTransByID(int inventTransID);
        int InsertInventTrans(InventTrans inventTrans, ILoginUser loginUser);
        void DeleteInventTrans(int inventTransID);
        void DeleteInventTransLine(int inventTransLineID);
        ObservableCollection<InventTrans> GetInventoryReceiptsByFilter(uint pageNumber, uint pageRowCount,
            int transactionTypeID, string customerName, string vendorName, string locationFrom,
            string locationTo, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descTransactionType,
            bool? descCustomerName, bool? descVendorName, bool? descTransactionDate, bool? descLocationFrom, bool? descLocationTo,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        /// <summary>
        /// Takes transactionType as a Code and both locations as Location objects, where
        /// IInventTransDAL takes int IDs. The paging, the sort flags and the ref row counts are the
        /// same as there.
        /// </summary>
        ObservableCollection<InventTransProduct> GetInventTransProductByFiltersAndSortOrder(uint pageNumber, uint pageRowCount,
            int productID, string lotNumber, Code transactionType, string customerName, string vendorName,
            Location locationFrom, Location locationTo, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descLotNumber,
            bool? descTransactionType, bool? descTransactionDate, bool? descCustomerName, bool? descVendorName, bool? descLocationFrom, bool? descLocationTo, bool? descQty, bool? descReason, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        /// <summary>
        /// Looks up the transactions by SalesOrder object rather than by salesOrderID.
        /// </summary>
        ObservableCollection<InventTrans> GetInventTransListBySalesOrder(SalesOrder salesOrder);
    }
}
