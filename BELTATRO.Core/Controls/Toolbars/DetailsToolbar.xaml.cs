/*
 * Code-behind for another ToolbarBase toolbar; InitializeComponent builds its XAML-declared
 * content.
 */
namespace BELTATRO.Core.Controls.Toolbars
{
    /// <summary> 
    /// Логика взаимодействия
    /// </summary>
    public partial class DetailsToolbar : ToolbarBase
    {
        public DetailsToolbar()
        {
            this.InitializeComponent();
        }
    }
}
