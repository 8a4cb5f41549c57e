using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesIssueInventoryListDialog.xaml
    /// </summary>
    public partial class SalesIssueInventoryListDialog : UserControl
    {
        public SalesIssueInventoryListDialog()
        {
            // SalesIssueInventoryListDialogGrid exists only after InitializeComponent has run.
            InitializeComponent();
        }
    }
}
