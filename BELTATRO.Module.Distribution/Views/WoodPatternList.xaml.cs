/*
 * Wood pattern list view built on ScopedRegionViewBase whose code-behind passes column filter
 * changes to its paging control. Unlike the other list views, it has only the
 * DataTransferEventArgs filter handler, so filtered columns here must report changes through
 * binding data transfers to reach the pager. The handler raises PaggingControl.FilteredRoutedEvent
 * on pageControl.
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
    /// Interaction logic for WoodPatternList.xaml
    /// </summary>
    public partial class WoodPatternList : ScopedRegionViewBase
    {
        public WoodPatternList()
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
        /// Fires when a filtered column's binding transfers a new filter value; the pager is
        /// notified through its filtered routed event.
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
