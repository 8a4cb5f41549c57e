/*
 * Code-behind for the dialog form of sales order details: on Loaded it runs the view model's
 * LoadedCommand, and its refresh handlers each clear one field. The handlers match those of the
 * SalesOrderDetails view one for one, setting a combo box's SelectedItem or a lookup's Text to
 * null, with coating clearing both its type and its 'others' text. The cast in OnLoaded needs
 * DataContext to be a SalesOrderDetailsDialogViewModel by the time the control loads.
 */
using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesOrderDetailsDialog.xaml
    /// </summary>
    public partial class SalesOrderDetailsDialog : UserControl
    {
        public SalesOrderDetailsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SalesOrderDetailsDialogViewModel)DataContext).LoadedCommand.Execute();
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Setting SelectedItem to null leaves the combo box with no payment term chosen; the items
        /// themselves are not removed.
        /// </summary>
        private void onPaymentTermsRefresh(object sender, RoutedEventArgs e)
        {
            this.PaymentTermsComboBox.SelectedItem = null;
        }
        private void onPaymentMethodsRefresh(object sender, RoutedEventArgs e)
        {
            this.PaymentMethodsComboBox.SelectedItem = null;
        }
        private void onCancelReasonRefresh(object sender, RoutedEventArgs e)
        {
            this.CancelReasonComboBox.SelectedItem = null;
        }
        private void onMaterial1BackSheetTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material1BacksheetTypeComboBox.SelectedItem = null;
        }
        private void onMaterial1AdhesiveTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material1AdhesiveTypeComboBox.SelectedItem = null;
        }
        /// <summary>
        /// The vendor lookup is reset through its Text, not through a selection.
        /// </summary>
        private void onMaterial1VendorRefresh(object sender, RoutedEventArgs e)
        {
            this.Material1VendorLookup.Text = null;
        }
        private void onMaterial2TypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material2TypeComboBox.SelectedItem = null;
        }
        private void onMaterial2BackSheetTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material2BacksheetTypeComboBox.SelectedItem = null;
        }
        private void onMaterial2AdhesiveTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material2AdhesiveTypeComboBox.SelectedItem = null;
        }
        private void onMaterial2VendorRefresh(object sender, RoutedEventArgs e)
        {
            this.Material2VendorLookup.Text = null;
        }
        /// <summary>
        /// Both coating controls are cleared together, so after a refresh neither the type nor the
        /// 'others' text keeps an old value.
        /// </summary>
        private void onCoatingTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.CoatingTypeComboBox.SelectedItem = null;
            this.CoatingOthersTextBox.Text = null;
        }
        private void onPaperTubeTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.PaperTubeTypeComboBox.SelectedItem = null;
        }
        private void onEngravingTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.EngravingTypeComboBox.SelectedItem = null;
        }
        private void onPrintingResolutionRefresh(object sender, RoutedEventArgs e)
        {
            this.PrintingResolutionComboBox.SelectedItem = null;
        }
        private void onDotDensityRefresh(object sender, RoutedEventArgs e)
        {
            this.DotDensityComboBox.SelectedItem = null;
        }
    }
}
