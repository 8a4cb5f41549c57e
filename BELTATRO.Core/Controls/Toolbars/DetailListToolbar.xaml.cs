/*
 * Code-behind for a toolbar control built on ToolbarBase, with its content declared in XAML.
 */
namespace BELTATRO.Core.Controls.Toolbars
{
    /// <summary> 
    /// Логика взаимодействия
    /// </summary>
    public partial class DetailListToolbar : ToolbarBase
    {
        public DetailListToolbar()
        {
            // Builds the XAML-declared content; removing this call would leave it uncreated.
            this.InitializeComponent();
        }
    }
}
