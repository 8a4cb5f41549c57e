/*
 * Wraps the notice stored procedures for searching, reading by id, inserting, updating and
 * deleting. Each method builds a stored-procedure command with the inherited GetSqlCommand,
 * attaches typed parameters through AddSqlParameter, and runs it with the base class's execute
 * helpers. No state is kept between calls. Reads return a DataSet, and insert returns the id the
 * procedure writes into an output parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BELTATRO.Core.Distribution.Interfaces;

namespace BELTATRO.DAL.Distribution
{
    public class NoticsDAL : DALBase.DALBase, INoticsDAL
    {
        // GET LIST.
        public DataSet GetNotics(string searchText)
        {
            // The search text is declared as NVarChar 100, so the parameter's size is fixed at 100
            // characters.
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_GetNotics", CommandType.StoredProcedure);
            AddSqlParameter(oCommand, "@search_text", SqlDbType.NVarChar, 100, searchText);
            return ExecuteDataSet(oCommand);
        }

        // GET LIST BY ID.
        public DataSet GetNoticsByID(int noticsID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_GetNoticsByID", CommandType.StoredProcedure);
            AddSqlParameter(oCommand, "@notics_id", SqlDbType.Int, 4, noticsID);
            return ExecuteDataSet(oCommand);
        }

        // INSERT.
        public int InsertNotics(DateTime? noticsDate, string noticsTitle, string noticsBody, int appUserID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_InsertNotics", CommandType.StoredProcedure);

            // The nullable date goes to the helper overload that takes no size argument.
            AddSqlParameter(oCommand, "@notics_date", SqlDbType.DateTime, noticsDate);
            AddSqlParameter(oCommand, "@notics_title", SqlDbType.NVarChar, 100, noticsTitle);
            AddSqlParameter(oCommand, "@notics_body", SqlDbType.NVarChar, 1000, noticsBody);
            AddSqlParameter(oCommand, "@app_user_id", SqlDbType.NVarChar, 40, appUserID);
            // Output direction lets the procedure write the new row's id back into this parameter;
            // 0 is only its initial value.
            AddSqlParameter(oCommand, "@output_id", SqlDbType.Int, 4, Convert.ToInt32(0), ParameterDirection.Output);
            
            ExecuteNonQuery(oCommand);

            // Output values are filled in only after execution, so this read must follow
            // ExecuteNonQuery.
            int outputID = Convert.ToInt32(oCommand.Parameters["@output_id"].Value);
            return outputID;
        }


        // UPDATE.
        public void UpdateNotics(int noticsID, DateTime? noticsDate, string noticsTitle, string noticsBody, int appUserID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_UpdateNotics", CommandType.StoredProcedure);

            // The id selects the row to update; the remaining parameters use the same types and
            // sizes as in InsertNotics.
            AddSqlParameter(oCommand, "@notics_id", SqlDbType.Int, 4, noticsID);
            AddSqlParameter(oCommand, "@notics_date", SqlDbType.DateTime, noticsDate);
            AddSqlParameter(oCommand, "@notics_title", SqlDbType.NVarChar, 100, noticsTitle);
            AddSqlParameter(oCommand, "@notics_body", SqlDbType.NVarChar, 1000, noticsBody);
            AddSqlParameter(oCommand, "@app_user_id", SqlDbType.NVarChar, 40, appUserID);
            
            ExecuteNonQuery(oCommand);
        }


        // DELETE.
        public void DeleteNotics(int noticsID, int appUserID)
        {
            // Only the id is sent to the delete procedure.
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_DeleteNotics", CommandType.StoredProcedure);

            AddSqlParameter(oCommand, "@notics_id", SqlDbType.Int, 4, noticsID);
            
            ExecuteNonQuery(oCommand);
        }
    }
}
