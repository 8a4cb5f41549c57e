// Stand-in for Prism's IDialogService and DialogService (Prism.Services.Dialogs): shows a view registered
// under a name as a dialog, in the default or a named dialog window.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prism.Ioc;
using Prism.Mvvm;

namespace Prism.Services.Dialogs
{
    /// <summary>Shows dialogs by name and returns their result through the callback.</summary>
    public interface IDialogService
    {
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback);

        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName);

        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);

        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName);
    }

    /// <summary>
    /// Resolves the content registered under the dialog name (RegisterDialog), gives it its view model by
    /// the naming convention when it has none, calls OnDialogOpened, puts it in the window registered under
    /// the window name (RegisterDialogWindow; the default window without a name), owned by the active
    /// window, and shows it (modal for ShowDialog). The view model's
    /// RequestClose closes the window, CanCloseDialog may keep it open, and on close OnDialogClosed is
    /// called and the callback gets the result (ButtonResult.None when closed otherwise).
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IContainerExtension _container;

        public DialogService(IContainerExtension container)
        {
            _container = container;
        }

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            => Open(name, parameters, callback, null, false);

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName)
            => Open(name, parameters, callback, windowName, false);

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            => Open(name, parameters, callback, null, true);

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName)
            => Open(name, parameters, callback, windowName, true);

        private void Open(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName, bool modal)
        {
            if (!_container.IsRegistered(typeof(object), name))
                throw new InvalidOperationException($"No dialog is registered under the name '{name}'.");
            var content = _container.Resolve(typeof(object), name) as FrameworkElement
                ?? throw new InvalidOperationException($"The content of dialog '{name}' is not a FrameworkElement.");
            ViewModelLocator.WireIfNone(content);
            var viewModel = content.DataContext as IDialogAware
                ?? throw new InvalidOperationException($"The view model of dialog '{name}' does not implement IDialogAware.");
            viewModel.OnDialogOpened(parameters ?? new DialogParameters());

            // The window is created last: a window created but never shown would keep the application open.
            IDialogWindow window = CreateWindow(windowName);
            Action<IDialogResult> requestClose = result =>
            {
                window.Result = result;
                window.Close();
            };
            RoutedEventHandler loaded = null;
            loaded = (s, e) =>
            {
                window.Loaded -= loaded;
                viewModel.RequestClose += requestClose;
            };
            CancelEventHandler closing = (s, e) => e.Cancel = !viewModel.CanCloseDialog();
            EventHandler closed = null;
            closed = (s, e) =>
            {
                window.Closing -= closing;
                window.Closed -= closed;
                viewModel.RequestClose -= requestClose;
                viewModel.OnDialogClosed();
                callback?.Invoke(window.Result ?? new DialogResult());
                window.DataContext = null;
                window.Content = null;
            };
            window.Loaded += loaded;
            window.Closing += closing;
            window.Closed += closed;

            window.Content = content;
            window.DataContext = viewModel;
            if (window.Owner == null)
                window.Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);

            if (modal)
                window.ShowDialog();
            else
                window.Show();
        }

        private IDialogWindow CreateWindow(string windowName)
        {
            if (string.IsNullOrEmpty(windowName))
                return (IDialogWindow)_container.Resolve(typeof(IDialogWindow));
            if (!_container.IsRegistered(typeof(IDialogWindow), windowName))
                throw new InvalidOperationException($"No dialog window is registered under the name '{windowName}'.");
            return (IDialogWindow)_container.Resolve(typeof(IDialogWindow), windowName);
        }
    }
}
