/*
 * Code-behind for a customer detail user control whose constructor only loads the XAML-defined
 * layout, with no further logic.
 */
using BELTATRO.Core.Controls;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for CustomerDetails.xaml
    /// </summary>
    public partial class CustomerDetails : UserControl
    {
        public CustomerDetails()
        {
            InitializeComponent();
        }
    }
}
