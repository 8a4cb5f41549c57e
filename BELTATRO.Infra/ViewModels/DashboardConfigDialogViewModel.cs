using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using Prism.Services.Dialogs;
using System.Linq;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Lets the user tick the dashboard widgets of the user "UserID". OK stores the ticked ones,
    /// in the order shown, as a comma-separated list of dashboard IDs.
    /// </summary>
    public class DashboardConfigDialogViewModel : DataGridDialogViewModelBase<MyDashboard, IDashboardService>
    {
        private ILoginUser _loginUser;
        private int _userID;

        public DashboardConfigDialogViewModel(IDashboardService dashboardService, ILoginUser loginUser)
            : base(dashboardService)
        {
            _loginUser = loginUser;
            Title = (string)Application.Current.Resources["Title.Dashboard"];
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            _userID = parameters.GetValue<int>("UserID");
            EntityList = _service.GetMyDashboards(_userID);
        }

        protected override void CloseDialog(string parameter)
        {
            if (parameter?.ToLower() == "true")
                _service.UpdateMyDashboard(string.Join(",", EntityList.Where(d => d.IsSelected).Select(d => d.DashboardID)), _userID, _loginUser);

            base.CloseDialog(parameter);
        }
    }
}
