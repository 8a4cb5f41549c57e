/*
 * List view whose DataGrid filters drive the pager. Whenever a filtered column reports a change,
 * the handler raises PaggingControl.FilteredRoutedEvent on pageControl so paging is recalculated
 * against the filtered rows. The page-change handlers only copy the pager's items and count them.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Interfaces;
using BELTATRO.Infra;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using BELTATRO.DAL.Distribution;
using System.Windows.Data;
using BELTATRO.Core.Infra;
using Microsoft.Web.WebView2.Core;
using System.Collections.ObjectModel;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductList.xaml
    /// </summary>
    public partial class ProductList : ScopedRegionViewBase
    {
        public ProductList()
        {
            InitializeComponent();            

        }
        private void pageControl_PreviewPageChange(object sender, PageChangedEventArgs args)
        {
            // The cast requires pageControl.ItemsSource to be an ObservableCollection<object>; any
            // other collection type throws InvalidCastException, and a null source makes ToList
            // throw.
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
        /// Same action as the overload above; the DataTransferEventArgs signature lets it handle
        /// binding transfer events such as TargetUpdated.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DataTransferEventArgs e)
        {
            //DataGrid 필터 부분 적용 시 PaggingControl 재계산 해줌
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

    }
}
