/*
 * List view that derives from ScopedRegionViewBase and forwards its loaded, check box and code
 * type selection events to CodeListViewModel.
 */
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Infra.ViewModels;
using Prism.Ioc;

namespace BELTATRO.Infra.Views
{
    public partial class CodeList : ScopedRegionViewBase
    {
        public CodeList()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((CodeListViewModel)DataContext).LoadedCommand.Execute();
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            ((CodeListViewModel)DataContext).OnChecked(sender, e);
        }

        /// <summary>
        /// The selection arguments are dropped, so the command works from the view model's own
        /// state.
        /// </summary>
        private void OnCodeTypeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ((CodeListViewModel)DataContext).CodeTypeChangedCommand.Execute();
        }
    }
}
