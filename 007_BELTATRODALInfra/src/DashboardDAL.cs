using BELTATRO.DALBase;
using BELTATRO.Core.Interfaces;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    /// <summary>
    /// Wraps dashboard reads and writes.
    /// </summary>
    public class DashboardDAL : DALBase.DALBase, IDashboardDAL
    {
        //Datasets
        public DataSet GetDashboardByUserID(int appUserID)
        {
            // Calls the privilege search procedure with no parameters; appUserID is not passed.
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetPrivilegesByName", CommandType.StoredProcedure);
            DataSet ds = ((DALBase.DALBase)this).ExecuteDataSet(command, new string[0]);
            return ds;
        }
        
        //Dashboard
        public void UpdateDashboard(int dashboardID, string dashboardName, string viewName, bool deletedFlag, int appUserID)
        {
            // None of the method's arguments are bound to the command.
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeletePrivilege", CommandType.StoredProcedure);
            this.ExecuteNonQuery(command);
        }
    }
}
