/*
 * Reads and writes worker records and worker-to-sub-worker links through SQL Server stored
 * procedures, using helpers inherited from DALBase. Each method builds one stored-procedure
 * command, attaches named parameters and runs it in a single call, so no state is kept between
 * calls. Searches and lookups return a DataSet. The insert returns the new key from an output
 * parameter. Update, delete and mapping calls return nothing.
 */
using BELTATRO.Core.Production.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;


namespace BELTATRO.DAL.Production
{
    public class WorkerDAL : DALBase.DALBase,IWorkerDAL
    {
        #region "Selects"
        public DataSet GetWorkers(string searchText, string workerType = "")
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetWorkersByName", CommandType.StoredProcedure);

            AddSqlParameter(command, "@worker_name", SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(command, "@worker_type", SqlDbType.NVarChar, 50, workerType);

            return ExecuteDataSet(command);
        }
        #endregion

        #region "Inserts"
        /// <summary>
        /// workerUserID is nullable and is passed as given, while appUserID must always be
        /// supplied.
        /// </summary>
        public int InsertWorker(string workerName, int workerTypeID, int? workerUserID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertWorker", CommandType.StoredProcedure);

            AddSqlParameter(command, "@worker_name", SqlDbType.NVarChar, 50, workerName);
            AddSqlParameter(command, "@worker_type_id", SqlDbType.Int, 4, workerTypeID);
            AddSqlParameter(command, "@worker_user_id", SqlDbType.Int, 4, workerUserID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The procedure writes the new worker's key into this output parameter.
            AddSqlParameter(command, "@o_worker_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // The output value can only be read after ExecuteNonQuery completes; if the procedure
            // leaves it as DBNull, Convert.ToInt32 throws InvalidCastException instead of
            // returning 0.
            return Convert.ToInt32(command.Parameters["@o_worker_id"].Value);
        }
        #endregion

        #region "Deletes"
        public void DeleteWorker(int workerID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteWorker", CommandType.StoredProcedure);

            AddSqlParameter(command, "@worker_id", SqlDbType.Int, 4, workerID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }
        #endregion

        #region "Updates"
        public DataSet GetWorkerByID(int workerID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetWorkerByID", CommandType.StoredProcedure);
            // The parameter name here is @worker_id_input, not @worker_id as in the other
            // procedures, and it must match this procedure's own declaration.
            AddSqlParameter(command, "@worker_id_input", SqlDbType.Int, 4, workerID);
            return ExecuteDataSet(command);
        }
        public void UpdateWorker(int workerID, string workerName, int workerTypeID, int? workerUserID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_UpdateWorker", CommandType.StoredProcedure);
            AddSqlParameter(command, "@worker_id", SqlDbType.NVarChar, 50, workerID);
            AddSqlParameter(command, "@worker_name", SqlDbType.NVarChar, 50, workerName);
            AddSqlParameter(command, "@worker_type_id", SqlDbType.Int, 4, workerTypeID);
            AddSqlParameter(command, "@worker_user_id", SqlDbType.Int, 4, workerUserID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }
        #endregion

        #region "Map workers to sub workers"
        /// <summary>
        /// The pair is passed as (workerID, subWorkerID), so swapping the arguments records the
        /// reverse relationship.
        /// </summary>
        public void InsertMapWorkerToWorker(int workerID, int subWorkerID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertWorkerMap", CommandType.StoredProcedure);
            AddSqlParameter(command, "@worker_id", SqlDbType.Int, 4, workerID);
            AddSqlParameter(command, "@sub_worker_id", SqlDbType.Int, 4, subWorkerID);
            ExecuteNonQuery(command);
        }
        /// <summary>
        /// The link is removed by the same ordered pair that InsertMapWorkerToWorker stored, so the
        /// arguments must be given in that order.
        /// </summary>
        public void DeleteMapWorkerToWorker(int workerID, int subWorkerID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteWorkerMap", CommandType.StoredProcedure);
            AddSqlParameter(command, "@worker_id", SqlDbType.Int, 4, workerID);
            AddSqlParameter(command, "@sub_worker_id", SqlDbType.Int, 4, subWorkerID);
            ExecuteNonQuery(command);
        }
        #endregion
    }
}
