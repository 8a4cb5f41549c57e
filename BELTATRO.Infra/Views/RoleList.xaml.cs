/*
 * Code-behind for the role list, forwarding Loaded to LoadedCommand and each Checked event to the
 * view model; both casts need DataContext to be a RoleListViewModel.
 */
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Roles with their details and privileges in the "RoleDetails" region.
    /// </summary>
    public partial class RoleList : ScopedRegionViewBase
    {
        public RoleList()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((RoleListViewModel)DataContext).LoadedCommand.Execute();
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            ((RoleListViewModel)DataContext).OnChecked(sender, e);
        }
    }
}
