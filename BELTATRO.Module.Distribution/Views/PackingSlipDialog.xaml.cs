using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PackingSlipDialog.xaml
    /// </summary>
    public partial class PackingSlipDialog
    {
        public PackingSlipDialog()
        {
            // The named grids from the XAML stay null until this call runs.
            this.InitializeComponent();
        }

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((PackingSlipDialogViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
