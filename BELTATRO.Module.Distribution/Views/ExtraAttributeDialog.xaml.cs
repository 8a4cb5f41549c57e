/*
 * A plain WPF user control for a dialog; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ExtraAttributeDialog.xaml
    /// </summary>
    public partial class ExtraAttributeDialog : UserControl
    {
        public ExtraAttributeDialog()
        {
            InitializeComponent();
        }
    }
}
