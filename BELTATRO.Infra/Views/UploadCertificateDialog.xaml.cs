using System.Windows;
using System.Windows.Controls;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// Shows the address of the tax invoice service's page where the company's certificate is
    /// registered.
    /// </summary>
    public partial class UploadCertificateDialog : UserControl
    {
        public UploadCertificateDialog()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((UploadCertificateDialogViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
