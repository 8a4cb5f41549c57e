using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for InventoryIssueDetails.xaml (재고 출고).
    /// </summary>
    public partial class InventoryIssueDetails : UserControl
    {
        public InventoryIssueDetails()
        {
            InitializeComponent();
        }
    }
}
