/*
 * Code-behind of the code details view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class CodeDetails : UserControl
    {
        public CodeDetails()
        {
            InitializeComponent();
        }
    }
}
