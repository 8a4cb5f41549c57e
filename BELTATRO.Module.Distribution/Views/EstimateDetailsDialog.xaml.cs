/*
 * Code-behind for a WPF user control whose constructor builds the control's layout from its XAML
 * markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELTATRO.Module.Distribution.Views
{
    public partial class EstimateDetailsDialog : UserControl
    {
        public EstimateDetailsDialog()
        {
            // Must run first so named elements from the markup exist.
            InitializeComponent();
        }

        private void OnPaymentTermRefresh(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
