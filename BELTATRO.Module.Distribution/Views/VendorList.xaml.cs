/*
 * Vendor list view derived from ScopedRegionViewBase; its code-behind only loads the XAML layout,
 * and behaviour comes from XAML and the base class.
 */
using BELTATRO.Core.Classes;
using System.Windows.Controls;
using System.Windows;
using BELTATRO.Core.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for VendorList.xaml
    /// </summary>
    public partial class VendorList : ScopedRegionViewBase
    {
        public VendorList()
        {
            InitializeComponent();
        }

    }
}
