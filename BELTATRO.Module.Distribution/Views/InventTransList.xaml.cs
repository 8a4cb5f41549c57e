/*
 * Code-behind for an inventory transaction list view that hands row double-clicks to its view
 * model and turns column filter changes into PaggingControl.FilteredRoutedEvent raised on
 * pageControl.
 */
using BELTATRO.Module.Distribution.ViewModels;
using System.Windows.Input;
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
    /// InventTransList.xaml 的交互逻辑
    /// </summary>
    public partial class InventTransList : ScopedRegionViewBase
    {
        public InventTransList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casting DataContext to InventTransListViewModel means the view must be bound to that
        /// view model; a DataContext of any other type throws InvalidCastException, and a null one
        /// throws NullReferenceException.
        /// </summary>
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((InventTransListViewModel)DataContext).OnDoubleClick(sender, e);
        }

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
