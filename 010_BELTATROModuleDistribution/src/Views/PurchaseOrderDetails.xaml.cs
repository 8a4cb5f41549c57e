using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchaseOrderDetails.xaml
    /// </summary>
    public partial class PurchaseOrderDetails : UserControl
    {
        public PurchaseOrderDetails()
        {
            InitializeComponent();
        }
    }
}
