/*
 * Code-behind of the menu details view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class MenuDetails : UserControl
    {
        public MenuDetails()
        {
            InitializeComponent();
        }
    }
}
