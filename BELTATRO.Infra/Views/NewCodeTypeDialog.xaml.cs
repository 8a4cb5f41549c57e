/*
 * Code-behind of the new code type dialog; it only loads the XAML.
 */
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class NewCodeTypeDialog : UserControl
    {
        public NewCodeTypeDialog()
        {
            InitializeComponent();
        }
    }
}
