using System.Windows.Controls;

namespace BELTATRO.Core.Controls.Toolbars
{
    /// <summary>
    /// Base of the details toolbars (DetailListToolbar, DetailsToolbar).
    /// </summary>
    public class ToolbarBase : UserControl
    {
    }
}
