using System.Windows.Controls;

namespace BELTATRO.Core.Controls
{
    /// <summary>
    /// Text box of a lookup field (customer, vendor); the lookup command takes the box itself as
    /// its parameter to place the lookup dialog below it.
    /// </summary>
    public class LookupTextBox : TextBox
    {
    }
}
