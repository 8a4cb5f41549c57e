/*
 * Code-behind for an inventory transaction by-product dialog derived from ScopedRegionViewBase,
 * whose only logic re-raises column filter changes on its paging control.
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
    /// InventTransListByProductDialog.xaml 的交互逻辑
    /// </summary>
    public partial class InventTransListByProductDialog : ScopedRegionViewBase
    {
        public InventTransListByProductDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The two overloads let one handler name serve both a dependency property change and a
        /// binding data transfer event, and each raises PaggingControl.FilteredRoutedEvent from
        /// pageControl.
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
