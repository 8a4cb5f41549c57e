/*
 * Code-behind for an inventory receipt detail user control that loads its XAML layout in the
 * constructor and defines no other behavior.
 */
using BELTATRO.Core.Controls;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for InventoryReceiptDetails.xaml
    /// </summary>
    public partial class InventoryReceiptDetails : UserControl
    {
        public InventoryReceiptDetails()
        {
            // Named XAML elements are assigned during this call.
            InitializeComponent();
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
