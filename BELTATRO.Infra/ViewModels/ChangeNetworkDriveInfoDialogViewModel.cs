using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Configuration;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Sets the network drive (WebDAV) account that FileService signs in with: the account of the
    /// user "AppUser" and the password typed here, stored as the WebdavUserName and WebdavPassword
    /// app settings.
    /// </summary>
    public class ChangeNetworkDriveInfoDialogViewModel : BindableBase, IDialogAware
    {
        public event Action<IDialogResult> RequestClose;

        public DelegateCommand<string> CloseDialogCommand { get; private set; }

        public string Title { get; set; }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        private string _password = "";
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public ChangeNetworkDriveInfoDialogViewModel()
        {
            Title = (string)Application.Current.Resources["Title.ChangeNetworkDriveInfo"];
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
        }

        /// <summary>
        /// "true" saves both settings to the application's configuration file and closes with OK;
        /// anything else closes with Cancel.
        /// </summary>
        private void CloseDialog(string parameter)
        {
            if (parameter?.ToLower() != "true")
            {
                RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
                return;
            }

            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configuration.AppSettings.Settings["WebdavUserName"].Value = UserName;
            configuration.AppSettings.Settings["WebdavPassword"].Value = Password;
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");

            RequestClose?.Invoke(new DialogResult(ButtonResult.OK));
        }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// "AppUser" is the signed-in user (an IAppUser).
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            UserName = parameters.GetValue<IAppUser>("AppUser").UserAccount;
        }
    }
}
