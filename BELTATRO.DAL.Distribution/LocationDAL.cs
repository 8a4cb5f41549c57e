/*
 * Wraps five location procedures: two reads that return the raw DataSet, an insert that reads the
 * new id from an output parameter, an update and a delete. Each method asks GetSqlCommand for a
 * stored-procedure command, adds its parameters, runs it once and returns, and the class itself
 * holds no fields, so the methods can be called in any order. The acting user's id goes with every
 * write as @app_user_id.
 */
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Storage location access, one stored procedure per method.
    /// USP_Distribution_GetLocations returns location_id, location_name, deleted_flag;
    /// USP_Distribution_GetLocationByID returns one row of location_id, location_name, deleted_flag,
    /// modified_by and the modifier's name.
    /// </summary>
    public class LocationDAL : DALBase.DALBase, ILocationDAL
    {
        public DataSet GetLocations(string locationName, bool chkDelete)
        {
            // The search name and the flag are passed through unchanged, so how an empty or null
            // name narrows the list is decided by USP_Distribution_GetLocations.
            var sqlCmd = GetSqlCommand("USP_Distribution_GetLocations", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@location_name", SqlDbType.NVarChar, 50, locationName);
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return ExecuteDataSet(sqlCmd);
        }

        public DataSet GetLocationByID(int locationID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetLocationByID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@location_id", SqlDbType.Int, 4, locationID);
            return ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// Returns the new location id.
        /// </summary>
        public int InsertLocation(Location location, ILoginUser loginUser)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_InsertLocation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@location_name", SqlDbType.NVarChar, 50, location.LocationName);
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, location.DeletedFlag);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
            // The 0 is only a starting value; the procedure fills the parameter, and SqlClient
            // exposes that value only after the command has run.
            AddSqlParameter(sqlCmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            // Convert.ToInt32 throws if the procedure leaves @output_id as DBNull, so a failed
            // insert shows up here as an exception rather than as an id of zero.
            return Convert.ToInt32(sqlCmd.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Returns the id of the updated location.
        /// </summary>
        public int UpdateLocation(Location location, ILoginUser loginUser)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_UpdateLocation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@location_id", SqlDbType.Int, 4, location.LocationID);
            AddSqlParameter(sqlCmd, "@location_name", SqlDbType.NVarChar, 50, location.LocationName);
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, location.DeletedFlag);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
            ExecuteNonQuery(sqlCmd);
            // The id comes from the argument, not from the database, so nothing here confirms that
            // a row with that id was changed.
            return location.LocationID;
        }

        /// <summary>
        /// Unlike InsertLocation and UpdateLocation, this takes the plain user id rather than an
        /// ILoginUser.
        /// </summary>
        public void DeleteLocation(int locationID, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_DeleteLocation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@location_id", SqlDbType.Int, 4, locationID);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCmd);
        }
    }
}
