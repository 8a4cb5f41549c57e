using System.Windows.Controls;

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
    }
}
