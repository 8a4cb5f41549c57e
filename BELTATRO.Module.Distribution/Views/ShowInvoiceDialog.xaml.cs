/*
 * Dialog that shows an invoice in a WebView2 control. After each successful navigation it injects
 * a script that sets the page body's overflow to hidden, which suppresses the page's own
 * scrollbars.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

using BELTATRO.Core.Classes;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ShowInvoiceDialog.xaml
    /// </summary>
    public partial class ShowInvoiceDialog : UserControl
    {
        public ShowInvoiceDialog()
        {
            InitializeComponent();
        }

        private void WebView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Failed navigations leave the page untouched, so the script only runs on pages that
            // actually loaded.
            if (e.IsSuccess)
            {
                ((Microsoft.Web.WebView2.Wpf.WebView2)sender).ExecuteScriptAsync("document.querySelector('body').style.overflow='hidden'");
            }
        }
    }
}
