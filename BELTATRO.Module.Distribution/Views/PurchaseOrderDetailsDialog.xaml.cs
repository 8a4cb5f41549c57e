/*
 * Code-behind for the purchase order details dialog that holds no logic of its own. Each event
 * handler passes its sender and arguments unchanged to the matching method on
 * PurchaseOrderDetailsDialogViewModel, found through the DataContext.
 */
using BELTATRO.Module.Distribution.ViewModels;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Interfaces;
using BELTATRO.DAL.Distribution;
using BELTATRO.Infra;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTATRO.Core.Infra;
using GalaSoft.MvvmLight.Command;


namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchaseOrderDetailsDialog.xaml
    /// </summary>
    public partial class PurchaseOrderDetailsDialog : UserControl
    {
        /// <summary>
        /// The handlers pass their events on to the view model.
        /// </summary>
        public PurchaseOrderDetailsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts DataContext on every access, so it must already be a
        /// PurchaseOrderDetailsDialogViewModel when an event fires; another type throws
        /// InvalidCastException and a null DataContext fails at the forwarded call.
        /// </summary>
        private PurchaseOrderDetailsDialogViewModel ViewModel => (PurchaseOrderDetailsDialogViewModel)DataContext;

        private void OnPaymentTermRefresh(object sender, RoutedEventArgs e)
        {
            ViewModel.OnPaymentTermRefresh(sender, e);
        }

        private void OnPaymentMethodRefresh(object sender, RoutedEventArgs e)
        {
            ViewModel.OnPaymentMethodRefresh(sender, e);
        }

        private void OnPaymentMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            // Receives a SelectionChangedEventArgs, so the view model sees the added and removed
            // items of the payment method selection.
            ViewModel.OnPaymentMethodChanged(sender, e);
        }

        private void OnPriceChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.OnPriceChanged(sender, e);
        }

        private void OnClickPurchaseReceipt(object sender, RoutedEventArgs e)
        {
            ViewModel.OnClickPurchaseReceipt(sender, e);
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
