/*
 * List view built on ScopedRegionViewBase that links its grid's column filters to its paging
 * control. A filtered data grid column can report a filter change as a dependency property change
 * or as a binding data transfer. Either way, the view raises PaggingControl.FilteredRoutedEvent on
 * pageControl so the pager learns the filter criteria changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for NoticsList.xaml
    /// </summary>
    public partial class NoticsList : ScopedRegionViewBase
    {
        public NoticsList()
        {
            this.InitializeComponent();
        }

        private void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            List<object> _list = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            int _count = _list.Count;
        }
        /// <summary>
        /// Handles a filter reported as a dependency property change by raising the pager's
        /// filtered routed event.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }
        /// <summary>
        /// Overload with the same effect, for filter changes that arrive as binding data transfers
        /// (DataTransferEventArgs).
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

    }
}
