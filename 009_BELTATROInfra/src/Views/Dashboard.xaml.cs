using System.Windows.Controls;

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
    }
}
