/*
 * Code-behind of the password change dialog. Change handlers push the current and new PasswordBox
 * values into ChangePasswordDialogViewModel, since PasswordBox.Password cannot be bound, and each
 * box has its own show and hide pair that swaps it with a plain text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    public partial class ChangePasswordDialog : UserControl
    {
        public ChangePasswordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both passwords go to the view model as they are typed.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ChangePasswordDialogViewModel)DataContext).Password = Password.Password;
        }

        /// <summary>
        /// The cast requires the DataContext to be a ChangePasswordDialogViewModel when the event
        /// fires.
        /// </summary>
        private void OnNewPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ChangePasswordDialogViewModel)DataContext).NewPassword = NewPassword.Password;
        }

        private void ShowPassword(object sender, MouseButtonEventArgs e)
        {
            // Hidden, not Collapsed, keeps the box's layout slot, so the text box takes its place
            // without moving the dialog's content.
            this.Password.Visibility = Visibility.Hidden;
            this.PasswordTextBox.Visibility = Visibility.Visible;
        }

        private void HidePassword(object sender, MouseButtonEventArgs e)
        {
            this.Password.Visibility = Visibility.Visible;
            this.PasswordTextBox.Visibility = Visibility.Hidden;
        }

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
