using System.Windows;
using System.Windows.Controls;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Dashboard.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Dashboard : UserControl
    {
        /// <summary>
        /// Panels render through the DashboardPanel items control declared in the XAML.
        /// </summary>
        public Dashboard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chosen widgets are put into "DashboardRegion" each time the tab is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((DashboardViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
