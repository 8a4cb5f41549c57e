/*
 * Login view code-behind that hands the PasswordBox control itself to LoginViewModel rather than
 * its text. It forwards key presses in the box and reveals the password by swapping the masked box
 * for a text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    public partial class Login : UserControl
    {
        public Login()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model keeps the typed password (SetPasswordCommand); Enter in the box logs in.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginViewModel)DataContext).SetPasswordCommand.Execute(Password);
        }

        /// <summary>
        /// Sender and key arguments go to the view model unchanged, so it sees the same
        /// KeyEventArgs the box raised.
        /// </summary>
        private void OnPasswordKeyDown(object sender, KeyEventArgs e)
        {
            ((LoginViewModel)DataContext).OnPasswordTxtKeyDown(sender, e);
        }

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
    }
}
