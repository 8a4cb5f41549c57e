/*
 * Backs a Prism dialog that fetches and exposes a tax invoice certificate upload URL. The
 * constructor builds a TaxinvoiceService from AppConfig credentials and environment settings.
 * Running LoadedCommand then asks that service for the URL and stores it in CertificateURL, whose
 * change notification updates any binding. Closing flows from CloseDialog through
 * RaiseRequestClose to the RequestClose event that the Prism dialog service subscribes to.
 */
using Popbill.Taxinvoice;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Net.NetworkInformation;
using System.Windows;
using BELTATRO.Core.Infra.Model;

namespace BELTATRO.Infra.ViewModels
{
    public class UploadCertificateDialogViewModel : BindableBase, IDialogAware
    {
        private IDialogService _dialogService;
        private TaxinvoiceService taxinvoiceService;
        private AppConfig _appConfig;
        private string _title;

        public DelegateCommand LoadedCommand { get; private set; }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _certificateURL;

        public string CertificateURL
        {
            get { return _certificateURL; }
            set { SetProperty(ref _certificateURL, value); }
        }

        public UploadCertificateDialogViewModel(IDialogService dialogService, AppConfig appConfig)
        {
            _dialogService = dialogService;
            _appConfig = appConfig;

            // The URL is not fetched in the constructor; it waits until this command executes.
            LoadedCommand = new DelegateCommand(OnLoad);
            
            Title = (string)Application.Current.Resources["Title.UploadCertificate"];

            // Configured once per view model; IsTest follows the development flag, so the URL
            // comes from the test environment when that flag is set.
            taxinvoiceService = new TaxinvoiceService(_appConfig.LinkID, _appConfig.SecretKey);
            taxinvoiceService.IsTest = _appConfig.IsDevEnvironment;
            taxinvoiceService.IPRestrictOnOff = true;
            taxinvoiceService.UseStaticIP = false;
            taxinvoiceService.UseLocalTimeYN = false;
        }

        private void OnLoad()
        {
            // Hyphens are stripped first, so "123-45-67890" is sent as "1234567890"; a null
            // registration number would throw here.
            CertificateURL = taxinvoiceService.GetTaxCertURL(_appConfig.CorporateRegistrationNumber.Replace("-",""), _appConfig.UserID);
        }
        

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Always reports ButtonResult.None with empty parameters, so the caller receives no chosen
        /// button or data.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;

            var param = new DialogParameters();
            RaiseRequestClose(new DialogResult(result, param));

        }
        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            // Does nothing when no handler is attached to RequestClose.
            RequestClose?.Invoke(dialogResult);
        }


        /// <summary>
        /// Returning true lets the dialog close at any time without a confirmation check.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }
        public virtual void OnDialogClosed()
        {
            //해당 창이 닫혔을 때 작동하는 메서드
        }
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            //해당 창이 열렸을 때 작동하는 메서드
        }
        
    }
}
