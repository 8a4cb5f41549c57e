/*
 * Wraps the stored procedures for user accounts and user-role links. Each method builds a command
 * with the inherited GetSqlCommand, attaches named parameters with AddSqlParameter, then runs
 * ExecuteDataSet for a read or ExecuteNonQuery for a write. Lookups return raw DataSets for the
 * caller to interpret, and InsertUser reads the new user id back from an output parameter. Most
 * writes also send the acting user as @app_user_id; the three role-link methods do not. No state
 * is kept between calls.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.DALBase;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class AppUserDAL : DALBase.DALBase, IAppUserDAL
    {      
        /// <summary>
        /// Fetches by account name only and compares nothing itself. Any check of the returned
        /// values is left to the caller.
        /// </summary>
        public DataSet GetPassword(string userAccount)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetPassword", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_account_input", SqlDbType.NVarChar, 50, userAccount);
            
            return ExecuteDataSet(sqlCommand);
        }

        public DataSet GetUsers(string searchText, bool chkDelete)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetUsersByName", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_name", SqlDbType.NVarChar, 50, searchText);
            // chkDelete is passed straight through as @deleted_flag, using the AddSqlParameter
            // overload that takes no size.
            AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, chkDelete);
            
            return ExecuteDataSet(sqlCommand);
        }
               
        public DataSet GetUserByID(int userID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetUserByID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_id_input", SqlDbType.Int, 4, userID);
            return ExecuteDataSet(sqlCommand);
        }

        public int InsertUser(string userAccount, string userName, string salt, string password, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_InsertUser", CommandType.StoredProcedure);            
            AddSqlParameter(sqlCommand, "@user_account", SqlDbType.NVarChar, 50, userAccount);
            AddSqlParameter(sqlCommand, "@user_name", SqlDbType.NVarChar, 100, userName);
            AddSqlParameter(sqlCommand, "@salt", SqlDbType.NVarChar, 50, salt);
            AddSqlParameter(sqlCommand, "@password", SqlDbType.NVarChar, 50, password);         
            AddSqlParameter(sqlCommand, "@employee_number", SqlDbType.NVarChar, 50, employee_number);
            AddSqlParameter(sqlCommand, "@email", SqlDbType.NVarChar, 100, email);
            // organizationalUnitId is nullable, so a user can be inserted without an
            // organizational unit, and null is handed to AddSqlParameter as it is.
            AddSqlParameter(sqlCommand, "@organizational_unit_id", SqlDbType.Int, 4, organizationalUnitId);
            AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The output parameter starts at 0 and is read only after ExecuteNonQuery, because
            // ADO.NET fills output values once the command has run. Convert.ToInt32 then yields
            // the new user id; it throws if the procedure left the parameter as DBNull.
            AddSqlParameter(sqlCommand, "@o_user_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);

            return Convert.ToInt32((sqlCommand.Parameters["@o_user_id"].Value));
        }

        /// <summary>
        /// Unlike InsertUser, this takes no salt or password; password changes go through
        /// UpdatePasssword instead.
        /// </summary>
        public void UpdateUser(int userID, string userAccount, string userName, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_UpdateUser", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.Int, 4, userID);
            AddSqlParameter(sqlCommand, "@user_account", SqlDbType.NVarChar, 50, userAccount);
            AddSqlParameter(sqlCommand, "@user_name", SqlDbType.NVarChar, 50, userName);            
            AddSqlParameter(sqlCommand, "@employee_number", SqlDbType.NVarChar, 50, employee_number);
            AddSqlParameter(sqlCommand, "@email", SqlDbType.NVarChar, 100, email);
            AddSqlParameter(sqlCommand, "@organizational_unit_id", SqlDbType.Int, 4, organizationalUnitId);
            AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Stores the password hash the caller made with the user's existing salt.
        /// </summary>
        public void UpdatePasssword(int appUserID, string pwd, int loginUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_UpdatePassword", CommandType.StoredProcedure);
            // The ids cross over here. appUserID is the user whose password changes and goes to
            // @user_id, while loginUserID, the user making the change, goes to @app_user_id.
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@password", SqlDbType.NVarChar, 50, pwd);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, loginUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public void DeleteUser(int userID, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_DeleteUser", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.Int, 4, userID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

       /// <summary>
       /// Links a user to a role by the two ids alone. No acting user is sent, unlike the user
       /// writes above.
       /// </summary>
       public void AddUserToRole(int userID, int roleID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_InsertUserToRole", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.Int, 4, userID);
            AddSqlParameter(sqlCommand, "@role_id", SqlDbType.Int, 4, roleID);
            ExecuteNonQuery(sqlCommand);

        }

        public void DeleteUserToRole(int userID, int roleID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_DeleteUserToRole", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.Int, 4, userID);
            AddSqlParameter(sqlCommand, "@role_id", SqlDbType.Int, 4, roleID);
            ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Sends only the user id, with no role id, unlike DeleteUserToRole, which names one
        /// user-role pair. Which links are removed is decided by the procedure.
        /// </summary>
        public void DeleteUserToRoleByID(int userID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_DeleteUserToRoleByID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.Int, 4, userID);
            ExecuteNonQuery(sqlCommand);

        }
    }
}
