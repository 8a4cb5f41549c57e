/*
 * Code-behind for a weekly work report dialog; the constructor loads the XAML layout and adds no
 * behaviour.
 */
using BELTATRO.Core.Classes;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for WeeklyWorkReportDialog.xaml
    /// </summary>
    public partial class WeeklyWorkReportDialog : UserControl
    {
        public WeeklyWorkReportDialog()
        {
            this.InitializeComponent();
        }
    }
}
