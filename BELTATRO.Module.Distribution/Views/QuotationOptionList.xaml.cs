using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Interfaces;
using System.Windows.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTATRO.Infra;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for QuotationOptionList.xaml
    /// </summary>
    public partial class QuotationOptionList : ScopedRegionViewBase
    {
        public QuotationOptionList()
        {
            InitializeComponent();
        
        }
        private void pageControl_PreviewPageChange(object sender, PageChangedEventArgs args)
        {
            // ItemsSource must be an ObservableCollection<object>. Any other type throws
            // InvalidCastException, and null makes ToList throw ArgumentNullException.
            List<object> originList = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();

            var sumitem = originList.Count;
        }

        private void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            List<object> originList = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();

            var sumitem = originList.Count;
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //DataGrid 필터 부분 적용 시 PaggingControl 재계산 해줌
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        /// <summary>
        /// Handles TargetUpdated on the DockPanel. Here pageControl sits inside that panel, so
        /// TargetUpdated from its own bindings also lands here and re-raises FilteredRoutedEvent on
        /// it.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DataTransferEventArgs e)
        {
            //DataGrid 필터 부분 적용 시 PaggingControl 재계산 해줌
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        /// <summary>
        /// Showing or hiding the older options reloads the list through the view model's OnChecked.
        /// </summary>
        private void VisibilityRecord_Click(object sender, RoutedEventArgs e)
        {
            ((ViewModels.QuotationOptionListViewModel)DataContext).OnChecked(sender, e);
        }

        /// <summary>
        /// Wired from the root's MouseLeftButtonDown. It takes no action, so clicks on the view
        /// change nothing.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }
    }
}
