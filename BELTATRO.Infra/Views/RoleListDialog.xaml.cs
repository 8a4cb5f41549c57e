using System.Windows;
using System.Windows.Controls;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Pick-list of roles; those the caller already has are shown disabled.
    /// </summary>
    public partial class RoleListDialog : UserControl
    {
        public RoleListDialog()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((RoleListDialogViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
