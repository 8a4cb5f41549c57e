/*
 * Resets single fields of the product details form. Each handler clears one input: combo boxes by
 * setting SelectedItem to null and lookups by setting Text to null, leaving other fields
 * untouched. The coating reset is the only one that clears two controls, the coating type combo
 * box and its companion free-text box. The handlers share no state and can run in any order, but
 * all of them depend on the named controls that the constructor creates.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Interfaces;
using Microsoft.Win32;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductDetailsDialog.xaml
    /// </summary>
    public partial class ProductDetailsDialog : UserControl
    {
        public ProductDetailsDialog()
        {
            // Creates the named controls from the markup; every handler below reads one of them,
            // so none can work before this call finishes.
            InitializeComponent();
        }

        private void onProductType2Refresh(object sender, RoutedEventArgs e)
        {
            // On a WPF ComboBox, a null SelectedItem also sets SelectedIndex to -1 and raises
            // SelectionChanged, so any two-way binding on the selection receives null.
            ProductType2ComboBox.SelectedItem = null;
        }

        private void onProductCategory1Refresh(object sender, RoutedEventArgs e)
        {
            ProductCategory1ComboBox.SelectedItem = null;
        }

        private void onProductCategory2Refresh(object sender, RoutedEventArgs e)
        {
            ProductCategory2ComboBox.SelectedItem = null;
        }

        private void onProductCategory3Refresh(object sender, RoutedEventArgs e)
        {
            ProductCategory3ComboBox.SelectedItem = null;
        }

        private void onProductCategory4Refresh(object sender, RoutedEventArgs e)
        {
            ProductCategory4ComboBox.SelectedItem = null;
        }

        private void onCustomerRefresh(object sender, RoutedEventArgs e)
        {
            // Only the lookup's Text is cleared here; no selection property is touched.
            CustomerLookup.Text = null;
        }

        private void onVendorRefresh(object sender, RoutedEventArgs e)
        {
            VendorLookup.Text = null;
        }

        private void onMaterial1BackSheetTypeRefresh(object sender, RoutedEventArgs e)
        {
            Material1BacksheetTypeComboBox.SelectedItem = null;
        }

        private void onMaterial1AdhesiveTypeRefresh (object sender, RoutedEventArgs e)
        {
            Material1AdhesiveTypeComboBox.SelectedItem = null;
        }

        private void onMaterial1VendorRefresh(object sender, RoutedEventArgs e)
        {
            Material1VendorLookup.Text = null;
        }

        private void onMaterial2TypeRefresh(object sender, RoutedEventArgs e)
        {
            Material2TypeComboBox.SelectedItem = null;
        }

        private void onMaterial2BackSheetTypeRefresh(object sender, RoutedEventArgs e)
        {
            Material2BacksheetTypeComboBox.SelectedItem = null;
        }

        private void onMaterial2AdhesiveTypeRefresh(object sender, RoutedEventArgs e)
        {
            Material2AdhesiveTypeComboBox.SelectedItem = null;
        }

        private void onMaterial2VendorRefresh(object sender, RoutedEventArgs e)
        {
            Material2VendorLookup.Text = null;
        }

        private void onCoatingTypeRefresh(object sender, RoutedEventArgs e)
        {
            CoatingTypeComboBox.SelectedItem = null;
            // Cleared together with the coating type, so text typed into the companion box does
            // not remain after the type is reset.
            CoatingOthersTextBox.Text = null;
        }

        private void onPaperTubeTypeRefresh(object sender, RoutedEventArgs e)
        {
            PaperTubeTypeComboBox.SelectedItem = null;
        }

        private void onEngravingTypeRefresh (object sender, RoutedEventArgs e)
        {
            EngravingTypeComboBox.SelectedItem = null;
        }

        private void onPrintingResolutionRefresh(object sender, RoutedEventArgs e)
        {
            PrintingResolutionComboBox.SelectedItem = null;
        }

        private void onDotDensityRefresh(object sender, RoutedEventArgs e)
        {
            DotDensityComboBox.SelectedItem = null;
        }
    }
}
