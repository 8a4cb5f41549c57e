/*
 * Code-behind for the sales order list view, built on ScopedRegionViewBase: on Loaded it runs the
 * view model's LoadedCommand, and when a column filter changes it raises
 * PaggingControl.FilteredRoutedEvent on pageControl.
 */
using BELTATRO.Core.Controls;
using BELTATRO.Core.Classes;
using BELTATRO.Module.Distribution.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesOrderList.xaml
    /// </summary>
    public partial class SalesOrderList : ScopedRegionViewBase
    {
        public SalesOrderList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model loads its data when the view is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SalesOrderListViewModel)DataContext).LoadedCommand.Execute();
        }

        /// <summary>
        /// Two overloads share this name so one handler can serve both a dependency-property change
        /// and a binding data-transfer event; each raises the same filtered event on the paging
        /// control.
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
