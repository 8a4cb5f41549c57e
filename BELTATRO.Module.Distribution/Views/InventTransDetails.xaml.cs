/*
 * Code-behind for the InventoryTransDetails user control; it only loads its XAML layout and holds
 * no logic of its own.
 */
using BELTATRO.Core.Controls;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for InventoryTransDetails.xaml
    /// </summary>
    public partial class InventoryTransDetails : UserControl
    {
        public InventoryTransDetails()
        {
            InitializeComponent();
        }
    }
}
