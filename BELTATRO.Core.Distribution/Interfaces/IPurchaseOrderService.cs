/*
 * Model-level purchase order contract: a paged filtered list, a by-ID read, insert and update of a
 * whole PurchaseOrder with the acting ILoginUser, and deletes. Contacts have no methods of their
 * own here. Line deletion is the only line-level operation declared.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPurchaseOrderService
    {
        /// <summary>
        /// purchaseType and purchaseStatus are collections of Code objects, in the positions where
        /// IPurchaseOrderDAL takes tPTF and tPSF.
        /// </summary>
        ObservableCollection<PurchaseOrder> GetPurchaseOrdersByFilter(
            uint pageNumber, uint pageRowCount, string purchaseOrderNumber, string vendorName, ObservableCollection<Code> purchaseType,
            ObservableCollection<Code> purchaseStatus, DateTime? orderedDateFrom, DateTime? orderedDateTo,
            bool? sortByDescPurchaseOrderNumber, bool? sortByDescVendorName, bool? sortByDescPurchaseType,
            bool? sortByDescPurchaseStatus, bool? sortByDescOrderedDate,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        PurchaseOrder GetPurchaseOrderByID(int purchaseOrderID);

        int InsertPurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser);

        int UpdatePurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginuser);

        void DeletePurchaseOrderLine(int purchaseOrderLineID);

        /// <summary>
        /// Takes a collection of orders, where the DAL deletes one ID at a time; it returns an int.
        /// </summary>
        int DeletePurchaseOrder(ObservableCollection<PurchaseOrder> purchaseOrders);
    }
}
