/*
 * Code-behind of the dashboard configuration dialog; it only loads the XAML.
 */
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class DashboardConfigDialog : UserControl
    {
        public DashboardConfigDialog()
        {
            InitializeComponent();
        }
    }
}
