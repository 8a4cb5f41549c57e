using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using Prism.Ioc;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// 공지사항 화면
    /// </summary>
    public partial class NoticeList : ScopedRegionViewBase
    {
        public NoticeList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the default date range and loads the first notices.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((NoticeListViewModel)DataContext).LoadedCommand.Execute();
        }

        /// <summary>
        /// The pager's ItemsSource must be an ObservableCollection&lt;object&gt;. Any other type
        /// makes this cast throw.
        /// </summary>
        void pageControl_PageChanged(object sender, PageChangedEventArgs args)
        {
            var filterDataList = ((ObservableCollection<object>)pageControl.ItemsSource).ToList();
            int coutn = filterDataList.Count;
        }

        /// <summary>
        /// Both overloads raise the pager's filtered event. One serves dependency property changes,
        /// the other the filter bindings' TargetUpdated and SourceUpdated events that the XAML
        /// attaches.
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
