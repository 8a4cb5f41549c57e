using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesIssueDetailsDialog.xaml
    /// </summary>
    public partial class SalesIssueDetailsDialog
    {
        public SalesIssueDetailsDialog()
        {
            // The named grids exist only after InitializeComponent has run.
            InitializeComponent();
        }
    }
}
