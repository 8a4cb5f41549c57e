/*
 * Turns wood pattern operations into stored-procedure calls through the inherited command helpers
 * and keeps no state between calls. Insert and update share AddWoodPatternParameters, so both send
 * the same field set; update adds the row id, and insert adds an output for the new id. The delete
 * and the duplicate check read their results from output parameters after execution. The two
 * lookups reduce the returned DataSet to its first table.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Wood pattern access, one stored procedure per method.
    /// USP_Distribution_GetWoodPatternsBySearchText returns four tables: 0 one page of wood_pattern_id,
    /// wood_pattern_code, wood_pattern_description, product_id, purchase_date, disposed_date,
    /// created_date, modified_date; 1 total_row_count, filtered_row_count; 2 the users app_user_id,
    /// user_account, name, email, employee_number, organizational_unit_id, deleted_flag; 3 the products
    /// product_id, product_number, product_name, product_type1_id, product_type2_id,
    /// product_description, unit_decimal_point, uom_id, inventory_controlled.
    /// </summary>
    public class WoodPatternDAL : DALBase.DALBase, IWoodPatternDAL
    {
        public DataSet GetWoodPatternsBySearchText(string searchText, uint pageNumber, uint pageRowCount)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetWoodPatternsBySearchText", CommandType.StoredProcedure);
            AddSqlParameter(command, "@search_text", SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            // The whole DataSet is returned unsplit, so the positions of the page, count, user and
            // product tables are part of this method's contract with whatever reads them by index.
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Returns @out_val: 0 once the pattern is deleted, otherwise the number of records that still
        /// use it (then it is kept).
        /// </summary>
        public int DeleteWoodPattern(int woodPatternID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeleteWoodPattern", CommandType.StoredProcedure);
            AddSqlParameter(command, "@wood_pattern_id", SqlDbType.Int, 4, woodPatternID);
            // @out_val must be an output parameter so the count can be read back. For example, a
            // value of 3 means three records still use the pattern and it was kept.
            AddSqlParameter(command, "@out_val", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@out_val"].Value);
        }

        public void UpdateWoodPattern(WoodPattern woodPattern, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdateWoodPattern", CommandType.StoredProcedure);
            // SqlClient binds stored-procedure parameters by name, so adding @wood_pattern_id
            // before the shared set, rather than after it, does not affect the call.
            AddSqlParameter(command, "@wood_pattern_id", SqlDbType.Int, 4, woodPattern.WoodPatternID);
            AddWoodPatternParameters(command, woodPattern, appUserID);
            ExecuteNonQuery(command);
        }

        public int InsertWoodPattern(WoodPattern woodPattern, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertWoodPattern", CommandType.StoredProcedure);
            AddWoodPatternParameters(command, woodPattern, appUserID);
            // The output is added after the shared fields, and its value is read only once
            // ExecuteNonQuery has run.
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// This is the single place that lists the saved fields. A new column added here reaches
        /// both InsertWoodPattern and UpdateWoodPattern, and both procedures must then accept it.
        /// </summary>
        private void AddWoodPatternParameters(SqlCommand command, WoodPattern woodPattern, int appUserID)
        {
            AddSqlParameter(command, "@wood_pattern_code", SqlDbType.NVarChar, 50, woodPattern.WoodPatternCode);
            AddSqlParameter(command, "@wood_pattern_description", SqlDbType.NVarChar, 200, woodPattern.WoodPatternDescription);
            // When the pattern has no Product, the null-conditional yields null instead of
            // throwing, so a pattern without a product can still be sent.
            AddSqlParameter(command, "@product_id", SqlDbType.Int, woodPattern.Product?.ProductID);
            AddSqlParameter(command, "@purchase_date", SqlDbType.DateTime, woodPattern.PurchaseDate);
            AddSqlParameter(command, "@disposed_date", SqlDbType.DateTime, woodPattern.DisposedDate);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
        }

        /// <summary>
        /// True when another pattern (an id other than woodPatternID) already has the code.
        /// </summary>
        public bool ChkWoodPatternForDuplication(int woodPatternID, string woodPatternCode)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_ChkWoodPatternForDuplication", CommandType.StoredProcedure);
            // The pattern's own id is passed so that, while it is being edited, it does not count
            // as a duplicate of itself.
            AddSqlParameter(command, "@wood_pattern_id", SqlDbType.Int, 4, woodPatternID);
            AddSqlParameter(command, "@wood_pattern_code", SqlDbType.NVarChar, 50, woodPatternCode);
            AddSqlParameter(command, "@o_result", SqlDbType.Bit, 1, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // The Bit output converts to true for 1 and false for 0.
            return Convert.ToBoolean(command.Parameters["@o_result"].Value);
        }

        public DataTable GetPurchaseReceiptToWoodPattern(int purchaseOrderID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetPurchaseReceiptToWoodPattern", CommandType.StoredProcedure);
            AddSqlParameter(command, "@purchase_order_id", SqlDbType.Int, 4, purchaseOrderID);
            DataSet ds = ExecuteDataSet(command);
            // If the procedure returns no result set, the method gives null rather than an empty
            // table, so callers must check for null before reading rows.
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public DataTable GetWoodPatternsByWoodPatternTypeID(Code woodPatternType)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetWoodPatternsByWoodPatternTypeID", CommandType.StoredProcedure);
            // A null Code sends a null type id instead of throwing. Like the method above, this
            // one returns null when no table comes back.
            AddSqlParameter(command, "@wood_pattern_type_id", SqlDbType.Int, woodPatternType?.CodeID);
            DataSet ds = ExecuteDataSet(command);
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }
    }
}
