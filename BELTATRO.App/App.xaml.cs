/*
 * Sets up the WPF Prism application: it registers the shared services, builds the shell with a
 * culture-specific string dictionary and gates start-up behind a modal login screen. Only after
 * that screen returns true does it place the main menu and the dashboard into the shell's regions.
 * Modules come from the application configuration file, and exceptions on the UI dispatcher are
 * reported in a message box instead of ending the process.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using System.Windows;
using System.Windows.Threading;
using Prism.Regions;
using System;
using System.Windows.Controls;
using BELTATRO.Infra.Views;
using BELTATRO.App.Views;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra.Interfaces;
using BELTATRO.Core.Infra.Model;
using BELTATRO.Core.Interfaces;
using BELTATRO.DAL.Distribution;
using BELTATRO.DAL.Infra;
using BELTATRO.Infra.Models;
using BELTATRO.Infra.Services;



namespace BELTATRO.App
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>

    public partial class App : PrismApplication
    {
        public App()
        {
            // Catches only exceptions raised on the UI dispatcher thread; exceptions on other
            // threads do not reach this handler.
            this.Dispatcher.UnhandledException += OnDispatcherUnhandledException;

        }

        /// <summary>
        /// What the shell and the login need before the modules load: the login user, its user and
        /// configuration services, the lists they fill themselves, and the two dialog windows.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // As a singleton, the one user object filled in during login is the same instance that
            // every later view model receives.
            containerRegistry.RegisterSingleton<ILoginUser, LoginUser>();
            // Plain Register gives a new instance on each resolve, unlike the singletons below.
            containerRegistry.Register<IAppUserDAL, AppUserDAL>();
            containerRegistry.Register<IAppUserService, AppUserService>();
            containerRegistry.Register<IOrganizationalUnitDAL, OrganizationalUnitDAL>();
            containerRegistry.Register<IAppConfigDAL, AppConfigDAL>();
            containerRegistry.Register<IAppConfigService, AppConfigService>();
            containerRegistry.Register<ICodeDAL, CodeDAL>();
            containerRegistry.Register<ICurrencyDAL, CurrencyDAL>();
            containerRegistry.Register<ILocationDAL, LocationDAL>();
            containerRegistry.RegisterSingleton<AppConfig>();
            containerRegistry.RegisterSingleton<OrganizationalUnits>();
            containerRegistry.RegisterSingleton<Currencies>();
            containerRegistry.RegisterSingleton<Locations>();
            containerRegistry.RegisterSingleton<EnvironmentTypeCodes>();
            containerRegistry.RegisterDialogWindow<CustomDialogWindow>("CustomDialogWindow");
            containerRegistry.RegisterDialogWindow<InformDialogWindow>("InformDialogWindow");
        }

        protected override Window CreateShell()
        {
            // The string dictionary is swapped before the main window is resolved, so the window
            // is built with the chosen strings already merged.
            SetLanguageDictionary();
            return Container.Resolve<MainWindow>();
        }

        protected override void OnInitialized()
        {
            InitialScreen initialView = Container.Resolve<InitialScreen>();

            // ShowDialog returns a nullable bool, so a closed or cancelled login (false or null)
            // takes the shutdown path.
            if (initialView.ShowDialog() == true)
            {
                base.OnInitialized();
            }
            else
            {
                Application.Current.Shutdown();
                // Returning here stops the region setup below from running while the application
                // is shutting down.
                return;
            }
            IRegionManager regionManager = Container.Resolve<IRegionManager>();

            regionManager.RegisterViewWithRegion("MenuRegion", () =>
            {
                return Container.Resolve<MainMenu>();
            });

            // The shell must define a region named TabRegion; looking up a region that is not
            // registered throws.
            IRegion tabRgn = regionManager.Regions["TabRegion"];
            // The dashboard type is found by its assembly-qualified name; Type.GetType returns
            // null if that type or assembly cannot be found, and the resolve then fails.
            var dashboardView = Container.Resolve(Type.GetType("BELTATRO.Infra.Views.Dashboard, BELTATRO.Infra"));
            tabRgn.Add(dashboardView);
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Reads the module list from the modules section of the application configuration
            // file.
            return new ConfigurationModuleCatalog();
        }
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string eStr = String.Format("An unhandled exception occurred: {0}", e.Exception.Message);
            MessageBox.Show(eStr, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking the exception handled keeps the application running after the message is
            // shown.
            e.Handled = true;
        }

        private void SetLanguageDictionary()
        {
            ResourceDictionary langRd = new ResourceDictionary();
            langRd.Source = new Uri("pack://application:,,,/BELTATRO.App;component/Resources/Strings.xaml");

            ResourceDictionary langRdNew = new ResourceDictionary();
            // Only en-US changes anything; ko-KR and every other culture keep whatever
            // dictionaries are already loaded.
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.ToString())
            {
                case "ko-KR":
                    break;
                case "en-US":
                    langRdNew.Source = new Uri("pack://application:,,,/BELTATRO.App;component/Resources/Strings.en-US.xaml");
                    Current.Resources.MergedDictionaries.Remove(langRd);
                    // Among merged dictionaries, the one added last wins for duplicate keys, so
                    // the English strings override earlier entries.
                    Current.Resources.MergedDictionaries.Add(langRdNew);
                    break;
            }

        }
        protected override void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
            // The base call registers Prism's default adapters first; the WrapPanel mapping is
            // then added so a WrapPanel can host a region.
            base.ConfigureRegionAdapterMappings(regionAdapterMappings);

            regionAdapterMappings.RegisterMapping(typeof(WrapPanel),
                Container.Resolve<WrapPanelRegionAdapter>());
        }

    }
}
