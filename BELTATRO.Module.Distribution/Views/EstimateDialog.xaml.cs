/*
 * Code-behind for a WPF user control that only loads its markup-defined layout.
 */
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    public partial class EstimateDialog : UserControl
    {
        public EstimateDialog()
        {
            InitializeComponent();
        }
    }
}
