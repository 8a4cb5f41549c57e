/*
 * Code-behind for a customer list view derived from ScopedRegionViewBase; its constructor only
 * loads the XAML markup, and no other logic is defined in this class.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// CustomerList.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerList : ScopedRegionViewBase
    {
        public CustomerList()
        {
            InitializeComponent();
        }
    }
}
