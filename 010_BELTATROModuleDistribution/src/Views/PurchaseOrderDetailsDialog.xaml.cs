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
        /// Code-behind only loads the XAML. The two handlers below take no action, so anything
        /// routed to them changes nothing.
        /// </summary>
        public PurchaseOrderDetailsDialog()
        {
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
