using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// The system configuration (company, folders, tax invoice keys, default locations, currency).
    /// </summary>
    public partial class SystemConfiguration : ScopedRegionViewBase
    {
        public SystemConfiguration()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SystemConfigurationViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
