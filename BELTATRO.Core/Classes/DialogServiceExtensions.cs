using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Non-modal dialogs whose window is remembered: ShowManaged opens the dialog with
    /// IDialogService.Show and returns a WindowToken for the window it opened; Activate brings
    /// that window to the front.
    /// </summary>
    public static class DialogServiceExtensions
    {
        /// <param name="regionName">Name of the registered dialog window to host the dialog.</param>
        public static WindowToken ShowManaged(this IDialogService dialogService, string name, IDialogParameters parameters,
                                              Action<IDialogResult> callback, string regionName)
        {
            HashSet<Window> openWindows = new HashSet<Window>(Application.Current.Windows.OfType<Window>());

            dialogService.Show(name, parameters, callback, regionName);

            return new WindowToken(Application.Current.Windows.OfType<Window>().FirstOrDefault(w => !openWindows.Contains(w)));
        }

        public static void Activate(this IDialogService dialogService, WindowToken token)
        {
            Window window = token?.Window;
            if (window == null || !window.IsVisible)
                return;

            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Activate();
        }
    }
}
