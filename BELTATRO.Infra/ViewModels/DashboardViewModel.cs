/*
 * Fills the region named DashboardRegion with the dashboard views the logged-in user has selected.
 * The constructor sets a localized title, marks the tab static and wires two commands.
 * LoadedCommand runs Reload when the view loads. EditDashboardCommand opens DashboardConfigDialog
 * for the user and runs Reload again when the dialog closes with OK. Reload first empties the
 * region's active views, then resolves and adds one view per selected dashboard, so the region
 * shows the latest stored selection.
 */
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using System.Windows;
using BELTATRO.Core.Models;
using BELTATRO.Core.Classes;

namespace BELTATRO.Infra.ViewModels
{
    public class DashboardViewModel : TabItemViewModelBase
    {
        #region "vars"
        private IRegionManager _regionManager;
        private IContainerProvider _container;
        private ILoginUser _loginUser;
        private IDialogService _dialogService;
        private IDashboardService _dashboardService;
        #endregion

        #region "commands"
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand EditDashboardCommand { get; private set; }
        #endregion

        #region "methods"
        public DashboardViewModel(IRegionManager regionManager, IContainerProvider container
                , IDialogService dialogService, ILoginUser loginUser
                , IDashboardService dashboardService)
        {
            Title = (string)Application.Current.Resources["Title.Dashboard"];
            IsStatic = true;

            _regionManager = regionManager;
            _container = container;
            _dialogService = dialogService;
            _loginUser = loginUser;
            _dashboardService = dashboardService;

            LoadedCommand = new DelegateCommand(OnLoad);
            EditDashboardCommand = new DelegateCommand(OnEditDashboard);
        }

        private void OnEditDashboard()
        {
            DialogParameters dParameters = new DialogParameters();
            dParameters.Add("UserID", _loginUser.AppUserID);

            _dialogService.ShowDialog("DashboardConfigDialog", dParameters, r =>
            {
                // Cancel leaves the region as it is; only OK triggers a reload.
                if (r.Result == ButtonResult.Cancel)
                {
                    // Not Used
                }
                else if (r.Result == ButtonResult.OK)
                {
                    DialogParameters dParam = r.Parameters as DialogParameters;

                    Reload();
                }
            });
        }

        private void Reload()
        {
            var dashboards = _dashboardService.GetMyDashboards(_loginUser.AppUserID);
            IRegion dashboardRegion = _regionManager.Regions["DashboardRegion"];

            // ToList copies the active views first, because deactivating or removing while
            // enumerating ActiveViews itself would change that collection during the loop.
            foreach (var view in dashboardRegion.ActiveViews.ToList())
            {
                Type t = view.GetType();

                // A RegionMemberLifetime attribute on the view type is checked before the
                // IRegionMemberLifetime interface. KeepAlive false deactivates the view and
                // KeepAlive true removes it; a view with neither is removed.
                if (Attribute.GetCustomAttribute(t, typeof(RegionMemberLifetimeAttribute)) is RegionMemberLifetimeAttribute rmlAttribute)
                {
                    if (!rmlAttribute.KeepAlive)
                        dashboardRegion.Deactivate(view);
                    else
                        dashboardRegion.Remove(view);
                }
                else if (view is IRegionMemberLifetime instance && !instance.KeepAlive)
                {
                    dashboardRegion.Deactivate(view);
                }
                else
                {
                    dashboardRegion.Remove(view);
                }
            }

            // With no selected dashboard, the region stays empty after the clearing above.
            if (!dashboards.Any(d => d.IsSelected))
                return;

            // ViewName must be a type name that Type.GetType can find, which usually means
            // assembly-qualified when the view lives in another assembly; the container then
            // builds an instance for each selected entry.
            foreach (string viewName in dashboards.ToList().FindAll(d => d.IsSelected == true).Select(d1 => d1.ViewName))
            {
                var viewToRegister = _container.Resolve(Type.GetType(viewName));

                dashboardRegion.Add(viewToRegister);
            }
        }

        public void OnLoad()
        {
            Reload();
        }
        #endregion
    }
}
