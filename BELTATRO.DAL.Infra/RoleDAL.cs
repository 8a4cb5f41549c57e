/*
 * Reads and writes roles and the links between roles and privileges, all through stored procedures
 * built with GetSqlCommand and AddSqlParameter. Role rows are handled like the other entities:
 * search by name and deleted flag, fetch by id, insert with an output id, update and delete by
 * key. The link methods touch only the role-to-privilege association. AddRoleToPrivilege and
 * DeleteRoleToPrivilege take a role and privilege pair, while DeleteRoleToPrivilegeByID takes the
 * role id alone. None of the link methods send an acting user.
 */
using BELTATRO.DALBase;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class RoleDAL : DALBase.DALBase, IRoleDAL
    {
        //Datasets
        public DataSet GetRoles(string searchText, bool chkDelete)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetRolesByName", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@role_name", SqlDbType.NVarChar, 50, searchText);
            // This overload is called without a size, and chkDelete is sent as the Bit
            // @deleted_flag.
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, chkDelete);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        public DataSet GetRoleByID(int roleID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetRoleByID", CommandType.StoredProcedure);
            // The procedure's key parameter is @role_id_input, not @role_id as used by the other
            // role calls.
            this.AddSqlParameter(command, "@role_id_input", SqlDbType.Int, 4, roleID);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        //Role
        public int InsertRole(string roleName, string roleDescription, bool deletedFlag, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertRole", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@role_name", SqlDbType.NVarChar, 50, roleName);
            this.AddSqlParameter(command, "@role_description", SqlDbType.NVarChar, 1000, roleDescription);
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Declared as an output starting at 0; the procedure fills it with the new role id.
            this.AddSqlParameter(command, "@o_role_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(command);
            // Read only after execution. A DBNull output makes Convert.ToInt32 throw
            // InvalidCastException.
            int roleID = Convert.ToInt32(command.Parameters["@o_role_id"].Value);
            return roleID;
        }

        public void UpdateRole(int roleID, string roleName, string roleDescription, bool deletedFlag, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdateRole", CommandType.StoredProcedure);
            // The key plus the same name, description and deleted flag that InsertRole sends. No
            // output is declared here.
            this.AddSqlParameter(command, "@role_id", SqlDbType.Int, 4, roleID);
            this.AddSqlParameter(command, "@role_name", SqlDbType.NVarChar, 50, roleName);
            this.AddSqlParameter(command, "@role_description", SqlDbType.NVarChar, 1000, roleDescription);
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteRole(int roleID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteRole", CommandType.StoredProcedure);
            // Sends only the role id, with no acting user.
            this.AddSqlParameter(command, "@role_id", SqlDbType.Int, 4, roleID);
            this.ExecuteNonQuery(command);
        }

        //Role To Privilege
        public void AddRoleToPrivilege(int roleID, int privilegeID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertRoleToPrivilege", CommandType.StoredProcedure);
            // Each call adds a single role and privilege pair; linking several privileges takes
            // one call per pair.
            this.AddSqlParameter(command, "@role_id", SqlDbType.Int, 4, roleID);
            this.AddSqlParameter(command, "@privilege_id", SqlDbType.Int, 4, privilegeID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteRoleToPrivilege(int roleID, int privilegeID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteRoleToPrivilege", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@role_id", SqlDbType.Int, 4, roleID);
            // Both ids are sent, so only the one matching pair is targeted.
            this.AddSqlParameter(command, "@privilege_id", SqlDbType.Int, 4, privilegeID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteRoleToPrivilegeByID(int roleID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteRoleToPrivilegeByID", CommandType.StoredProcedure);
            // Only the role id is sent here, unlike DeleteRoleToPrivilege, which also sends a
            // privilege id.
            this.AddSqlParameter(command, "@role_id", SqlDbType.Int, 4, roleID);
            this.ExecuteNonQuery(command);
        }
    }
}
