/*
 * Code-behind of a dialog's WPF user control; the constructor only loads the XAML, and nothing
 * else happens here.
 */
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductQualityCheckListDialog.xaml
    /// </summary>
    public partial class ProductQualityCheckListDialog : UserControl
    {
        public ProductQualityCheckListDialog()
        {
            InitializeComponent();
        }
    }
}
