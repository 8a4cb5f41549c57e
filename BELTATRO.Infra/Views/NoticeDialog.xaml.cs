using System.Windows;
using System.Windows.Controls;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// 공지사항 상세 화면
    /// </summary>
    public partial class NoticeDialog : UserControl
    {
        /// <summary>
        /// No code-behind logic here. The constructor only loads the XAML.
        /// </summary>
        public NoticeDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the notice of the mode the dialog was opened with.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((NoticeDialogViewModel)DataContext).LoadedCommand.Execute();
        }
    }
}
