// Stand-in for Prism's IDialogWindow and DialogWindow (Prism.Services.Dialogs): the window that hosts a
// dialog's content.
using System;
using System.ComponentModel;
using System.Windows;

namespace Prism.Services.Dialogs
{
    /// <summary>A window that can host a dialog; a Window subclass gets all but Result from Window.</summary>
    public interface IDialogWindow
    {
        object Content { get; set; }

        Window Owner { get; set; }

        object DataContext { get; set; }

        IDialogResult Result { get; set; }

        Style Style { get; set; }

        event RoutedEventHandler Loaded;

        event CancelEventHandler Closing;

        event EventHandler Closed;

        void Close();

        void Show();

        bool? ShowDialog();
    }

    /// <summary>The window of dialogs shown without a window name: sized to its content, titled by the view model's Title.</summary>
    public class DialogWindow : Window, IDialogWindow
    {
        public DialogWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SetBinding(TitleProperty, nameof(IDialogAware.Title));
        }

        public IDialogResult Result { get; set; }
    }
}
