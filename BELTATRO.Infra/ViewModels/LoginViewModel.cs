/*
 * Backs a WPF login view by collecting an account and password through bound properties and Prism
 * commands and checking them with ILoginUser. The outcome is either a published Prism event for
 * the hosting window or an information dialog showing a localized message from the application
 * resources. At construction it fetches the machine's public IP address, and only a match with one
 * fixed address makes the admin login available. SecurePassword stays empty until
 * SetPasswordCommand copies it from the PasswordBox, so that command has to run before Login or
 * AdminLogin read it.
 */
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELTATRO.Infra.ViewModels
{
    class LoginViewModel : BindableBase
    {
        #region "vars"
        /// <summary>
        /// Services supplied by the container: events go to the window host, credential checks go
        /// to ILoginUser, and messages go through the dialog service.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly ILoginUser _loginUser;
        private readonly IAppUserDAL _appUserDAL;
        private IDialogService _dialogService;
        #endregion

        #region "properties"
        public DelegateCommand LoginCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public DelegateCommand AdminLoginCommand { get; private set; }
        /// <summary>
        /// The command receives the PasswordBox itself because WPF's PasswordBox.Password cannot be
        /// data-bound.
        /// </summary>
        public DelegateCommand<PasswordBox> SetPasswordCommand { get; private set; }

        private string _userAccount = "";
        public string UserAccount
        {
            get { return _userAccount; }
            set { SetProperty(ref _userAccount, value); }
        }
        private string _securePassword = "";
        public string SecurePassword
        {
            get { return _securePassword; }
            set { SetProperty(ref _securePassword, value); }
        }
        /// <summary>
        /// This flag both shows the admin login in the view and gates AdminLogin, which returns
        /// immediately while it is false.
        /// </summary>
        private bool _visibleAdmin = false;
        public bool VisibleAdmin
        {
            get { return _visibleAdmin; }
            set { SetProperty(ref _visibleAdmin, value); }
        }
        #endregion

        #region "methods"
        public LoginViewModel(IEventAggregator eventAggregator, ILoginUser loginUser, IAppUserDAL appUserDAL, IDialogService dialogService)
        {
            LoginCommand = new DelegateCommand(Login);
            CancelCommand = new DelegateCommand(Cancel);
            AdminLoginCommand = new DelegateCommand(AdminLogin);
            SetPasswordCommand = new DelegateCommand<PasswordBox>(SetPassword);

            _eventAggregator = eventAggregator;
            _loginUser = loginUser;
            _appUserDAL = appUserDAL;
            _dialogService = dialogService;

            // The lookup runs synchronously here, so construction waits until the download
            // finishes or fails.
            CheckIP();
        }

        /// <summary>
        /// Reads the public address as plain text from an online service and enables the admin
        /// login only on an exact string match.
        /// </summary>
        private void CheckIP()
        {

            // System.Net.WebClient를 사용해서 ip주소확인.
            string ip = "";
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // Trim removes the trailing newline from the response so the exact comparison
                    // below can match.
                    ip = wc.DownloadString("https://ipinfo.io/ip").Trim();
                }
            }
            catch (WebException)
            {
                // On a network failure VisibleAdmin keeps its false default.
                return;
            }

            // 내부 ip 주소 검색

            if (ip == "203.0.113.10")
            {
                VisibleAdmin = true;
            }
        }
        public LoginViewModel(ILoginUser loginUser)
        {
            _loginUser = loginUser;
        }

        private void Login()
        {
            // Null and empty values are both rejected before any credential check is made.
            if ((_userAccount == null) || (_securePassword == null) || (_userAccount.Equals("")) || (_securePassword.Equals("")))
            {
                // User ID, Password 값이 없을 경우 에러 메시지 전송.
                DialogParameters messageParameters = new DialogParameters();
                string message = (string)Application.Current.Resources["Information.NoDataForLogin"];
                messageParameters.Add("Message", message);

                // The dialog's result callback is empty, so closing the dialog just leaves the
                // user on the login view.
                _dialogService.ShowDialog("InformationDialog", messageParameters, rtn => { });
            }
            else
            {
                // The check runs first, but DeletedFlag is tested before its result, so a deleted
                // account fails with LoginFailed even when the password is right.
                bool result = _loginUser.checkPasswordForLoginUser(_userAccount, _securePassword);

                // Validation Check from DB
                if (_loginUser.DeletedFlag)
                {
                    DialogParameters messageParameters = new DialogParameters();
                    string message = (string)Application.Current.Resources["Information.LoginFailed"];
                    messageParameters.Add("Message", message);

                    _dialogService.ShowDialog("InformationDialog", messageParameters, rtn => { });
                }
                else
                {
                    // Validation Check
                    if (result)
                    {
                        // Success carries no payload; the subscriber to this event decides what
                        // follows.
                        _eventAggregator.GetEvent<CustomWindowContinueEvent>().Publish();
                    }
                    else
                    {
                        // 로그인 검증 실패
                        DialogParameters messageParameters = new DialogParameters();
                        string message = (string)Application.Current.Resources["Information.LoginFailed"];
                        messageParameters.Add("Message", message);

                        _dialogService.ShowDialog("InformationDialog", messageParameters, rtn => { });
                    }
                }
            }
        }

        private void Cancel()
        {
            _eventAggregator.GetEvent<CustomWindowCloseEvent>().Publish();
        }

        private void AdminLogin()
        {
            if (!VisibleAdmin)
            {
                return;
            }

            // The account name is fixed as "admin" and only the stored password is checked; a null
            // password becomes "" and a failed check shows no message.
            bool result = _loginUser.checkPasswordForLoginUser("admin", _securePassword ?? "");
            if (result)
            {
                _eventAggregator.GetEvent<CustomWindowContinueEvent>().Publish();
            }
        }

        private void SetPassword(PasswordBox pb)
        {
            SecurePassword = pb.Password;
        }

        /// <summary>
        /// Public so the view can wire it to a key event; Return runs the same path as LoginCommand
        /// and all other keys are ignored.
        /// </summary>
        public void OnPasswordTxtKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    Login();
                    break;
            }
        }


        #endregion
    }
}
