/*
 * Wraps the stored procedures for quality check points. Each method creates a stored procedure
 * command through the base class, binds its arguments, and either fills a DataSet or runs a
 * non-query. The class keeps no state of its own. InsertQualityCheckPoint returns the new point ID
 * from an output parameter; that is the kind of ID QualityCheckListDAL takes as
 * qualityCheckPointID when linking points to lists. A point carries a result type, an optional
 * value type and optional minimum and maximum tolerances.
 */
using BELTATRO.Core.Production.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Production
{
    public class QualityCheckPointDAL : DALBase.DALBase, IQualityCheckPointDAL
    {
        /// <summary>
        /// Follows the same paging pattern as QualityCheckListDAL: a uint page number and row count
        /// sent as Int, plus a 50-character search text.
        /// </summary>
        public DataSet GetQualityCheckPointsByFilter(uint pageNumber, uint pageRowCount, string searchText)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityCheckPointsByPage", CommandType.StoredProcedure);
            AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(command, "@search_text", SqlDbType.NVarChar, 50, searchText);
            return ExecuteDataSet(command);
        }

        public DataSet GetQualityCheckPointByID(int qualityCheckPointID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityCheckPointByID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// qualityValueTypeID, toleranceMin and toleranceMax are nullable, so callers can leave
        /// them empty. The nulls are handed to AddSqlParameter as they are.
        /// </summary>
        public int InsertQualityCheckPoint(string qualityCheckPointName, string qualityCheckPointInstruction, int qualityResultTypeID, int? qualityValueTypeID, double? toleranceMin, double? toleranceMax, bool deletedFlag, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertQualityCheckPoint", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_point_name", SqlDbType.NVarChar, 50, qualityCheckPointName);
            AddSqlParameter(command, "@quality_check_point_instruction", SqlDbType.NVarChar, 1000, qualityCheckPointInstruction);
            AddSqlParameter(command, "@quality_result_type_id", SqlDbType.Int, 4, qualityResultTypeID);
            AddSqlParameter(command, "@quality_value_type_id", SqlDbType.Int, 4, qualityValueTypeID);
            // The double tolerances are sent as Decimal parameters, not float, through the helper
            // overload that also takes a direction.
            AddSqlParameter(command, "@tolerance_min", SqlDbType.Decimal, 18, 4, toleranceMin, ParameterDirection.Input);
            AddSqlParameter(command, "@tolerance_max", SqlDbType.Decimal, 18, 4, toleranceMax, ParameterDirection.Input);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The deleted flag is added after the app user ID here but before it in
            // UpdateQualityCheckPoint. SqlClient binds stored procedure parameters by name, so
            // this order has no effect.
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 18, 4, deletedFlag, ParameterDirection.Input);
            // Holds the new point ID, which is read only after ExecuteNonQuery. Convert.ToInt32
            // throws if the value comes back as DBNull.
            AddSqlParameter(command, "@o_quality_check_point_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@o_quality_check_point_id"].Value);
        }

        /// <summary>
        /// Sends the insert's parameter set plus the ID first, with no output. Keep both methods in
        /// step when the procedures gain or lose a column.
        /// </summary>
        public void UpdateQualityCheckPoint(int qualityCheckPointID, string qualityCheckPointName, string qualityCheckPointInstruction, int qualityResultTypeID, int? qualityValueTypeID, double? toleranceMin, double? toleranceMax, bool deletedFlag, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_UpdateQualityCheckPoint", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            AddSqlParameter(command, "@quality_check_point_name", SqlDbType.NVarChar, 50, qualityCheckPointName);
            AddSqlParameter(command, "@quality_check_point_instruction", SqlDbType.NVarChar, 1000, qualityCheckPointInstruction);
            AddSqlParameter(command, "@quality_result_type_id", SqlDbType.Int, 4, qualityResultTypeID);
            AddSqlParameter(command, "@quality_value_type_id", SqlDbType.Int, 4, qualityValueTypeID);
            AddSqlParameter(command, "@tolerance_min", SqlDbType.Decimal, 18, 4, toleranceMin, ParameterDirection.Input);
            AddSqlParameter(command, "@tolerance_max", SqlDbType.Decimal, 18, 4, toleranceMax, ParameterDirection.Input);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 18, 4, deletedFlag, ParameterDirection.Input);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Unlike QualityCheckListDAL.DeleteQualityCheckList, this delete also sends the acting
        /// user's ID.
        /// </summary>
        public void DeleteQualityCheckPoint(int qualityCheckPointID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteQualityCheckPoint", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }
    }
}
