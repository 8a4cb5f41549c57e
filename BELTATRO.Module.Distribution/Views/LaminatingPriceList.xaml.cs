/*
 * Code-behind for a laminating price list view derived from ScopedRegionViewBase, with handlers
 * for the paging control's page change events, column filter changes and a left mouse button
 * press. Filter changes are passed on to pageControl as PaggingControl.FilteredRoutedEvent.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// LaminatingPriceList.xaml 的交互逻辑
    /// </summary>
    public partial class LaminatingPriceList : ScopedRegionViewBase
    {
        public LaminatingPriceList()
        {
            // Named XAML elements such as pageControl are assigned during this call, so the
            // handlers below depend on it having run.
            InitializeComponent();
        }

        private void pageControl_PreviewPageChange(object sender, PageChangedEventArgs args)
        {
            var itemsSource = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            var count = itemsSource.Count;
        }

        private void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            var itemsSource = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            var count = itemsSource.Count;
        }

        /// <summary>
        /// This overload handles dependency property changes; the one below handles binding data
        /// transfer events with the same result.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
