/*
 * Code-behind with only a constructor, which calls InitializeComponent to build the dialog's
 * controls from its markup; it defines no handlers, fields or logic of its own.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Infra;
using BELTATRO.Core.Interfaces;
using BELTATRO.DAL.Distribution;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchaseReceiptDetailsDialog.xaml
    /// </summary>
    public partial class PurchaseReceiptDetailsDialog : UserControl
    {
        public PurchaseReceiptDetailsDialog()
        {
            InitializeComponent();
        }
    }
}
