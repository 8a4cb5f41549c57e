/*
 * Code-behind that hands the view's Loaded and Checked events to its UserListViewModel, which does
 * the work.
 */
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Users with their details and roles in the "UserDetails" region.
    /// </summary>
    public partial class UserList : ScopedRegionViewBase
    {
        public UserList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must already be a UserListViewModel here; any other object makes the cast
        /// throw.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((UserListViewModel)DataContext).LoadedCommand.Execute();
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            ((UserListViewModel)DataContext).OnChecked(sender, e);
        }
    }
}
