/*
 * Code-behind for a notice dialog control; its constructor loads the XAML layout and adds no
 * behaviour of its own.
 */
using BELTATRO.Core.Classes;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for NoticsDialog.xaml
    /// </summary>
    public partial class NoticsDialog : UserControl
    {
        public NoticsDialog()
        {
            this.InitializeComponent();
        }

    }
}
