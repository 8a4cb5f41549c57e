/*
 * Code-behind for a product list view built on ScopedRegionViewBase that hosts a paging control
 * named pageControl. Two FilterChanged overloads, one taking dependency-property change arguments
 * and one taking data-transfer arguments, both raise PaggingControl.FilteredRoutedEvent on
 * pageControl. A column filter change therefore reaches the pager through either path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;



namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductListForSYBEVAN.xaml
    /// </summary>
    public partial class ProductListForSYBEVAN : ScopedRegionViewBase
    {


        public ProductListForSYBEVAN()
        {

            InitializeComponent();

        }


        private void pageControl_PreviewPageChange(object sender, PageChangedEventArgs args)
        {
            List<object> pageableItems = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            int count = pageableItems.Count;
        }

        private void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            List<object> pageableItems = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            int count = pageableItems.Count;
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The event is raised on pageControl itself, so routing starts at the pager rather
            // than at the column that changed.
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // This overload handles a binding's data-transfer notification and raises the same
            // event as the overload above.
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }


    }
}
