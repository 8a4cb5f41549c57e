/*
 * Wraps the sales-issue stored procedures in ADO.NET commands built through the DALBase helpers.
 * Each method creates a stored-procedure command, attaches typed parameters, then either returns
 * the result or executes it without reading results. Reads look up by sales order id or by
 * invent-trans id. Writes link sales orders and lines to inventory transactions and update them
 * from an issue. The class declares no fields, so the order of calls is left to the caller.
 */
using System;
using System.Data;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Distribution.Interfaces;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    public class SalesIssueDAL : DALBase.DALBase, ISalesIssueDAL
    {
        /// <summary>
        /// Returns the whole DataSet, so every result set the procedure yields reaches the caller,
        /// unlike GetSalesIssueRecord, which keeps only the first table.
        /// </summary>
        public DataSet GetSalesIssueBySalesOrderID(int salesOrderID)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_GetSalesIssueBySalesOrderID", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);

            return base.ExecuteDataSet(sqlCommand);
        }

        public DataTable GetSalesIssueRecord(int salesOrderID)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_GetSalesIssueRecord", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            DataSet dataSet = base.ExecuteDataSet(sqlCommand);

            // When the procedure yields no result set, null is returned instead of an empty table,
            // so callers must check for null before reading rows.
            if (dataSet.Tables.Count > 0)
                return dataSet.Tables[0];
            else
                return null;
        }

        public DataTable GetSalesIssueLineRecord(int inventTransId)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_GetSalesIssueLineRecord", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@invent_trans_id", SqlDbType.Int, 4, inventTransId);

            DataSet dataSet = base.ExecuteDataSet(sqlCommand);

            // Same rule as GetSalesIssueRecord: only the first table is returned, and null is
            // returned when there is none.
            if (dataSet.Tables.Count > 0)
                return dataSet.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// Executes without reading results back; unlike the read methods, no size argument is
        /// passed with the int parameters.
        /// </summary>
        public void InsertSalesOrderToInventTrans(int salesOrderID, int inventTransID)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_InsertSalesOrderToInventTrans", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, salesOrderID);
            base.AddSqlParameter(sqlCommand, "@invent_trans_id", SqlDbType.Int, inventTransID);

            base.ExecuteNonQuery(sqlCommand);
        }

        public void InsertSalesLineToInventTransLine(int salesLineID, int inventTransLineID)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_InsertSalesLineToInventTransLine", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, salesLineID);
            base.AddSqlParameter(sqlCommand, "@invent_trans_line_id", SqlDbType.Int, inventTransLineID);

            base.ExecuteNonQuery(sqlCommand);
        }

        public void UpdateSalesOrderBySalesIssue(int salesOrderID, DateTime deliveredDate, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateSalesOrderBySalesIssue", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, salesOrderID);
            base.AddSqlParameter(sqlCommand, "@delivered_date", SqlDbType.DateTime, deliveredDate);
            // loginUser is dereferenced here, so a null login user throws before the command
            // executes.
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);

            base.ExecuteNonQuery(sqlCommand);
        }

        public void UpdateSalesLineBySalesIssue(int salesLineID, double qty, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateSalesLineBySalesIssue", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, salesLineID);
            // Unlike the int parameters, the double quantity is sent as SqlDbType.Decimal with 18
            // and 4 and an explicit input direction.
            base.AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);

            base.ExecuteNonQuery(sqlCommand);
        }
    }
}
