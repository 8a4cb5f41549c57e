/*
 * Code-behind for the product details view, whose handlers each reset one input of the form to
 * empty. Combo-box handlers clear the choice by setting SelectedItem to null, and lookup handlers
 * clear their Text. The coating handler clears a combo box and a text box together. No handler
 * keeps state, so they can run in any order and any number of times.
 */
namespace BELTATRO.Module.Distribution.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProductDetails.xaml
    /// </summary>
    public partial class ProductDetails
    {
        public ProductDetails()
        {
            // InitializeComponent assigns the named controls from the XAML, which every handler
            // below reads, so it must run before any of them fires.
            this.InitializeComponent();
        }

        #region Product Details
        /// <summary>
        /// A null SelectedItem leaves the combo box with nothing chosen, which is how each category
        /// is reset.
        /// </summary>
        private void onProductCategory1Refresh(object sender, RoutedEventArgs e)
        {
            this.ProductCategory1ComboBox.SelectedItem = null;
        }

        private void onProductCategory2Refresh(object sender, RoutedEventArgs e)
        {
            this.ProductCategory2ComboBox.SelectedItem = null;
        }

        private void onProductCategory3Refresh(object sender, RoutedEventArgs e)
        {
            this.ProductCategory3ComboBox.SelectedItem = null;
        }

        private void onProductCategory4Refresh(object sender, RoutedEventArgs e)
        {
            this.ProductCategory4ComboBox.SelectedItem = null;
        }

        /// <summary>
        /// Lookups are cleared through Text rather than SelectedItem, so the typed value itself is
        /// emptied.
        /// </summary>
        private void onCustomerRefresh(object sender, RoutedEventArgs e)
        {
            this.CustomerLookup.Text = null;
        }

        private void onVendorRefresh(object sender, RoutedEventArgs e)
        {
            this.VendorLookup.Text = null;
        }
        #endregion

        #region Product Attributes
        private void onMaterial1BackSheetTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material1BacksheetTypeComboBox.SelectedItem = null;
        }

        private void onMaterial1AdhesiveTypeRefresh(object sender, RoutedEventArgs e)
        {
            this.Material1AdhesiveTypeComboBox.SelectedItem = null;
        }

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
        /// Both controls are cleared in one step, so neither keeps a value after the coating type
        /// is reset.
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

        /// <summary>
        /// As with the other handlers, a second call finds nothing selected and changes nothing.
        /// </summary>
        private void onDotDensityRefresh(object sender, RoutedEventArgs e)
        {
            this.DotDensityComboBox.SelectedItem = null;
        }

        #endregion

    }
}
