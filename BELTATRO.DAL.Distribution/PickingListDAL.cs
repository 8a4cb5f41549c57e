/*
 * Wraps the picking list procedures of a sales order: reads of the latest list, of all lists and
 * of the lines of one list, plus insert, update and delete for both lists and lines. A list has to
 * be inserted before its lines, because InsertPickingList returns the picking_list_id that
 * InsertPickingListLine takes; line updates and deletes then need only the line id. Every method
 * takes plain ids and values rather than model objects, and every write carries the acting user's
 * id. Each call builds and runs its own command, and the class holds no fields.
 */
using BELTATRO.Core.Distribution.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Picking list access, one stored procedure per method. Result sets the service reads:
    /// USP_Distribution_GetLatestPickingList: table 0 the latest list of the order (picking_list_id,
    /// transaction_date, status_id, modified_date); table 1 its modifier (app_user_id, user_account,
    /// Name); table 2 its lines (picking_list_line_id, sales_line_id, requested_qty).
    /// USP_Distribution_GetPickingLists: table 0 the modifiers (app_user_id, user_account, Name);
    /// table 1 the lists (picking_list_id, transaction_date, status_id, modified_by, modified_date).
    /// USP_Distribution_GetPickingListLines: table 0 the modifiers (app_user_id, user_account, Name);
    /// table 1 the lines (picking_list_line_id, sales_line_id, requested_qty, modified_by,
    /// modified_date).
    /// </summary>
    public class PickingListDAL : DALBase.DALBase, IPickingListDAL
    {
        public DataSet GetLatestPickingList(int salesOrderID)
        {
            // Keyed by the sales order, not by a picking list; which list counts as the latest is
            // decided by the procedure.
            SqlCommand command = GetSqlCommand("USP_Distribution_GetLatestPickingList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Same key as GetLatestPickingList, but its tables come back in a different order, so
        /// callers must index the result sets separately for each method.
        /// </summary>
        public DataSet GetPickingLists(int salesOrderID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetPickingLists", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Returns the new picking list id.
        /// </summary>
        public int InsertPickingList(int salesOrderID, DateTime transactionDate, int statusID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertPickingList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(command, "@transaction_date", SqlDbType.DateTime, transactionDate);
            AddSqlParameter(command, "@status_id", SqlDbType.Int, 4, statusID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The new id comes back through @output_id and can be read once ExecuteNonQuery has
            // run; Convert.ToInt32 throws on a DBNull value rather than returning zero.
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Returns the new picking list line id.
        /// </summary>
        public int InsertPickingListLine(int pickingListID, int salesLineID, double requestedQty, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertPickingListLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@picking_list_id", SqlDbType.Int, 4, pickingListID);
            AddSqlParameter(command, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            // The quantity is a double sent as SQL float, which holds full double precision, so a
            // fractional quantity such as 2.5 passes through unchanged.
            AddSqlParameter(command, "@requested_qty", SqlDbType.Float, requestedQty);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // This id is what UpdatePickingListLine and DeletePickingListLine take later.
            return Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Sends date, status and user for an existing list; no line data goes with it.
        /// </summary>
        public void UpdatePickingList(int pickingListID, DateTime transactionDate, int statusID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdatePickingList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@picking_list_id", SqlDbType.Int, 4, pickingListID);
            AddSqlParameter(command, "@transaction_date", SqlDbType.DateTime, transactionDate);
            AddSqlParameter(command, "@status_id", SqlDbType.Int, 4, statusID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Only the quantity is sent, so the sales line that a picking line points to cannot be
        /// changed through this method.
        /// </summary>
        public void UpdatePickingListLine(int pickingListLineID, double requestedQty, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdatePickingListLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@picking_list_line_id", SqlDbType.Int, 4, pickingListLineID);
            AddSqlParameter(command, "@requested_qty", SqlDbType.Float, requestedQty);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Takes only the list id; what happens to that list's lines is left to
        /// USP_Distribution_DeletePickingList.
        /// </summary>
        public void DeletePickingList(int pickingListID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeletePickingList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@picking_list_id", SqlDbType.Int, 4, pickingListID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        public void DeletePickingListLine(int pickingListLineID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeletePickingListLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@picking_list_line_id", SqlDbType.Int, 4, pickingListLineID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        public DataSet GetPickingListLines(int pickingListID)
        {
            // Keyed by the picking list id, unlike the two list reads, which take the sales order
            // id.
            SqlCommand command = GetSqlCommand("USP_Distribution_GetPickingListLines", CommandType.StoredProcedure);
            AddSqlParameter(command, "@picking_list_id", SqlDbType.Int, 4, pickingListID);
            return ExecuteDataSet(command);
        }
    }
}
