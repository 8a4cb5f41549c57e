/*
 * Declares per-user dashboard data, read as a DataSet and written as one string.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IDashboardDAL
    {
        DataSet GetMyDashboard(int appUserID);

        void UpdateMyDashboard(int appUserID, string dashboardString, int modifiedBy);
    }
}
