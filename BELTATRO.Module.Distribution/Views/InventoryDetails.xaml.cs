/*
 * Code-behind for an inventory detail user control whose constructor only loads the XAML-defined
 * layout, with no further logic.
 */
using BELTATRO.Core.Controls;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for InventoryDetails.xaml
    /// </summary>
    public partial class InventoryDetails : UserControl
    {
        public InventoryDetails()
        {
            InitializeComponent();
        }
    }
}
