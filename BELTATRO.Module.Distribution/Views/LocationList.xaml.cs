/*
 * Code-behind for a location list view derived from ScopedRegionViewBase; its constructor only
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
    /// LocationList.xaml 的交互逻辑
    /// </summary>
    public partial class LocationList : ScopedRegionViewBase
    {
        public LocationList()
        {
            InitializeComponent();
        }
    }
}
