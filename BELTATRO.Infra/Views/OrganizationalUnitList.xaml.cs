/*
 * Organizational unit list view on ScopedRegionViewBase that runs the view model's LoadedCommand
 * when loaded. It passes check box events, with sender and arguments unchanged, to
 * OrganizationalUnitListViewModel.OnChecked.
 */
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    public partial class OrganizationalUnitList : ScopedRegionViewBase
    {
        public OrganizationalUnitList()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((OrganizationalUnitListViewModel)DataContext).LoadedCommand.Execute();
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            ((OrganizationalUnitListViewModel)DataContext).OnChecked(sender, e);
        }
    }
}
