// Stand-in for Prism's ConfigurationModuleCatalog, ModulesConfigurationSection,
// ModuleConfigurationElementCollection and ModuleConfigurationElement (Prism.Modularity): modules listed
// in App.config, e.g.
//   <section name="modules" type="Prism.Modularity.ModulesConfigurationSection, Prism.Wpf"/>
//   <modules><module assemblyFile="X.dll" moduleType="X.XModule, X" moduleName="XModule" startupLoaded="true"/></modules>
using System.Configuration;

namespace Prism.Modularity
{
    /// <summary>A catalog filled from the "modules" section of the application's configuration file.</summary>
    public class ConfigurationModuleCatalog : ModuleCatalog
    {
        public override void Initialize()
        {
            var section = ConfigurationManager.GetSection("modules") as ModulesConfigurationSection;
            if (section == null) return;

            foreach (ModuleConfigurationElement element in section.Modules)
            {
                // Prism's catalog also reads each module's dependencies and turns assemblyFile
                // into an absolute file URI. Here Ref keeps the path exactly as written, and no
                // module gets any dependencies.
                AddModule(new ModuleInfo(element.ModuleName, element.ModuleType)
                {
                    Ref = element.AssemblyFile,
                    InitializationMode = element.StartupLoaded ? InitializationMode.WhenAvailable : InitializationMode.OnDemand
                });
            }
        }
    }

    public class ModulesConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true, IsKey = false)]
        public ModuleConfigurationElementCollection Modules => (ModuleConfigurationElementCollection)base[""];
    }

    /// <summary>The &lt;module&gt; elements of the section.</summary>
    public class ModuleConfigurationElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType => ConfigurationElementCollectionType.BasicMap;

        protected override string ElementName => "module";

        protected override ConfigurationElement CreateNewElement() => new ModuleConfigurationElement();

        protected override object GetElementKey(ConfigurationElement element) => ((ModuleConfigurationElement)element).ModuleName;
    }

    public class ModuleConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("assemblyFile", IsRequired = true)]
        public string AssemblyFile => (string)base["assemblyFile"];

        [ConfigurationProperty("moduleType", IsRequired = true)]
        public string ModuleType => (string)base["moduleType"];

        [ConfigurationProperty("moduleName", IsRequired = true)]
        public string ModuleName => (string)base["moduleName"];

        [ConfigurationProperty("startupLoaded", IsRequired = false, DefaultValue = true)]
        public bool StartupLoaded => (bool)base["startupLoaded"];
    }
}
