using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Controls.Interfaces;
using BELTATRO.Core.Infra;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Management;
using BELTATRO.Core.Utility;
using BELTATRO.DAL.Distribution;
using BELTATRO.Module.Distribution.Models;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchaseReceiptDetailsDialog.xaml
    /// </summary>
    public partial class PurchaseReceiptDetailsDialog : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML. This view defines no event handlers.
        /// </summary>
        public PurchaseReceiptDetailsDialog()
        {
            InitializeComponent();
        }
    }
}
