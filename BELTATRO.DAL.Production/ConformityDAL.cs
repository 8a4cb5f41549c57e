/*
 * Maps conformity records to SQL Server stored procedures. Each method builds a stored-procedure
 * command with the inherited GetSqlCommand helper, attaches named parameters through
 * AddSqlParameter, and runs it with ExecuteDataSet or ExecuteNonQuery. Reads return a DataSet for
 * one sales production. Insert and update flatten a Conformity model and its nested code objects
 * into scalar parameters, then read one integer back from an output parameter. The class keeps no
 * fields, so calls are independent of each other.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;

using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Production.Models;
using BELTATRO.Core.Codes;


namespace BELTATRO.DAL.Production
{
    public class ConformityDAL : DALBase.DALBase, IConformityDAL
    {
        /// <summary>
        /// Returns the procedure's results for one sales production as a DataSet, so callers must
        /// read its tables and columns by name.
        /// </summary>
        public DataSet GetConformities(int salesProductionID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_GetConformities", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@sales_production_id", System.Data.SqlDbType.Int, 50, salesProductionID);
            
            return ExecuteDataSet(sqlComm);
        }

        /// <summary>
        /// The row count from ExecuteNonQuery is discarded, so a caller cannot tell from this
        /// method whether any conformity matched the id.
        /// </summary>
        public void DeleteConformity(int conformityID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteConformity", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@conformity_id", System.Data.SqlDbType.Int, 4, conformityID);

            ExecuteNonQuery(sqlComm);
        }

        /// <summary>
        /// Reads SalesProduction, OccurrenceType, DefectiveType, DefectiveReason and DisposalRecord
        /// off the model while building parameters, so a null nested object raises
        /// NullReferenceException before the command is executed.
        /// </summary>
        public int InsertConformity(Conformity conformity, BELTATRO.Core.Interfaces.ILoginUser loginUser)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_InsertConformity", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@sales_production_id", System.Data.SqlDbType.Int, conformity.SalesProduction.SalesProductionID);
            AddSqlParameter(sqlComm, "@occurrence_type_id", System.Data.SqlDbType.Int, conformity.OccurrenceType.CodeID);
            // The defective type is sent by its CodeTypeID, whereas the other code lookups are
            // sent by CodeID.
            AddSqlParameter(sqlComm, "@defective_type_id", System.Data.SqlDbType.Int, conformity.DefectiveType.CodeTypeID);
            AddSqlParameter(sqlComm, "@defective_reason_id", System.Data.SqlDbType.Int, conformity.DefectiveReason.CodeID);
            AddSqlParameter(sqlComm, "@result", System.Data.SqlDbType.NVarChar, conformity.Result);
            AddSqlParameter(sqlComm, "@disposal_record_id", System.Data.SqlDbType.Int, conformity.DisposalRecord.CodeID);
            AddSqlParameter(sqlComm, "@worker_name", System.Data.SqlDbType.NVarChar, conformity.WorkerName);
            AddSqlParameter(sqlComm, "@conformity_date", System.Data.SqlDbType.DateTime, conformity.ConformityDate);
            AddSqlParameter(sqlComm, "@qty", System.Data.SqlDbType.Decimal, conformity.Qty);
            AddSqlParameter(sqlComm, "@price", System.Data.SqlDbType.Decimal, conformity.Price);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, loginUser.AppUserID);
            // Declared with size 4 and a starting value of 0. Whatever the procedure assigns to
            // @output_id is available in the parameter after ExecuteNonQuery returns.
            AddSqlParameter(sqlComm, "@output_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);

            // If the procedure leaves @output_id NULL, Value is DBNull and Convert.ToInt32 throws
            // InvalidCastException instead of returning 0.
            return Convert.ToInt32(sqlComm.Parameters["@output_id"].Value);
        }
        public int UpdateConformity(Conformity conformity, BELTATRO.Core.Interfaces.ILoginUser loginUser)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_UpdateConformity", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@conformity_id", System.Data.SqlDbType.Int, conformity.ConformityID);
            AddSqlParameter(sqlComm, "@sales_production_id", System.Data.SqlDbType.Int, conformity.SalesProduction.SalesProductionID);
            AddSqlParameter(sqlComm, "@occurrence_type_id", System.Data.SqlDbType.Int, conformity.OccurrenceType.CodeID);
            AddSqlParameter(sqlComm, "@defective_type_id", System.Data.SqlDbType.Int, conformity.DefectiveType.CodeTypeID);
            AddSqlParameter(sqlComm, "@defective_reason_id", System.Data.SqlDbType.Int, conformity.DefectiveReason.CodeID);
            AddSqlParameter(sqlComm, "@result", System.Data.SqlDbType.NVarChar, conformity.Result);
            AddSqlParameter(sqlComm, "@disposal_record_id", System.Data.SqlDbType.Int, conformity.DisposalRecord.CodeID);
            AddSqlParameter(sqlComm, "@worker_name", System.Data.SqlDbType.NVarChar, conformity.WorkerName);
            AddSqlParameter(sqlComm, "@conformity_date", System.Data.SqlDbType.DateTime, conformity.ConformityDate);
            AddSqlParameter(sqlComm, "@qty", System.Data.SqlDbType.Decimal, conformity.Qty);
            AddSqlParameter(sqlComm, "@price", System.Data.SqlDbType.Decimal, conformity.Price);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(sqlComm, "@output_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);

            return Convert.ToInt32(sqlComm.Parameters["@output_id"].Value);
        }

    }
}
