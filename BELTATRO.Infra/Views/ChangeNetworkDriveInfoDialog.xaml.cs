/*
 * Dialog code-behind that copies the PasswordBox text into the view model on every change, because
 * PasswordBox.Password cannot be data-bound. It also swaps the masked box for a text box on mouse
 * button events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    public partial class ChangeNetworkDriveInfoDialog : UserControl
    {
        public ChangeNetworkDriveInfoDialog()
        {
            InitializeComponent();
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ChangeNetworkDriveInfoDialogViewModel)DataContext).Password = Password.Password;
        }

        private void ShowPassword(object sender, MouseButtonEventArgs e)
        {
            // Hidden keeps the element's layout space, so the two boxes replace each other in
            // place.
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
