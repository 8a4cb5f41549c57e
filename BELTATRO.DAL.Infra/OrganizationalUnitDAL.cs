/*
 * Reads and writes organizational units through stored procedures, using the same pattern of
 * GetSqlCommand, AddSqlParameter, then ExecuteDataSet or ExecuteNonQuery. The search read filters
 * by name text together with a deleted flag. The insert returns the new unit id through an output
 * parameter. Insert and update both send a fixed organization type of 1, so callers cannot choose
 * the type. Delete sends the id and the acting user.
 */
using BELTATRO.DALBase;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class OrganizationalUnitDAL : DALBase.DALBase, IOrganizationalUnitDAL
    {
        //Datasets
        public DataSet GetOrganizationalUnits(string searchText, bool chkDelete)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetOrganizationalUnitsByName", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@organizational_unit_name", SqlDbType.NVarChar, 50, searchText);
            // This AddSqlParameter overload is called without a size. chkDelete travels as the Bit
            // @deleted_flag.
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, chkDelete);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        public DataSet GetOrganizationalUnitByID(int privilegeID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetOrganizationalUnitByID", CommandType.StoredProcedure);
            // The argument named privilegeID is sent as @organizational_unit_id_input; the
            // parameter name has no other effect.
            this.AddSqlParameter(command, "@organizational_unit_id_input", SqlDbType.Int, 4, privilegeID);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        public int InsertOrganizationalUnit(string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertOrganizationalUnit", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@organizational_unit_name", SqlDbType.NVarChar, 50, organizationalUnitName);
            this.AddSqlParameter(command, "@organizational_unit_description", SqlDbType.NVarChar, 200, organizationalUnitDescription);
            // Here deleted_flag is added before organization_type_id, and UpdateOrganizationalUnit
            // adds them in the reverse order. Stored-procedure parameters bind by name, so the
            // order has no effect.
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(command, "@organization_type_id", SqlDbType.Int, 4, 1);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // This output starts at 0 and receives the new unit id from the procedure.
            this.AddSqlParameter(command, "@o_organizational_unit_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(command);
            // Reads the output only after execution. A DBNull value makes Convert.ToInt32 throw
            // InvalidCastException instead of yielding 0.
            int organizationalUnitID = Convert.ToInt32(command.Parameters["@o_organizational_unit_id"].Value);
            return organizationalUnitID;
        }

        public void UpdateOrganizationalUnit(int organizationalUnitID, string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdateOrganizationalUnit", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@organizational_unit_id", SqlDbType.Int, 4, organizationalUnitID);
            this.AddSqlParameter(command, "@organizational_unit_name", SqlDbType.NVarChar, 50, organizationalUnitName);
            // The description is declared as NVarChar(1000) here, while InsertOrganizationalUnit
            // declares it as NVarChar(200).
            this.AddSqlParameter(command, "@organizational_unit_description", SqlDbType.NVarChar, 1000, organizationalUnitDescription);
            this.AddSqlParameter(command, "@organization_type_id", SqlDbType.Int, 4, 1);
            this.AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteOrganizationalUnit(int organizationalUnitID, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteOrganizationalUnit", CommandType.StoredProcedure);
            // Unlike the privilege and role deletes, this call also passes the acting user's id.
            this.AddSqlParameter(command, "@organizational_unit_id", SqlDbType.Int, 4, organizationalUnitID);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }
    }
}
