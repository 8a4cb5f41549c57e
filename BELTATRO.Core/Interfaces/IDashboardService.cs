/*
 * Returns dashboards as MyDashboard objects and writes the dashboard string, taking an ILoginUser
 * where the data-access update takes modifiedBy.
 */
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IDashboardService
    {
        ObservableCollection<MyDashboard> GetMyDashboards(int AppUserID);

        void UpdateMyDashboard(string dashboardString, int AppUserID, ILoginUser loginUser);
    }
}
