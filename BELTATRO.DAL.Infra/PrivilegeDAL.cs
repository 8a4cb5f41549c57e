/*
 * Reads and writes privilege definitions through stored procedures, building each command with
 * GetSqlCommand and AddSqlParameter. Each privilege carries a name, description, view name, a
 * field flag and a deleted flag. InsertPrivilege and UpdatePrivilege send that same set, with the
 * update adding the key. Insert returns the new id through an output parameter. Unlike the role
 * and organizational unit searches, GetPrivileges sends only the name text, with no deleted-flag
 * filter.
 */
using BELTATRO.DALBase;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class PrivilegeDAL : DALBase.DALBase, IPrivilegeDAL
    {
        //Datasets
        public DataSet GetPrivileges(string searchText)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetPrivilegesByName", CommandType.StoredProcedure);
            // searchText is the only filter and is declared as NVarChar(50).
            this.AddSqlParameter(command, "@privilege_name", SqlDbType.NVarChar, 50, searchText);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        public DataSet GetPrivilegeByID(int privilegeID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetPrivilegeByID", CommandType.StoredProcedure);
            // The procedure expects @privilege_id_input, while the update and delete calls use
            // @privilege_id. Binding is by name, so each spelling must match its own procedure.
            this.AddSqlParameter(command, "@privilege_id_input", SqlDbType.Int, 4, privilegeID);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        //Privilege
        public int InsertPrivilege(string privilegeName, string privilegeDescription, string viewName, bool isUsedForFieldAlso, bool deletedFlag, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertPrivilege", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@privilege_name", SqlDbType.NVarChar, 50, privilegeName);
            this.AddSqlParameter(command, "@privilege_description", SqlDbType.NVarChar, 1000, privilegeDescription);
            // viewName is declared as NVarChar(200), and the same size is used in UpdatePrivilege.
            this.AddSqlParameter(command, "@view_name", SqlDbType.NVarChar, 200, viewName);
            this.AddSqlParameter(command, "@is_used_for_field_also", SqlDbType.Bit, 1, isUsedForFieldAlso);
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // This output starts at 0 and carries back the id the procedure assigns.
            this.AddSqlParameter(command, "@o_privilege_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(command);
            // Valid only after ExecuteNonQuery. If the output comes back as DBNull,
            // Convert.ToInt32 throws InvalidCastException.
            int privilegeID = Convert.ToInt32(command.Parameters["@o_privilege_id"].Value);
            return privilegeID;
        }

        public void UpdatePrivilege(int privilegeID, string privilegeName, string privilegeDescription, string viewName, bool isUsedForFieldAlso, bool deletedFlag, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdatePrivilege", CommandType.StoredProcedure);
            // The key comes first, followed by the same fields InsertPrivilege sends. The order of
            // the Add calls does not affect name binding.
            this.AddSqlParameter(command, "@privilege_id", SqlDbType.Int, 4, privilegeID);
            this.AddSqlParameter(command, "@privilege_name", SqlDbType.NVarChar, 50, privilegeName);
            this.AddSqlParameter(command, "@privilege_description", SqlDbType.NVarChar, 1000, privilegeDescription);
            this.AddSqlParameter(command, "@view_name", SqlDbType.NVarChar, 200, viewName);
            this.AddSqlParameter(command, "@is_used_for_field_also", SqlDbType.Bit, 1, isUsedForFieldAlso);
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void DeletePrivilege(int privilegeID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeletePrivilege", CommandType.StoredProcedure);
            // Only the key is sent, with no acting user.
            this.AddSqlParameter(command, "@privilege_id", SqlDbType.Int, 4, privilegeID);
            this.ExecuteNonQuery(command);
        }
    }
}
