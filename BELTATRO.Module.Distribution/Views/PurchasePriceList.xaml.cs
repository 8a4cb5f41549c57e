/*
 * Purchase price list view built on ScopedRegionViewBase, whose code-behind sends column filter
 * changes to its paging control. The grid's filtered template columns report changes either as
 * dependency property changes or as binding data transfers. Both handlers turn the change into
 * PaggingControl.FilteredRoutedEvent raised on pageControl, so the pager is told whenever filter
 * criteria change, whichever event the XAML wires up.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PurchasePriceList.xaml
    /// </summary>
    public partial class PurchasePriceList : ScopedRegionViewBase
    {
        public PurchasePriceList()
        {
            this.InitializeComponent();
        }


        private void pageControl_PreviewPageChange(object sender, PageChangedEventArgs args)
        {
            List<object> _list = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            int _count = _list.Count;
        }

        private void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            List<object> _list = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            int _count = _list.Count;
        }
        /// <summary>
        /// Raises the pager's filtered routed event when a column filter changes as a dependency
        /// property.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }
        /// <summary>
        /// Same notification for filter changes that surface as DataTransferEventArgs from a
        /// binding update.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

    }
}
