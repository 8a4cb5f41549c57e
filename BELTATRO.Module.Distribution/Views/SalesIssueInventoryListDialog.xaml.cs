using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;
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

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SalesIssueInventoryListDialogViewModel)DataContext).LoadedCommand.Execute();
        }

        private void OnSelectItem(object sender, RoutedEventArgs e)
        {
            ((SalesIssueInventoryListDialogViewModel)DataContext).OnSelectItem(sender, e);
        }
    }
}
