/*
 * Declares data access for issuing goods against sales orders. It covers reads of issue data and
 * records by sales order, and a line record read by inventTransId. It also covers link inserts
 * from sales orders and lines to inventory transactions and lines, and updates of an order's
 * delivered date and a line's quantity with the acting ILoginUser.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ISalesIssueDAL
    {
        DataSet GetSalesIssueBySalesOrderID(int salesOrderID);

        DataTable GetSalesIssueRecord(int salesOrderID);

        /// <summary>
        /// Keyed by inventTransId, while the other two reads take a salesOrderID.
        /// </summary>
        DataTable GetSalesIssueLineRecord(int inventTransId);

        /// <summary>
        /// Both link inserts take two IDs and no user, and return nothing.
        /// </summary>
        void InsertSalesOrderToInventTrans(int salesOrderID, int inventTransID);

        void InsertSalesLineToInventTransLine(int salesLineID, int inventTransLineID);

        void UpdateSalesOrderBySalesIssue(int salesOrderID, DateTime deliveredDate, ILoginUser loginUser);

        /// <summary>
        /// Takes the quantity as a double along with the sales line ID.
        /// </summary>
        void UpdateSalesLineBySalesIssue(int salesLineID, double qty, ILoginUser loginUser);
    }
}
