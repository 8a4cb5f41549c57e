/*
 * Declares data access for purchase orders and their child contacts and lines. It covers a paged
 * filtered list, a by-ID read, order number generation, and insert, update and delete for the
 * order and each child kind. Writes take PurchaseOrder, PurchaseContact or PurchaseOrderLine
 * objects with the acting ILoginUser. Child inserts also take the parent purchaseOrderID.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPurchaseOrderDAL
    {
        /// <summary>
        /// The purchase type and status filters come in as the DataTables tPTF and tPSF, and the
        /// ordered-date range ends are nullable. Totals return through the two ref counters.
        /// </summary>
        DataSet GetPurchaseOrdersByFilter(uint pageNumber, uint pageRowCount,
            String purchaseOrderNumber, String vendorName, DataTable tPTF, DataTable tPSF,
            DateTime? orderedDateFrom, DateTime? orderedDateTo,
            bool? sortByDescPurchaseOrderNumber, bool? sortByDescVendorName, bool? sortByDescPurchaseType,
            bool? sortByDescPurchaseStatus, bool? sortByDescOrderedDate,
             ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        DataSet GetPurchaseOrderByID(int purchaseOrderID);

        String GeneratePurchaseOrderNumber();

        int InsertPurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser);

        int InsertPurchaseContact(int purchaseOrderID, PurchaseContact purchaseContact, ILoginUser loginUser);

        int UpdatePurchaseContact(PurchaseContact purchaseContact, ILoginUser loginUser);

        /// <summary>
        /// Contact and line deletes take only an ID, with no ILoginUser.
        /// </summary>
        void DeletePurchaseContact(int purchaseContactID);

        int InsertPurchaseOrderLine(int purchaseOrderID, PurchaseOrderLine purchaseOrderLine, ILoginUser loginUser);

        int UpdatePurchaseOrderLine(PurchaseOrderLine purchaseOrderLine, ILoginUser loginUser);


        void DeletePurchaseOrderLine(int purchaseOrderLineID);

        int UpdatePurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser);

        /// <summary>
        /// Returns an int, as IPurchaseOrderService.DeletePurchaseOrder does.
        /// </summary>
        int DeletePurchaseOrder(int salesOrderID);
    }
}
