/*
 * Code-behind for an inventory list view derived from ScopedRegionViewBase, whose only logic turns
 * column filter changes into a filtered event on its paging control.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// InventoryList.xaml 的交互逻辑
    /// </summary>
    public partial class InventoryList : ScopedRegionViewBase
    {
        public InventoryList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both overloads raise PaggingControl.FilteredRoutedEvent from pageControl, covering
        /// dependency property changes and binding data transfer events alike.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }
    }
}
