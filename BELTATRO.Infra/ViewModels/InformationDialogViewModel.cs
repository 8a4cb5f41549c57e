/*
 * Dialog view model that shows one message: OnDialogOpened copies the caller's "Message" parameter
 * into Message, and CloseDialogCommand closes with OK.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Shows the caller's "Message" until OK closes it.
    /// </summary>
    public class InformationDialogViewModel : BindableBase, IDialogAware
    {
        public event Action<IDialogResult> RequestClose;

        public DelegateCommand CloseDialogCommand { get; private set; }

        public string Title { get; set; }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public InformationDialogViewModel()
        {
            // The command takes no parameter, so every button close reports OK; callers such as
            // the password dialog ignore the result.
            CloseDialogCommand = new DelegateCommand(() => RequestClose?.Invoke(new DialogResult(ButtonResult.OK)));
        }

        /// <summary>
        /// A plain window close is allowed too.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("Message");
        }
    }
}
