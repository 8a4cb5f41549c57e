using BELTATRO.Module.Distribution.ViewModels;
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

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SalesIssueDetailsDialogViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
