/*
 * Prism module that fills the container for the Infra part of the program: services with their
 * data access classes, three shared code lists, navigable views and dialogs. Prism calls
 * RegisterTypes first and OnInitialized once the container is built. The region manager comes in
 * through the constructor and is only checked for null at initialization, so the module places no
 * view in any region itself. Views and dialogs are registered under their class names, and those
 * names are the keys that navigation requests and dialog service calls must use.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.DAL.Infra;
using BELTATRO.Infra.Services;
using BELTATRO.Infra.ViewModels;
using BELTATRO.Infra.Views;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System;

namespace BELTATRO.Infra
{
    public class InfraModule : IModule
    {
        /// <summary>
        /// Kept only for the null check in OnInitialized; nothing else in the module reads it.
        /// </summary>
        private IRegionManager _regionManager;
        public InfraModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }
        public void OnInitialized(Prism.Ioc.IContainerProvider containerProvider)
        {
            // A null region manager makes initialization fail with ArgumentNullException, which
            // carries the field's name as its parameter name.
            if (_regionManager == null)
            {
                throw new ArgumentNullException("_regionManager");
            }
         }
        /// <summary>
        /// The Infra services and their DALs, the code lists they read, the views opened by
        /// navigation or from the menu and the dialogs, each under its class name. What the shell
        /// and the login need first (the login user, users, configuration, units, currencies,
        /// locations, the dialog windows) the App registers.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register is transient: every resolve or constructor injection gets a new instance,
            // so two views that receive the same service interface do not share one object.
            containerRegistry.Register<ICodeService, CodeService>();
            containerRegistry.Register<IDashboardDAL, DashboardDAL>();
            containerRegistry.Register<IDashboardService, DashboardService>();
            containerRegistry.Register<IFileDAL, FileDAL>();
            containerRegistry.Register<IFileService, FileService>();
            containerRegistry.Register<IMenuDAL, MenuDAL>();
            containerRegistry.Register<IMenuService, MenuService>();
            containerRegistry.Register<INoticeDAL, NoticeDAL>();
            containerRegistry.Register<INoticeService, NoticeService>();
            containerRegistry.Register<IOrganizationalUnitService, OrganizationalUnitService>();
            containerRegistry.Register<IPrivilegeDAL, PrivilegeDAL>();
            containerRegistry.Register<IPrivilegeService, PrivilegeService>();
            containerRegistry.Register<IRoleDAL, RoleDAL>();
            containerRegistry.Register<IRoleService, RoleService>();

            // These code lists are singletons, so every consumer in the container gets the same
            // instance for the application's lifetime.
            containerRegistry.RegisterSingleton<CultureCodes>();
            containerRegistry.RegisterSingleton<MenuLevelCodes>();
            containerRegistry.RegisterSingleton<FileAttachTypeCodes>();

            // Each view's navigation key is its bare class name, so Views.Dashboard is requested
            // as "Dashboard". Renaming a class changes the key its callers must use.
            containerRegistry.RegisterForNavigation<MainMenu>();
            containerRegistry.RegisterForNavigation<Views.Dashboard>();
            containerRegistry.RegisterForNavigation<NoticeDashboard>();
            containerRegistry.RegisterForNavigation<NoticeList>();
            containerRegistry.RegisterForNavigation<CodeList>();
            containerRegistry.RegisterForNavigation<CodeDetails>();
            containerRegistry.RegisterForNavigation<MenuList>();
            containerRegistry.RegisterForNavigation<MenuDetails>();
            containerRegistry.RegisterForNavigation<OrganizationalUnitList>();
            containerRegistry.RegisterForNavigation<OrganizationalUnitDetails>();
            containerRegistry.RegisterForNavigation<PrivilegeList>();
            containerRegistry.RegisterForNavigation<PrivilegeDetails>();
            containerRegistry.RegisterForNavigation<RoleList>();
            containerRegistry.RegisterForNavigation<RoleDetails>();
            containerRegistry.RegisterForNavigation<UserList>();
            containerRegistry.RegisterForNavigation<UserDetails>();
            containerRegistry.RegisterForNavigation<SystemConfiguration>();

            // Dialogs are shown through Prism's dialog service by class name, for example
            // "ConfirmationDialog".
            containerRegistry.RegisterDialog<ConfirmationDialog>();
            containerRegistry.RegisterDialog<InformationDialog>();
            containerRegistry.RegisterDialog<ChangePasswordDialog>();
            containerRegistry.RegisterDialog<ChangeNetworkDriveInfoDialog>();
            containerRegistry.RegisterDialog<DashboardConfigDialog>();
            containerRegistry.RegisterDialog<NewCodeTypeDialog>();
            containerRegistry.RegisterDialog<NoticeDialog>();
            containerRegistry.RegisterDialog<PrivilegeListDialog>();
            containerRegistry.RegisterDialog<RoleListDialog>();
            containerRegistry.RegisterDialog<UploadCertificateDialog>();
        }
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
        }
    }
}
