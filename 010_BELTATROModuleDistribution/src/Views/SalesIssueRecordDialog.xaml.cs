using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesIssueRecordDialog.xaml
    /// </summary>
    public partial class SalesIssueRecordDialog : UserControl
    {
        public SalesIssueRecordDialog()
        {
            // The grid has the same name as the inventory list dialog's grid, but each class has
            // its own.
            InitializeComponent();
        }
    }
}
