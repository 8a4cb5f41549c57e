using System.Windows;
using System.Windows.Controls;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// One user's fields and roles, shown in the "UserDetails" region of the user list.
    /// </summary>
    public partial class UserDetails : UserControl
    {
        public UserDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new user's password goes to the view model (SetPasswordCommand) as it is typed.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((UserDetailsViewModel)DataContext).SetPasswordCommand.Execute((PasswordBox)sender);
        }
    }
}
