/*
 * Code-behind for a sales order details form whose handlers each reset one or two input controls
 * to empty. Each handler sets a combo box's SelectedItem to null, or a lookup's or text box's Text
 * to null, so nothing stays selected or typed. Whether a bound view model value follows depends on
 * the bindings in the markup. The handlers share no state and can run in any order.
 */
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesOrderDetails.xaml
    /// </summary>
    public partial class SalesOrderDetails : UserControl
    {
        public SalesOrderDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clearing SelectedItem drops the current choice so the combo box shows no payment term,
        /// while its list of items stays as it was.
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
        /// The vendor lookup is emptied through its Text rather than through a selection.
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
        /// Coating is reset in two parts: the type choice and the free-text 'others' box are both
        /// emptied, so no old text remains beside an empty type.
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
