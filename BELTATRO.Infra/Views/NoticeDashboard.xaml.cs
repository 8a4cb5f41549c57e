using BELTATRO.Core.Controls;
using Prism.Ioc;
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// 공지사항 현황 대시보드 뷰
    /// </summary>
    public partial class NoticeDashboard : UserControl
    {
        /// <summary>
        /// The pager docks at the bottom, so the notice grid fills the remaining space.
        /// </summary>
        public NoticeDashboard()
        {
            InitializeComponent();
        }
    }
}
