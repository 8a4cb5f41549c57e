/*
 * Wraps the material price procedures: insert, update and delete, with insert and update built
 * through one shared parameter helper, and a paged, filtered, sortable read. Each code and the
 * currency on a MaterialPrice are reduced to their ids with null-conditionals, so a missing one
 * yields null rather than throwing. The writes return nothing, so a caller that needs the new
 * material_price_id has to read it again. The class holds no fields and each call builds and runs
 * its own command.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Material price access, one stored procedure per method.
    /// USP_Distribution_GetMaterialPricesByFilter returns table 0, one page of material_price_id,
    /// material_type_id, backsheet_type_id, adhesive_type_id, currency_id, price, default_price,
    /// apply_date, and table 1, total_row_count and filtered_row_count.
    /// </summary>
    public class MaterialPriceDAL : DALBase.DALBase, IMaterialPriceDAL
    {
        public void InsertMaterialPrice(MaterialPrice materialPrice, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertMaterialPrice", CommandType.StoredProcedure);
            AddMaterialPriceParameters(command, materialPrice, loginUser);
            // Unlike the location and lot inserts, no output parameter is added, so the new id is
            // not available from this call.
            ExecuteNonQuery(command);
        }

        public void UpdateMaterialPrice(MaterialPrice materialPrice, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdateMaterialPrice", CommandType.StoredProcedure);
            // The row id is added before the shared columns; because SqlClient binds procedure
            // parameters by name, insert and update can share the helper, and the insert simply
            // leaves the id out.
            AddSqlParameter(command, "@material_price_id", SqlDbType.Int, 4, materialPrice.MaterialPriceID);
            AddMaterialPriceParameters(command, materialPrice, loginUser);
            ExecuteNonQuery(command);
        }

        private void AddMaterialPriceParameters(SqlCommand command, MaterialPrice materialPrice, ILoginUser loginUser)
        {
            AddSqlParameter(command, "@material_type_id", SqlDbType.Int, materialPrice.MaterialType?.CodeID);
            AddSqlParameter(command, "@backsheet_type_id", SqlDbType.Int, materialPrice.BackSheetType?.CodeID);
            AddSqlParameter(command, "@adhesive_type_id", SqlDbType.Int, materialPrice.AdhesiveType?.CodeID);
            AddSqlParameter(command, "@currency_id", SqlDbType.Int, materialPrice.Currency?.CurrencyID);
            AddSqlParameter(command, "@price", SqlDbType.Decimal, materialPrice.Price);
            AddSqlParameter(command, "@default_price", SqlDbType.Decimal, materialPrice.DefaultPrice);
            AddSqlParameter(command, "@apply_date", SqlDbType.DateTime, materialPrice.ApplyDate);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
        }

        public void DeleteMaterialPrice(int materialPriceID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeleteMaterialPrice", CommandType.StoredProcedure);
            AddSqlParameter(command, "@material_price_id", SqlDbType.Int, 4, materialPriceID);
            // Only the row id is sent; no user id goes with this delete, unlike the insert and the
            // update.
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Null codes or currency send no filter value; the counts come back in table 1, not through
        /// the ref arguments.
        /// </summary>
        public DataSet GetMaterialPricesByFilter(uint pageNumber, uint pageRowCount, Code materialType,
            Code backSheetType, Code AdhesiveType, Currency currency, DateTime applyDate, bool visibleHistory, bool? sortMaterialType, bool? sortBackSheetType,
            bool? sortAdhesiveType, bool? sortCurrency, bool? sortPrice, bool? sortDefaultPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetMaterialPricesByFilter", CommandType.StoredProcedure);
            // Page number and row count arrive as uint and are declared as SQL int.
            AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(command, "@material_type_id", SqlDbType.Int, materialType?.CodeID);
            AddSqlParameter(command, "@backsheet_type_id", SqlDbType.Int, backSheetType?.CodeID);
            AddSqlParameter(command, "@adhesive_type_id", SqlDbType.Int, AdhesiveType?.CodeID);
            AddSqlParameter(command, "@currency_id", SqlDbType.Int, currency?.CurrencyID);
            // applyDate is not nullable, so a date is sent on every call, with visibleHistory
            // beside it as a bit.
            AddSqlParameter(command, "@apply_date", SqlDbType.DateTime, applyDate);
            AddSqlParameter(command, "@visible_history", SqlDbType.Bit, visibleHistory);
            // Each sort flag is a nullable bool, so a column can be sent as true, false or null;
            // the procedure decides what each state means and how several set flags combine.
            AddSqlParameter(command, "@sort_by_material_type", SqlDbType.Bit, sortMaterialType);
            AddSqlParameter(command, "@sort_by_backsheet_type", SqlDbType.Bit, sortBackSheetType);
            AddSqlParameter(command, "@sort_by_adhesive_type", SqlDbType.Bit, sortAdhesiveType);
            AddSqlParameter(command, "@sort_by_currency", SqlDbType.Bit, sortCurrency);
            AddSqlParameter(command, "@sort_by_price", SqlDbType.Bit, sortPrice);
            AddSqlParameter(command, "@sort_by_default_price", SqlDbType.Bit, sortDefaultPrice);
            return ExecuteDataSet(command);
        }
    }
}
