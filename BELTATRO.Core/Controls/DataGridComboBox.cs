using System.Windows.Controls;

namespace BELTATRO.Core.Controls
{
    /// <summary>
    /// Combo box used in a details grid to pick a row of another list (the menu's privilege).
    /// </summary>
    public class DataGridComboBox : ComboBox
    {
    }
}
