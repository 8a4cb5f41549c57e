/*
 * Code-behind for a user control that passes view events to its SalesIssueRecordDialogViewModel:
 * Loaded runs the view model's LoadedCommand, and item-selection and lot-number key events are
 * handed on with their sender and arguments unchanged. Each handler casts DataContext, so the view
 * model must be set before these events fire.
 */
using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesIssueRecordDialog.xaml
    /// </summary>
    public partial class SalesIssueRecordDialog : UserControl
    {
        public SalesIssueRecordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SalesIssueRecordDialogViewModel)DataContext).LoadedCommand.Execute();
        }

        private void OnSelectItem(object sender, RoutedEventArgs e)
        {
            ((SalesIssueRecordDialogViewModel)DataContext).OnSelectItem(sender, e);
        }

        private void OnLotNumberChanged(object sender, KeyEventArgs e)
        {
            ((SalesIssueRecordDialogViewModel)DataContext).OnLotNumberChanged(sender, e);
        }
    }
}
