using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELTATRO.Infra.Views
{
    public partial class ChangePasswordDialog : UserControl
    {
        public ChangePasswordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Press-and-hold reveal for the current password. Both boxes share one grid cell, and
        /// Hidden keeps their space reserved.
        /// </summary>
        private void ShowPassword(object sender, MouseButtonEventArgs e)
        {
            this.Password.Visibility = Visibility.Hidden;
            this.PasswordTextBox.Visibility = Visibility.Visible;
        }

        private void HidePassword(object sender, MouseButtonEventArgs e)
        {
            this.Password.Visibility = Visibility.Visible;
            this.PasswordTextBox.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The new password has its own reveal, wired to a separate image, so each field toggles on
        /// its own.
        /// </summary>
        private void ShowNewPassword(object sender, MouseButtonEventArgs e)
        {
            this.NewPassword.Visibility = Visibility.Hidden;
            this.NewPasswordTextBox.Visibility = Visibility.Visible;
        }

        private void HideNewPassword(object sender, MouseButtonEventArgs e)
        {
            this.NewPassword.Visibility = Visibility.Visible;
            this.NewPasswordTextBox.Visibility = Visibility.Hidden;
        }
    }
}
