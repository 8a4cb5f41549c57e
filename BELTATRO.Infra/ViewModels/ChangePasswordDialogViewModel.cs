/*
 * Dialog view model that changes one user's password. OnDialogOpened stores the passed AppUser and
 * the mode. The close command then either cancels, or checks the current password through
 * ILoginUser when that is required, writes NewPassword into that AppUser and hands it to
 * IAppUserService.ChangePassword. OnDialogOpened must run before the close command, which reads
 * _appUser.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Sets a new password for the user "AppUser". Outside "IsAdminMode" (a user changing their own
    /// password) the current password must be given and is checked first.
    /// </summary>
    public class ChangePasswordDialogViewModel : BindableBase, IDialogAware
    {
        private IAppUserService _appUserService;
        private ILoginUser _loginUser;
        private IDialogService _dialogService;
        /// <summary>
        /// Only OnDialogOpened sets this; CloseDialog reads its UserAccount and writes its
        /// Password.
        /// </summary>
        private AppUser _appUser;

        public event Action<IDialogResult> RequestClose;

        public DelegateCommand<string> CloseDialogCommand { get; private set; }

        public string Title { get; set; }

        private string _userAccount;
        public string UserAccount
        {
            get { return _userAccount; }
            set { SetProperty(ref _userAccount, value); }
        }

        private bool _isAdminMode;
        public bool IsAdminMode
        {
            get { return _isAdminMode; }
            set { SetProperty(ref _isAdminMode, value); }
        }

        private string _password = "";
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        private string _newPassword = "";
        public string NewPassword
        {
            get { return _newPassword; }
            set { SetProperty(ref _newPassword, value); }
        }

        public ChangePasswordDialogViewModel(IAppUserService appUserService, ILoginUser loginUser, IDialogService dialogService)
        {
            _appUserService = appUserService;
            _loginUser = loginUser;
            _dialogService = dialogService;
            Title = (string)Application.Current.Resources["Title.ChangePassword"];
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
        }

        /// <summary>
        /// "true" stores the new password (hashed with the user's salt) and closes with OK; a wrong
        /// current password keeps the dialog open. Anything else closes with Cancel.
        /// </summary>
        private void CloseDialog(string parameter)
        {
            // A null parameter also cancels, since null?.ToLower() is null and not "true".
            if (parameter?.ToLower() != "true")
            {
                RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
                return;
            }

            // In admin mode the check is skipped; otherwise the typed Password is checked against
            // the account of the user being changed (_appUser), not that of _loginUser.
            if (!IsAdminMode && !_loginUser.checkPasswordForLoginUser(_appUser.UserAccount, Password))
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Information.WrongPassword"]);
                // The result is ignored and no RequestClose follows, so this dialog stays open
                // with what was typed.
                _dialogService.ShowDialog("InformationDialog", parameters, r => { });
                return;
            }

            // The new password reaches the service inside _appUser, so it must be set before
            // ChangePassword is called.
            _appUser.Password = NewPassword;
            _appUserService.ChangePassword(_appUser, _loginUser);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK));
        }

        /// <summary>
        /// Closing the window itself is allowed and reports no OK.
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
            _appUser = parameters.GetValue<AppUser>("AppUser");
            IsAdminMode = parameters.GetValue<bool>("IsAdminMode");
            UserAccount = _appUser.UserAccount;
        }
    }
}
