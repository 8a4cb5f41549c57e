/*
 * Carries one dashboard entry: its id, a display name, a view name, a sort position and an enabled
 * switch. Every setter raises a change notification for its property without comparing the old and
 * new values.
 */
namespace BELTATRO.Core.Models
{
    /// <summary>
    /// One dashboard panel as a user configured it; sort order 999 marks a disabled panel.
    /// </summary>
    public class MyDashboard : Classes.DomainObject
    {
        #region Variables
        private int _dashboardID;
        private string _dashboardName;
        private string _viewName;
        /// <summary>
        /// SortOrder and IsEnabled are separate fields; setting one does not change the other.
        /// </summary>
        private int _sortOrder;
        private bool _isEnabled;
        #endregion

        #region Properties
        public int DashboardID
        {
            get => _dashboardID;
            set { _dashboardID = value; OnPropertyChanged(nameof(DashboardID)); }
        }
        public string DashboardName
        {
            get => _dashboardName;
            set { _dashboardName = value; OnPropertyChanged(nameof(DashboardName)); }
        }
        public string ViewName
        {
            get => _viewName;
            set { _viewName = value; OnPropertyChanged(nameof(ViewName)); }
        }
        public int SortOrder
        {
            get => _sortOrder;
            set { _sortOrder = value; OnPropertyChanged(nameof(SortOrder)); }
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; OnPropertyChanged(nameof(IsEnabled)); }
        }
        #endregion
    }
}
