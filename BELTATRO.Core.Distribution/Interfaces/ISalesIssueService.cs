/*
 * Model-level sales issue contract: one SalesIssue per sales order, issue history as InventTrans
 * records, and an insert.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ISalesIssueService
    {
        SalesIssue GetSalesIssueBySalesOrderID(int salesOrderID);

        ObservableCollection<InventTrans> GetSalesIssueRecord(int salesOrderID);

        /// <summary>
        /// Takes a collection of Inventory objects alongside the SalesIssue and returns an int.
        /// </summary>
        int InsertInventTrans(SalesIssue salesIssue, ObservableCollection<Inventory> inventories, ILoginUser loginUser);
    }
}
