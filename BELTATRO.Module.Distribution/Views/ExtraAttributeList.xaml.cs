/*
 * A ScopedRegionViewBase view whose code-behind only loads its XAML in the constructor.
 */
using BELTATRO.Core.Classes;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ExtraAttributeList.xaml
    /// </summary>
    public partial class ExtraAttributeList : ScopedRegionViewBase
    {
        public ExtraAttributeList()
        {
            InitializeComponent();
        }
    }
}
