/*
 * A plain WPF user control whose constructor only loads its XAML; it holds no logic.
 */
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ExtraAttributeDetails.xaml
    /// </summary>
    public partial class ExtraAttributeDetails : UserControl
    {
        public ExtraAttributeDetails()
        {
            InitializeComponent();
        }
    }
}
