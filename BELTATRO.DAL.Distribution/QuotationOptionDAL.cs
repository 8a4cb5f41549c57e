/*
 * Lists, adds, changes and removes quotation options through stored procedures, using the same
 * pattern as the other DAL classes: get the command, add parameters, execute. Insert and update
 * are void, so callers that need the stored row must read the list again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.DAL.Distribution
{
    public class QuotationOptionDAL : DALBase.DALBase, IQuotationOptionDAL
    {
        #region "Constructor"
        public QuotationOptionDAL() : base() { }
        #endregion

        #region "IQuotationOptionDAL members"
        /// <summary>
        /// Passes visibleRecord as a Bit filter and returns the first result table, or null when
        /// the procedure returns none.
        /// </summary>
        public DataTable GetQuotationOptions(bool visibleRecord)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetQuotationOption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@visible_record", SqlDbType.Bit, visibleRecord);

            DataSet ds = ExecuteDataSet(cmd);
            if (ds.Tables.Count > 0) { return ds.Tables[0]; }
            else return null;
        }
        /// <summary>
        /// QuotationOptionKind and Currency are dereferenced directly, so both must be set. Price
        /// and ApplyDate go as given.
        /// </summary>
        public void InsertQuotationOption(QuotationOption quotationOption, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_InsertQuotationOption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@quotation_option_kind_id", SqlDbType.Int, quotationOption.QuotationOptionKind.CodeID);
            AddSqlParameter(cmd, "@currency_id", SqlDbType.Int, quotationOption.Currency.CurrencyID);
            AddSqlParameter(cmd, "@price", SqlDbType.Decimal, quotationOption.Price);
            AddSqlParameter(cmd, "@apply_date", SqlDbType.DateTime, quotationOption.ApplyDate);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(cmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            // The output is converted with Convert.ToInt32, so a NULL @output_id makes this call
            // throw after the procedure has executed.
            int resultOutputID = Convert.ToInt32(cmd.Parameters["@output_id"].Value);
        }
        /// <summary>
        /// Takes the same fields as the insert, with the row chosen by QuotationOptionID. Both
        /// referenced objects must be set here too.
        /// </summary>
        public void UpdateQuotationOption(QuotationOption quotationOption, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_UpdateQuotationOption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@quotation_option_id", SqlDbType.Int, quotationOption.QuotationOptionID);
            AddSqlParameter(cmd, "@quotation_option_kind_id", SqlDbType.Int, quotationOption.QuotationOptionKind.CodeID);
            AddSqlParameter(cmd, "@currency_id", SqlDbType.Int, quotationOption.Currency.CurrencyID);
            AddSqlParameter(cmd, "@price", SqlDbType.Decimal, quotationOption.Price);
            AddSqlParameter(cmd, "@apply_date", SqlDbType.DateTime, quotationOption.ApplyDate);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(cmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);

            int resultOutputID = Convert.ToInt32(cmd.Parameters["@output_id"].Value);
        }
        /// <summary>
        /// Deletes by key and reads no result.
        /// </summary>
        public void DeleteQuotationOption(int quotationOptionID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_DeleteQuotationOption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@quotation_option_id", SqlDbType.Int, 4, quotationOptionID);
            ExecuteNonQuery(cmd);
        }
        #endregion

    }
}
