using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Interfaces;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
	/// <summary>
	/// Interaction logic for PurchaseOrderList.xaml
	/// </summary>
	public partial class PurchaseOrderList : ScopedRegionViewBase
    {
        public PurchaseOrderList()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Wired to FilterChanged on every grid column.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //DataGrid 필터 부분 적용 시 PaggingControl 재계산 해줌
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        /// <summary>
        /// Handles TargetUpdated bubbling to the StackPanel from bindings that set
        /// NotifyOnTargetUpdated, so reloaded grid data also makes the pager recount.
        /// </summary>
        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DataTransferEventArgs e)
        {
            //DataGrid 필터 부분 적용 시 PaggingControl 재계산 해줌
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }
    }
}
