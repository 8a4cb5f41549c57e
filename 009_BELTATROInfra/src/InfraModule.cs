using BELTATRO.Core.Models;
using BELTATRO.Infra.ViewModels;
using BELTATRO.Infra.Views;
using Prism.Modularity;
using Prism.Regions;
using System;

namespace BELTATRO.Infra
{
    /// <summary>
    /// Prism module for the infra views. OnInitialized only checks that a region manager was
    /// injected.
    /// </summary>
    public class InfraModule : IModule
    {
        private IRegionManager _regionManager;
        public InfraModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }
        public void OnInitialized(Prism.Ioc.IContainerProvider containerProvider)
        {
            // Fails module initialization early if the container supplied no region manager.
            if (_regionManager == null)
            {
                throw new ArgumentNullException("_regionManager");
            }
         }
        public void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry)
        {
        }
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
        }
    }
}
