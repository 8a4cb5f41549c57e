using BELTATRO.Core.Classes;
using Prism.Ioc;

namespace BELTATRO.Infra.Views
{
    public partial class CodeList : ScopedRegionViewBase
    {
        /// <summary>
        /// The base class must match the XAML root element, ScopedRegionViewBase, or the build
        /// fails.
        /// </summary>
        public CodeList()
        {
            InitializeComponent();
        }
    }
}
