/*
 * Code-behind for a transaction statement report dialog; its constructor loads the XAML layout and
 * adds no further logic.
 */
using BELTATRO.Core.Classes;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for TransactionStatementReportDialog.xaml
    /// </summary>
    public partial class TransactionStatementReportDialog : UserControl
    {
        public TransactionStatementReportDialog()
        {
            InitializeComponent();
        }
    }
}
