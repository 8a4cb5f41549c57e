/*
 * Wraps the stored procedures for process attributes of a sales line: a wood pattern ID, a
 * changeable label text and special notes, tied to a sales order and one of its lines. Each method
 * builds a stored procedure command through the base class, binds its arguments and runs it. The
 * insert returns the new attribute ID from an output parameter, and the reads return a DataSet for
 * either a whole order or a single line. The attribute ID is taken as int? on update and delete
 * but returned as int from insert.
 */
using BELTATRO.Core.Production.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Production
{
    public class SalesLineProcessAttributeDAL : DALBase.DALBase,ISalesLineProcessAttributeDAL
    {
        /// <summary>
        /// The nullable ID is handed to AddSqlParameter unchanged; what a null ID leads to is
        /// decided by that helper and the procedure.
        /// </summary>
        public void DeleteSalesLineProcessAttribute(int? salesLineProcessAttributeID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteSalesLineProcessAttribute", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_line_process_attribute_id", SqlDbType.Int, 4, salesLineProcessAttributeID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sends both the order ID and the line ID, so the procedure receives the line's order
        /// explicitly as well.
        /// </summary>
        public int InsertSalesLineProcessAttribute(int salesOrderID, int salesLineID, int woodPatternID, string changeableLabelText, string specialNotes, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertSalesLineProcessAttribute", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(command, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(command, "@wood_pattern_id", SqlDbType.Int, 4, woodPatternID);
            AddSqlParameter(command, "@changeable_label_text", SqlDbType.NVarChar, 1000, changeableLabelText);
            AddSqlParameter(command, "@special_notes", SqlDbType.NVarChar, 1000, specialNotes);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@o_sales_line_process_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // Reads the output after ExecuteNonQuery; Convert.ToInt32 throws if the procedure
            // leaves it DBNull rather than yielding 0.
            return Convert.ToInt32(command.Parameters["@o_sales_line_process_attribute_id"].Value);
        }

        /// <summary>
        /// Resends the full row data, not just changed fields, so callers must supply the current
        /// order, line, pattern and both texts along with the nullable attribute ID.
        /// </summary>
        public void UpdateSalesLineProcessAttribute(int? salesLineProcessAttributeID, int salesOrderID, int salesLineID, int woodPatternID, string changeableLabelText, string specialNotes, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_UpdateSalesLineProcessAttribute", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_line_process_attribute_id", SqlDbType.Int, 4, salesLineProcessAttributeID);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(command, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(command, "@wood_pattern_id", SqlDbType.Int, 4, woodPatternID);
            AddSqlParameter(command, "@changeable_label_text", SqlDbType.NVarChar, 1000, changeableLabelText);
            AddSqlParameter(command, "@special_notes", SqlDbType.NVarChar, 1000, specialNotes);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns attributes for the lines of one order, while
        /// GetSalesLineProcessAttributesBySalesLineID narrows the result to a single line. Both
        /// hand back the DataSet unchanged.
        /// </summary>
        public DataSet GetSalesLineProcessAttributesBySalesOrderID(int salesOrderID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetSalesLineProcessAttributesBySalesOrderID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
           
            return ExecuteDataSet(command);
        }
        public DataSet GetSalesLineProcessAttributesBySalesLineID(int salesLineID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetSalesLineProcessAttributesBySalesLineID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_line_id", SqlDbType.Int, 4, salesLineID);

            return ExecuteDataSet(command);
        }
    }
}
