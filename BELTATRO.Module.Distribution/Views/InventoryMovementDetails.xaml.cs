using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for InventoryMovementDetails.xaml (재고 이동).
    /// </summary>
    public partial class InventoryMovementDetails : UserControl
    {
        public InventoryMovementDetails()
        {
            InitializeComponent();
        }
    }
}
