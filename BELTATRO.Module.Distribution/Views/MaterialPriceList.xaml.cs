namespace BELTATRO.Module.Distribution.Views
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Core.Controls;

    /// <summary>
    /// Interaction logic for MaterialPriceList.xaml
    /// </summary>
    public partial class MaterialPriceList
    {
        public MaterialPriceList()
        {
            InitializeComponent();
        }

        private void pageControl_PreviewPageChange(object sender, PageChangedEventArgs args)
        {
            var fullList = ((ObservableCollection<object>) pageControl.ItemsSource).ToList();
            var countFullList = fullList.Count;
        }

        private void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            var currentList = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            var currentcountFullList = currentList.Count;
        }


        /// <summary>
        /// Handles each column's FilterChanged. Raising FilteredRoutedEvent on the pager lets it
        /// react to the new filter.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new System.Windows.RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        /// <summary>
        /// Sends the same signal for the DockPanel's TargetUpdated, which fires only for bindings
        /// set with NotifyOnTargetUpdated. Keep both overloads, because XAML binds each event by
        /// its signature.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new System.Windows.RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }


        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }
    }

}
