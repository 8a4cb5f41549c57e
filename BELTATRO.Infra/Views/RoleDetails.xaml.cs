using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    /// <summary>
    /// One role's fields and privileges, shown in the "RoleDetails" region of the role list.
    /// </summary>
    public partial class RoleDetails : UserControl
    {
        public RoleDetails()
        {
            InitializeComponent();
        }
    }
}
