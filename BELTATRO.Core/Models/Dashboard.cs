/*
 * Holds one dashboard record as six bindable properties: an ID, a name, a view name, a use flag, a
 * sort number and a deleted flag.
 */
using BELTATRO.Core.Classes;

namespace BELTATRO.Core.Models
{
    public class Dashboard : DomainObject
    {
        private int _dashboardID;
        private string _dashboardName;
        private string _viewName;
        private bool _dashboardUse;
        private int _dashboardSortNumber;
        private bool _deletedFlag;

        public int DashboardID
        {
            get => _dashboardID;
            // Each setter assigns the field first and then calls the inherited OnPropertyChanged,
            // so listeners read the new value. The call fires even when the value is unchanged.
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

        public bool DashboardUse
        {
            get => _dashboardUse;
            set { _dashboardUse = value; OnPropertyChanged(nameof(DashboardUse)); }
        }

        public int DashboardSortNumber
        {
            get => _dashboardSortNumber;
            // The sort number is stored as given, with no range or uniqueness check.
            set { _dashboardSortNumber = value; OnPropertyChanged(nameof(DashboardSortNumber)); }
        }

        public bool DeletedFlag
        {
            get => _deletedFlag;
            set { _deletedFlag = value; OnPropertyChanged(nameof(DeletedFlag)); }
        }
    }
}
