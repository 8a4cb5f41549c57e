using System.Windows;
using System.Windows.Controls;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Pick-list of privileges; those the caller already has are shown disabled.
    /// </summary>
    public partial class PrivilegeListDialog : UserControl
    {
        public PrivilegeListDialog()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((PrivilegeListDialogViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
