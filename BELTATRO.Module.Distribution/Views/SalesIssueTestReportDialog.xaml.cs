/*
 * Code-behind for a user control with no logic of its own beyond building the component tree from
 * its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesIssueTestReportDialog.xaml
    /// </summary>
    public partial class SalesIssueTestReportDialog : UserControl
    {
        public SalesIssueTestReportDialog()
        {
            InitializeComponent();
        }
    }
}
