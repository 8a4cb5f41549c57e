using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchaseOrderReportDialog.xaml: the printout of a purchase order,
    /// shown as HTML, which the view model saves as an image.
    /// </summary>
    public partial class PurchaseOrderReportDialog : UserControl
    {
        public PurchaseOrderReportDialog()
        {
            InitializeComponent();
        }
    }
}
