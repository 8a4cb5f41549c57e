/*
 * Code-behind for a product details dialog whose handlers each clear one input. Five reset a combo
 * box's SelectedItem to null, and two reset a lookup control's Text to null. The named controls
 * come from the XAML markup of this partial class.
 */
namespace BELTATRO.Module.Distribution.Views
{
    using System.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// Interaction logic for ProductDetailsDialogForSYBEVAN.xaml
    /// </summary>
    public partial class ProductDetailsDialogForSYBEVAN : UserControl
    {
        public ProductDetailsDialogForSYBEVAN()
        {
            // InitializeComponent creates and assigns the named controls, so every handler below
            // depends on it having run.
            InitializeComponent();
        }



        private void onProductType2Refresh(object sender, RoutedEventArgs e)
        {
            // A null SelectedItem leaves the combo box with no selection.
            this.ProductType2ComboBox.SelectedItem = null;
        }



        private void onBarcodeTypeRefresh(object sender, RoutedEventArgs e)
        {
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
            // The lookup controls are cleared through Text, not through a selection property.
            this.CustomerLookup.Text = null;
        }

        private void onVendorRefresh(object sender, RoutedEventArgs e)
        {
            this.VendorLookup.Text = null;
        }
    }
}
