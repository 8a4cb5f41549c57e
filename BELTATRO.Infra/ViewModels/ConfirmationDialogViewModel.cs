using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Asks the caller's "Message". Yes closes with OK and No (or Esc) with No: callers go ahead
    /// unless the answer is No, or only when it is OK. The window closes only with an answer, as a
    /// plain close would report None, which half of the callers take for a yes.
    /// </summary>
    public class ConfirmationDialogViewModel : BindableBase, IDialogAware
    {
        public event Action<IDialogResult> RequestClose;

        private bool _answered;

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
            _answered = true;
            RequestClose?.Invoke(new DialogResult(result));
        }

        public bool CanCloseDialog()
        {
            return _answered;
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
