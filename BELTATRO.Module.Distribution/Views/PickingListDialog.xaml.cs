using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PickingListDialog.xaml
    /// </summary>
    public partial class PickingListDialog
    {
        public PickingListDialog()
        {
            // PickingLists and PickingListLine stay null until InitializeComponent has run.
            this.InitializeComponent();
        }

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((PickingListDialogViewModel)DataContext).LoadedCommand.Execute();
        }

        /// <summary>
        /// The chosen picking list's lines are read with the stock on hand.
        /// </summary>
        private void OnPickingListChanged(object sender, SelectionChangedEventArgs e)
        {
            ((PickingListDialogViewModel)DataContext).SelectionChangedCommand.Execute();
        }
    }
}
