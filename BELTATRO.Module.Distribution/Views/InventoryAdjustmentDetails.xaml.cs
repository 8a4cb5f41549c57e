/*
 * Code-behind for an inventory adjustment details control; its constructor loads the XAML-defined
 * layout and adds no logic.
 */
using BELTATRO.Core.Classes;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for InventoryAdjustmentDetails.xaml
    /// </summary>
    public partial class InventoryAdjustmentDetails : UserControl
    {
        public InventoryAdjustmentDetails()
        {
            InitializeComponent();
        }
    }
}
