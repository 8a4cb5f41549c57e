using System.Collections.ObjectModel;
using System.Data;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// Turns the data layer's dashboard rows into view-ready collections and passes dashboard
    /// updates through to the data layer.
    /// </summary>
    public class DashboardService : IDashboardService
    {
        private IDashboardDAL _dashboardDAL;
        public DashboardService(IDashboardDAL dashboardDAL)
        {
            _dashboardDAL = dashboardDAL;
        }

        public ObservableCollection<MyDashboard> GetMyDashboards(int AppUserID)
        {

            ObservableCollection<MyDashboard> myDashboards = new ObservableCollection<MyDashboard>();

            var data = _dashboardDAL.GetMyDashboard(AppUserID);            

            // Only the first table of the returned set is read, and the rows are added in the
            // order that table gives them.
            System.Data.DataTable dt = data.Tables[0];
            
            foreach (System.Data.DataRow row in dt.Rows)
            {
                // Field<T> on a non-nullable type throws if the column holds DBNull. A sort_order
                // of 999 marks a dashboard as disabled, so 3 yields IsEnabled true and 999 yields
                // false.
                myDashboards.Add(new MyDashboard
                {  

                    IsSelected = row.Field<bool>("is_selected")
                    , DashboardID = row.Field<int>("dashboard_id")
                    , DashboardName = row.Field<string>("dashboard_name")
                    , ViewName = row.Field<string>("view_name")
                    , SortOrder = row.Field<int>("sort_order")
                    , IsEnabled = row.Field<int>("sort_order") == 999 ? false : true
                });
            }

            return myDashboards;

        }

        public void UpdateMyDashboard(string dashboardString, int AppUserID, ILoginUser loginUser)
        {

            // The data layer takes AppUserID before the dashboard string, then the logged-in
            // user's ID.
            _dashboardDAL.UpdateMyDashboard(AppUserID, dashboardString, loginUser.AppUserID);

        }
    }
}
