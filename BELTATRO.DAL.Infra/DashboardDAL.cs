using BELTATRO.DALBase;
using BELTATRO.Core.Interfaces;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    /// <summary>
    /// Wraps dashboard reads and writes. USP_Infra_GetMyDashboard returns one table of every
    /// dashboard for the user: is_selected, dashboard_id, dashboard_name, view_name, sort_order
    /// (999 marks a dashboard that is not enabled).
    /// </summary>
    public class DashboardDAL : DALBase.DALBase, IDashboardDAL
    {
        //Datasets
        public DataSet GetMyDashboard(int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetMyDashboard", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@user_id", SqlDbType.Int, 4, appUserID);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }
        
        //Dashboard
        public void UpdateMyDashboard(int appUserID, string dashboardString, int modifiedBy)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdateMyDashboard", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@user_id", SqlDbType.Int, 4, appUserID);
            this.AddSqlParameter(command, "@dashboard_ids", SqlDbType.NVarChar, 1000, dashboardString);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, modifiedBy);
            this.ExecuteNonQuery(command);
        }
    }
}
