/*
 * Maps base-calculation price records to SQL Server stored procedures. Each method builds a
 * stored-procedure command with GetSqlCommand, attaches typed parameters with AddSqlParameter, and
 * runs it through ExecuteNonQuery or ExecuteDataSet, all inherited from DALBase. Writes take a
 * BaseCalculation model and the acting ILoginUser, whose AppUserID goes with each insert or
 * update. Reads return ADO.NET DataSet or DataTable objects for the caller to map. No state is
 * kept between calls, and every method builds its own command.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Interfaces;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Declares no fields, so every method depends only on its arguments and the inherited command
    /// helpers.
    /// </summary>
    public class BaseCalculationDAL : DALBase.DALBase, IBaseCalculationDAL
    {
        /// <summary>
        /// Inserts one row from the model. MaterialKind, BackSheetType and AdhesiveType are read
        /// with ?., so a missing one sends a null id. CMYK, Currency and loginUser are dereferenced
        /// directly and must be set, or a NullReferenceException is thrown before the command ever
        /// runs.
        /// </summary>
        public void InsertBaseCalculation(BaseCalculation baseCalculation, ILoginUser loginUser)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_InsertBaseCalculation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@material_kind_id", SqlDbType.Int, baseCalculation.MaterialKind?.CodeID);
            AddSqlParameter(sqlCmd, "@backsheet_type_id", SqlDbType.Int, baseCalculation.BackSheetType?.CodeID);
            AddSqlParameter(sqlCmd, "@adhesive_type_id", SqlDbType.Int, baseCalculation.AdhesiveType?.CodeID);
            AddSqlParameter(sqlCmd, "@cmyk_id", SqlDbType.Int, baseCalculation.CMYK.CodeID);
            AddSqlParameter(sqlCmd, "@currency_id", SqlDbType.Int, baseCalculation.Currency.CurrencyID);
            AddSqlParameter(sqlCmd, "@price_by_area1", SqlDbType.Int, baseCalculation?.PriceByArea1);
            AddSqlParameter(sqlCmd, "@price_by_area2", SqlDbType.Int, baseCalculation?.PriceByArea2);
            AddSqlParameter(sqlCmd, "@price_by_area3", SqlDbType.Int, baseCalculation?.PriceByArea3);
            AddSqlParameter(sqlCmd, "@apply_date", SqlDbType.DateTime, baseCalculation.ApplyDate);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            // Declared as an output parameter with size 4 and starting value 0. SqlClient fills
            // output parameters only once execution returns, so it can be read only after
            // ExecuteNonQuery.
            AddSqlParameter(sqlCmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            Convert.ToInt32(sqlCmd.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Changes the row named by BaseCalculationID: codes, currency, colour set, prices and
        /// apply date.
        /// </summary>
        public void UpdateBaseCalculation(BaseCalculation baseCalculation, ILoginUser loginUser)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_UpdateBaseCalculation", CommandType.StoredProcedure);
            // BaseCalculationID picks the row to change. The other parameters and their null rules
            // match InsertBaseCalculation. Currency and colour set are added here in the other
            // order, which does not matter because SqlClient binds stored-procedure parameters by
            // name.
            AddSqlParameter(sqlCmd, "@base_calculation_id", SqlDbType.Int, baseCalculation.BaseCalculationID);
            AddSqlParameter(sqlCmd, "@material_kind_id", SqlDbType.Int, baseCalculation.MaterialKind?.CodeID);
            AddSqlParameter(sqlCmd, "@backsheet_type_id", SqlDbType.Int, baseCalculation.BackSheetType?.CodeID);
            AddSqlParameter(sqlCmd, "@adhesive_type_id", SqlDbType.Int, baseCalculation.AdhesiveType?.CodeID);
            AddSqlParameter(sqlCmd, "@currency_id", SqlDbType.Int, baseCalculation.Currency.CurrencyID);
            AddSqlParameter(sqlCmd, "@cmyk_id", SqlDbType.Int, baseCalculation.CMYK.CodeID);
            AddSqlParameter(sqlCmd, "@price_by_area1", SqlDbType.Int, baseCalculation?.PriceByArea1);
            AddSqlParameter(sqlCmd, "@price_by_area2", SqlDbType.Int, baseCalculation?.PriceByArea2);
            AddSqlParameter(sqlCmd, "@price_by_area3", SqlDbType.Int, baseCalculation?.PriceByArea3);
            AddSqlParameter(sqlCmd, "@apply_date", SqlDbType.DateTime, baseCalculation.ApplyDate);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(sqlCmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            Convert.ToInt32(sqlCmd.Parameters["@output_id"].Value);
        }


        /// <summary>
        /// Sends only the row id. No user id is passed, unlike insert and update.
        /// </summary>
        public void DeleteBaseCalculation(int baseCalculationID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_DeleteBaseCalculation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@base_calculation_id", SqlDbType.Int, 4, baseCalculationID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// Returns one page of rows. Page number and row count are uint values but are sent as Int
        /// parameters. Each filter Code or Currency may be null, which sends a null id, while
        /// applyDate and visibleRecord are value types and are always sent. Every sortable column
        /// has its own nullable flag, passed unchanged as a Bit, so each column can carry three
        /// states.
        /// </summary>
        public DataSet GetBaseCalculationsByFilter(uint pageNumber, uint pageRowCount,
                                                   Code materialKind,
                                                   Code backSheetType,
                                                   Code adhesiveType,
                                                   Currency currency,
                                                   Code cmyk,
                                                   DateTime applyDate, bool visibleRecord,
                                                   bool? sortMaterialKind,
                                                   bool? sortBackSheetType,
                                                   bool? sortAdhesiveType,
                                                   bool? sortCMYK,
                                                   bool? sortCurrency,
                                                   bool? sortPriceByArea1,
                                                   bool? sortPriceByArea2,
                                                   bool? sortPriceByArea3,
                                                   bool? sortApplyDate,
                                                   ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetBaseCalculationsByFilter", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(sqlCmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(sqlCmd, "@material_kind_id", SqlDbType.Int, materialKind?.CodeID);
            AddSqlParameter(sqlCmd, "@backsheet_type_id", SqlDbType.Int, backSheetType?.CodeID);
            AddSqlParameter(sqlCmd, "@adhesive_type_id", SqlDbType.Int, adhesiveType?.CodeID);
            AddSqlParameter(sqlCmd, "@cmyk_id", SqlDbType.Int, cmyk?.CodeID);
            AddSqlParameter(sqlCmd, "@currency_id", SqlDbType.Int, currency?.CurrencyID);
            AddSqlParameter(sqlCmd, "@apply_date", SqlDbType.DateTime, applyDate);
            AddSqlParameter(sqlCmd, "@visible_record", SqlDbType.Bit, visibleRecord);
            AddSqlParameter(sqlCmd, "@sort_by_material_kind", SqlDbType.Bit, sortMaterialKind);
            AddSqlParameter(sqlCmd, "@sort_by_backsheet_type", SqlDbType.Bit, sortBackSheetType);
            AddSqlParameter(sqlCmd, "@sort_by_adhesive_type", SqlDbType.Bit, sortAdhesiveType);
            AddSqlParameter(sqlCmd, "@sort_by_cmyk", SqlDbType.Bit, sortCMYK);
            AddSqlParameter(sqlCmd, "@sort_by_currency", SqlDbType.Bit, sortCurrency);
            AddSqlParameter(sqlCmd, "@sort_by_price_by_area1", SqlDbType.Bit, sortPriceByArea1);
            AddSqlParameter(sqlCmd, "@sort_by_price_by_area2", SqlDbType.Bit, sortPriceByArea2);
            AddSqlParameter(sqlCmd, "@sort_by_price_by_area3", SqlDbType.Bit, sortPriceByArea3);
            AddSqlParameter(sqlCmd, "@sort_by_apply_date", SqlDbType.Bit, sortApplyDate);
            return ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// Looks up rows for one material kind and colour set at a given date. It takes plain int
        /// ids rather than Code objects, so there is no null check and all three filters are always
        /// sent.
        /// </summary>
        public DataTable GetBaseCalculations(int materialKindID, int CMYKID, DateTime applyDate)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetBaseCalculations", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@material_kind_id", SqlDbType.Int, materialKindID);
            AddSqlParameter(sqlCmd, "@cmyk_id", SqlDbType.Int, CMYKID);
            AddSqlParameter(sqlCmd, "@apply_date", SqlDbType.DateTime, applyDate);
            var ds = ExecuteDataSet(sqlCmd);
            // Returns the first result table, or null when the procedure yields no tables, so
            // callers must check for null. For example, a DataSet with two tables returns its
            // first table, and the second is ignored.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
                return null;

        }

    }
}
