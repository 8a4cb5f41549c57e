// Stand-in for Prism's IModule, IModuleCatalog, ModuleCatalog, ModuleInfo and InitializationMode
// (Prism.Modularity).
using System.Collections.Generic;
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>A module: registers its types, then initializes.</summary>
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    /// <summary>When a module is loaded: at start-up, or when asked for.</summary>
    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    /// <summary>A module's name, its type ("Namespace.Type, Assembly") and the assembly file holding it.</summary>
    public class ModuleInfo
    {
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
        }

        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public string Ref { get; set; }

        public InitializationMode InitializationMode { get; set; }
    }

    /// <summary>The modules of the application.</summary>
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        IModuleCatalog AddModule(ModuleInfo moduleInfo);

        /// <summary>Fills the catalog from its source; called before the modules are loaded.</summary>
        void Initialize();
    }

    /// <summary>A catalog filled in code.</summary>
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => _modules;

        public IModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
            return this;
        }

        public virtual void Initialize()
        {
        }
    }
}
