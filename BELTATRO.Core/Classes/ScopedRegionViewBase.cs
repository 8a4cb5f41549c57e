using Prism.Regions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of every view opened as a tab. The tab gets its own (scoped) region manager, so the
    /// detail regions inside each tab are separate: setLocalRegionManager attaches it to the view
    /// and hands it to the view model's LocalRegionManager property (also when the view model is
    /// set later).
    /// </summary>
    public class ScopedRegionViewBase : UserControl
    {
        private IRegionManager _localRegionManager;

        public ScopedRegionViewBase()
        {
            DataContextChanged += (sender, e) => PassRegionManagerToViewModel();
        }

        public void setLocalRegionManager(IRegionManager regionManager)
        {
            _localRegionManager = regionManager;
            RegionManager.SetRegionManager(this, regionManager);
            PassRegionManagerToViewModel();
        }

        private void PassRegionManagerToViewModel()
        {
            if (_localRegionManager == null || DataContext == null)
                return;

            PropertyInfo property = DataContext.GetType().GetProperty("LocalRegionManager", typeof(IRegionManager));
            if (property != null && property.CanWrite)
                property.SetValue(DataContext, _localRegionManager);
        }
    }
}
