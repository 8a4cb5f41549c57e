/*
 * Wraps the lot procedures: three reads, an insert and an update that share one parameter helper,
 * and a delete. InsertLot reads the new id back from an output parameter, while UpdateLot adds the
 * lot id ahead of the shared set and returns the id it was given. Each method builds its own
 * command and runs it once, and the class holds no fields.
 */
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Lot access, one stored procedure per method. USP_Distribution_GetLots and
    /// USP_Distribution_GetLotByID return lot_id, lot_number, lot_type_id, lot_description,
    /// modified_by and the modifier's name; USP_Distribution_GetLotByNumber returns lot_id,
    /// lot_number, lot_description.
    /// </summary>
    public class LotDAL : DALBase.DALBase, ILotDAL
    {
        public DataSet GetLots(string lotName)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetLots", CommandType.StoredProcedure);
            AddSqlParameter(command, "@lot_number", SqlDbType.NVarChar, 50, lotName);
            return ExecuteDataSet(command);
        }

        public DataSet GetLotByID(int lotID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetLotByID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, 4, lotID);
            return ExecuteDataSet(command);
        }

        public DataTable GetLotByNumber(string lotNumber)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetLotByNumber", CommandType.StoredProcedure);
            AddSqlParameter(command, "@lot_number", SqlDbType.NVarChar, 50, lotNumber);
            // Only the first result set is returned, as a bare DataTable rather than the DataSet
            // the other two reads give.
            return ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Returns the new lot id.
        /// </summary>
        public int InsertLot(Lot lot, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertLot", CommandType.StoredProcedure);
            // The helper adds number, type, description and user, and the output parameter follows
            // it; SqlClient binds stored-procedure parameters by name, so the order of these
            // additions does not matter.
            AddLotParameters(command, lot, loginUser);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // Read only after ExecuteNonQuery has filled it; a DBNull left by the procedure would
            // make Convert.ToInt32 throw.
            return Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Returns the id of the updated lot.
        /// </summary>
        public int UpdateLot(Lot lot, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdateLot", CommandType.StoredProcedure);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, 4, lot.LotID);
            AddLotParameters(command, lot, loginUser);
            ExecuteNonQuery(command);
            return lot.LotID;
        }

        private void AddLotParameters(SqlCommand command, Lot lot, ILoginUser loginUser)
        {
            AddSqlParameter(command, "@lot_number", SqlDbType.NVarChar, 50, lot.LotNumber);
            // LotType may be null; the null-conditional then yields a null id instead of throwing,
            // and unlike the other fields no size is passed for this int.
            AddSqlParameter(command, "@lot_type_id", SqlDbType.Int, lot.LotType?.CodeID);
            AddSqlParameter(command, "@lot_description", SqlDbType.NVarChar, 200, lot.LotDescription);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
        }

        /// <summary>
        /// No user id is sent with the delete, unlike InsertLot and UpdateLot.
        /// </summary>
        public void DeleteLot(int lotID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeleteLot", CommandType.StoredProcedure);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, 4, lotID);
            ExecuteNonQuery(command);
        }
    }
}
