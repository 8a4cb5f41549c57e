using BELTATRO.Core.Classes;

namespace BELTATRO.Infra.Views
{
    public partial class OrganizationalUnitList : ScopedRegionViewBase
    {
        /// <summary>
        /// The base class must match the XAML root element, ScopedRegionViewBase, or the build
        /// fails.
        /// </summary>
        public OrganizationalUnitList()
        {
            InitializeComponent();
        }
    }
}
