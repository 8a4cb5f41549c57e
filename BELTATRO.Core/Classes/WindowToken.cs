using System.Windows;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Handle of a dialog window opened by ShowManaged; Activate brings that window to the front.
    /// </summary>
    public class WindowToken
    {
        internal WindowToken(Window window)
        {
            Window = window;
        }

        /// <summary>
        /// The dialog's window, or null when none was opened.
        /// </summary>
        public Window Window { get; }
    }
}
