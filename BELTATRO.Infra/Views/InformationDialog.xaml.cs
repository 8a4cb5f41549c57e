/*
 * Code-behind of the information dialog; it only loads the XAML.
 */
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class InformationDialog : UserControl
    {
        public InformationDialog()
        {
            InitializeComponent();
        }
    }
}
