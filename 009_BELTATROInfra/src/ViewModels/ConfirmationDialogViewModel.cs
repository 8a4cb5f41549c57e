using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Asks the caller's "Message". Yes closes with OK and No with No: callers go ahead unless
    /// the answer is No, or only when it is OK.
    /// </summary>
    public class ConfirmationDialogViewModel : BindableBase, IDialogAware
    {
        public event Action<IDialogResult> RequestClose;

        public DelegateCommand<string> CloseDialogCommand { get; private set; }

        public string Title { get; set; }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public ConfirmationDialogViewModel()
        {
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
        }

        private void CloseDialog(string parameter)
        {
            ButtonResult result = parameter?.ToLower() == "true" ? ButtonResult.OK : ButtonResult.No;
            RequestClose?.Invoke(new DialogResult(result));
        }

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
