// Stand-in for Prism's PrismApplicationBase (Prism): the application class that builds the container,
// the module catalog, the region adapters and the shell, then loads the modules.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Prism
{
    /// <summary>
    /// On start-up: creates the container, registers Prism's services, RegisterTypes, fills the module
    /// catalog, maps the region adapters, creates the shell (view model by convention, the application's
    /// region manager attached) as MainWindow, registers and initializes each module, then OnInitialized
    /// (which shows the shell).
    /// </summary>
    public abstract class PrismApplicationBase : Application
    {
        private IContainerExtension _containerExtension;
        private IModuleCatalog _moduleCatalog;

        public IContainerProvider Container => _containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            _containerExtension = CreateContainerExtension();
            ContainerLocator.Current = _containerExtension;
            _moduleCatalog = CreateModuleCatalog();
            RegisterRequiredTypes(_containerExtension);
            RegisterTypes(_containerExtension);
            ConfigureModuleCatalog(_moduleCatalog);
            ConfigureRegionAdapterMappings(_containerExtension.Resolve<RegionAdapterMappings>());

            Window shell = CreateShell();
            if (shell != null)
            {
                ViewModelLocator.WireIfNone(shell);
                RegionManager.SetRegionManager(shell, _containerExtension.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell(shell);
            }
            InitializeModules();
            OnInitialized();
        }

        protected abstract IContainerExtension CreateContainerExtension();

        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance(_moduleCatalog);
            containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerRegistry.RegisterSingleton<IRegionManager, RegionManager>();
            containerRegistry.RegisterSingleton<IDialogService, DialogService>();
            containerRegistry.Register<IDialogWindow, DialogWindow>();
            containerRegistry.RegisterSingleton<RegionAdapterMappings>();
            containerRegistry.RegisterSingleton<IRegionBehaviorFactory, RegionBehaviorFactory>();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        /// <summary>Maps the built-in adapters: ContentControl, Selector (e.g. TabControl), ItemsControl.</summary>
        protected virtual void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
            regionAdapterMappings.RegisterMapping(typeof(ContentControl), _containerExtension.Resolve<ContentControlRegionAdapter>());
            regionAdapterMappings.RegisterMapping(typeof(Selector), _containerExtension.Resolve<SelectorRegionAdapter>());
            regionAdapterMappings.RegisterMapping(typeof(ItemsControl), _containerExtension.Resolve<ItemsControlRegionAdapter>());
        }

        protected abstract Window CreateShell();

        protected virtual void InitializeShell(Window shell)
        {
            MainWindow = shell;
        }

        /// <summary>Loads each start-up module of the catalog (its assembly file if needed), then RegisterTypes and OnInitialized.</summary>
        protected virtual void InitializeModules()
        {
            _moduleCatalog.Initialize();
            foreach (ModuleInfo info in _moduleCatalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToList())
            {
                Type type = Type.GetType(info.ModuleType);
                if (type == null && !string.IsNullOrEmpty(info.Ref))
                {
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, info.Ref);
                    type = System.Reflection.Assembly.LoadFrom(file).GetType(info.ModuleType.Split(',')[0].Trim());
                }
                if (type == null)
                    throw new InvalidOperationException($"The type '{info.ModuleType}' of module '{info.ModuleName}' was not found.");

                var module = (IModule)_containerExtension.Resolve(type);
                module.RegisterTypes(_containerExtension);
                module.OnInitialized(_containerExtension);
            }
        }

        /// <summary>Called last on start-up; shows the shell.</summary>
        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }
    }
}
