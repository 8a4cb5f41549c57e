using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// The base calculation price grid (BaseCalculationListViewModel), a menu tab.
    /// </summary>
    public partial class BaseCalculationList : ScopedRegionViewBase
    {
        public BaseCalculationList()
        {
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
        /// Both overloads tell the pager that a filter changed, so it loads page 1 again.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        /// <summary>
        /// Showing or hiding the older prices changes the number of rows, so the pager loads page 1
        /// again and counts the pages anew.
        /// </summary>
        private void VisibilityRecord_Click(object sender, RoutedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
