/*
 * Code-behind for a location detail user control whose constructor only loads the XAML-defined
 * layout, with no further logic.
 */
using BELTATRO.Core.Controls;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for LocationDetails.xaml
    /// </summary>
    public partial class LocationDetails : UserControl
    {
        public LocationDetails()
        {
            InitializeComponent();
        }
    }
}
