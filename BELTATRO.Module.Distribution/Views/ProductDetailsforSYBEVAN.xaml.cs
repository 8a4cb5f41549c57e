/*
 * Code-behind for a product details view with six clear handlers for inputs declared in its XAML.
 * Four null out a combo box's SelectedItem, and two null out a lookup's Text. It has no
 * ProductType2 handler.
 */
namespace BELTATRO.Module.Distribution.Views
{
    using System.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// Interaction logic for ProductDetailsForSYBEVAN.xaml
    /// </summary>
    public partial class ProductDetailsForSYBEVAN : UserControl
    {
        public ProductDetailsForSYBEVAN()
        {
            // The named controls used by the handlers exist only after this call.
            InitializeComponent();
        }

        private void onBarcodeTypeRefresh(object sender, RoutedEventArgs e)
        {
            // Clearing SelectedItem leaves the combo box with nothing selected instead of a
            // default entry.
            this.BarcodeTypeComboBox.SelectedItem = null;
        }

        private void onManufacturerBarcodeTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.ManufacturerBarcodeTypeComboBox.SelectedItem = null;
        }

        private void onProductCategory1Refresh(object sender, RoutedEventArgs e)
        {
            this.ProductCategory1ComboBox.SelectedItem = null;
        }

        private void onProductCategory2Refresh(object sender, RoutedEventArgs e)
        {
            this.ProductCategory2ComboBox.SelectedItem = null;
        }

        private void onCustomerRefresh(object sender, RoutedEventArgs e)
        {
            // Only the Text is reset, so the lookup is cleared the same way as in the dialog view.
            this.CustomerLookup.Text = null;
        }

        private void onVendorRefresh(object sender, RoutedEventArgs e)
        {
            this.VendorLookup.Text = null;
        }
    }
}
