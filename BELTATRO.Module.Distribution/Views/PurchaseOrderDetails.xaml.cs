using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchaseOrderDetails.xaml: the order selected in PurchaseOrderList, in
    /// its "PurchaseOrderDetails" region. The handlers pass their events on to the view model.
    /// </summary>
    public partial class PurchaseOrderDetails : UserControl
    {
        public PurchaseOrderDetails()
        {
            InitializeComponent();
        }

        private void OnPaymentMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            ((PurchaseOrderDetailsViewModel)DataContext).OnPaymentMethodChanged(sender, e);
        }

        private void OnPriceChanged(object sender, RoutedEventArgs e)
        {
            ((PurchaseOrderDetailsViewModel)DataContext).OnPriceChanged(sender, e);
        }

        private void OnClickPurchaseReceipt(object sender, RoutedEventArgs e)
        {
            ((PurchaseOrderDetailsViewModel)DataContext).OnClickPurchaseReceipt(sender, e);
        }
    }
}
