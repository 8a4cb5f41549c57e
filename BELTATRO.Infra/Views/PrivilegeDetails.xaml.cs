/*
 * Code-behind of the privilege details view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class PrivilegeDetails : UserControl
    {
        public PrivilegeDetails()
        {
            InitializeComponent();
        }
    }
}
