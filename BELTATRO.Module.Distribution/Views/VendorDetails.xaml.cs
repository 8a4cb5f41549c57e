/*
 * Code-behind for a vendor details control; the constructor loads the XAML layout and nothing
 * else.
 */
using BELTATRO.Core.Classes;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for VendorDetails.xaml
    /// </summary>
    public partial class VendorDetails : UserControl
    {
        public VendorDetails()
        {
            InitializeComponent();
        }
    }
}
