using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Privileges (a view each) with their details in the "PrivilegeDetails" region.
    /// </summary>
    public partial class PrivilegeList : ScopedRegionViewBase
    {
        public PrivilegeList()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((PrivilegeListViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
