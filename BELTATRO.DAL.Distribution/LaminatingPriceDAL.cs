/*
 * Maps laminating prices to stored procedures through the inherited GetSqlCommand and
 * AddSqlParameter helpers. One method runs a paged, filtered and sortable read that returns a
 * DataSet, and three others insert, update and delete single price records.
 */
using System;
using System.Collections.Generic;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Codes;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;


namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Manage the data access of Laminating Price.
    /// </summary>
    public class LaminatingPriceDAL : DALBase.DALBase, ILaminatingPriceDAL
    {
        /// <summary>
        /// Get Laminating Price List by Filter
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageRowCount"></param>
        /// <param name="applyDate"></param>
        /// <param name="currency"></param>
        /// <param name="visibleRecord"></param>
        /// <param name="sortApplyDate"></param>
        /// <param name="sortCurrency"></param>
        /// <param name="sortBasePrice"></param>
        /// <param name="sortMaterialPrice"></param>
        /// <param name="numberOfTotalRows"></param>
        /// <param name="numberOfFilteredRows"></param>
        /// <returns></returns>
        public DataSet GetLaminatingPricesByFilter(uint pageNumber, uint pageRowCount, DateTime applyDate, Currency currency, bool visibleRecord,
            bool? sortApplyDate, bool? sortCurrency, bool? sortBasePrice, bool? sortMaterialPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
                    // Uses the single-argument GetSqlCommand and the ExecuteDataSet overload
                    // without a table-name array.
                    SqlCommand command = GetSqlCommand("USP_Distribution_GetLaminatingPricesByFilter");
                    AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
                    AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
                    AddSqlParameter(command, "@apply_date", SqlDbType.DateTime, applyDate);
                    // A null currency becomes a null @currency_id instead of throwing.
                    AddSqlParameter(command, "@currency_id", SqlDbType.Int, currency?.CurrencyID);
                    // visibleRecord is a plain bool, so this filter is always sent as true or
                    // false, unlike the nullable sort flags below.
                    AddSqlParameter(command, "@visible_record", SqlDbType.Bit, visibleRecord);
                    // Sort parameters are added in a different order than the method's arguments;
                    // each is matched by its parameter name, not by its position.
                    AddSqlParameter(command, "@sort_by_apply_date", SqlDbType.Bit, sortApplyDate);
                    AddSqlParameter(command, "@sort_by_base_price", SqlDbType.Bit, sortBasePrice);
                    AddSqlParameter(command, "@sort_by_material_price", SqlDbType.Bit, sortMaterialPrice);
                    AddSqlParameter(command, "@sort_by_currency", SqlDbType.Bit, sortCurrency);
                    return ExecuteDataSet(command);            
        }

        /// <summary>
        /// Insert Laminating Price to the database
        /// </summary>
        /// <param name="laminatingPrice"></param>
        /// <param name="loginUser"></param>
        public void InsertLaminatingPrice(LaminatingPrice laminatingPrice, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertLaminatingPrice");
            // Currency is optional and goes as null when absent, while BasePrice, MaterialPrice
            // and ApplyDate are always sent.
            AddSqlParameter(command, "@currency_id", SqlDbType.Int, laminatingPrice.Currency?.CurrencyID);
            AddSqlParameter(command, "@base_price", SqlDbType.Decimal, laminatingPrice.BasePrice);
            AddSqlParameter(command, "@material_price", SqlDbType.Decimal, laminatingPrice.MaterialPrice);
            AddSqlParameter(command, "@apply_date", SqlDbType.DateTime, laminatingPrice.ApplyDate);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);

            // Convert.ToInt32 throws InvalidCastException if the procedure leaves @output_id as
            // DBNull.
            int outputID = Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Update Laminating Price
        /// </summary>
        /// <param name="laminatingPrice"></param>
        /// <param name="loginUser"></param>
        public void UpdateLaminatingPrice(LaminatingPrice laminatingPrice, ILoginUser loginUser)
        {
            // The update sends the price ID, currency and both prices but no @apply_date, so the
            // apply date cannot be changed through this method.
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdateLaminatingPrice");
            AddSqlParameter(command, "@laminating_price_id", SqlDbType.Int, laminatingPrice.LaminatingPriceID);
            AddSqlParameter(command, "@currency_id", SqlDbType.Int, laminatingPrice.Currency?.CurrencyID);
            AddSqlParameter(command, "@base_price", SqlDbType.Decimal, laminatingPrice.BasePrice);
            AddSqlParameter(command, "@material_price", SqlDbType.Decimal, laminatingPrice.MaterialPrice);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);

            int outputID = Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Delete Laminating Price using the Laminating Price ID
        /// </summary>
        /// <param name="laminatingPriceID"></param>
        public void DeleteLaminatingPrice(int laminatingPriceID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeleteLaminatingPrice");
            // Deletes by ID only and returns nothing to the caller.
            AddSqlParameter(command, "@laminating_price_id", SqlDbType.Int, 4, laminatingPriceID);
            ExecuteNonQuery(command);
        }

    }
}
