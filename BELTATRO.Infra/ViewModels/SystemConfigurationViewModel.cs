/*
 * Shows and edits the application configuration record in a details view. LoadedCommand and Cancel
 * fetch the latest AppConfig from the service into Entity and mark it initialized. Save writes
 * Entity through the service and then copies its property values onto the AppConfig instance
 * injected in the constructor, so holders of that instance see the saved values. Currency,
 * location and environment-type lookups are injected and exposed for binding, and two commands
 * open the dashboard-configuration and certificate-upload dialogs.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra.Interfaces;
using BELTATRO.Core.Infra.Model;
using BELTATRO.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    public class SystemConfigurationViewModel : SelfEnableDetailsViewModelBase<AppConfig, IAppConfigService>
    {
        /// <summary>
        /// Injected AppConfig object that OnSave overwrites property by property; Entity is instead
        /// replaced with whatever the service returns.
        /// </summary>
        private AppConfig _appConfig;
        IDialogService _dialogService;
        private Currencies _currencies;
        private Locations _locations;
        private EnvironmentTypeCodes _environmentTypeCodes;

        public string Title { get; set; }
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand UploadCertificateCommand { get; private set; }
        public DelegateCommand EditDashboardCommand { get; private set; }

        public Currencies Currencies
        {
            get { return _currencies; }
            set { SetProperty(ref this._currencies, value, "Currencies"); }
        }

        public Locations Locations
        {
            get { return _locations; }
            set { SetProperty(ref this._locations, value, "Locations"); }
        }

        public EnvironmentTypeCodes EnvironmentTypeCodes
        {
            get { return _environmentTypeCodes; }
            set { SetProperty(ref this._environmentTypeCodes, value, "EnvironmentTypeCodes"); }
        }

        #region Constructor #######################################################################################
        public SystemConfigurationViewModel(IAppConfigService appConfigService, IDialogService dialogService,
            ILoginUser loginUser, IEventAggregator ea,
            Currencies currencies, Locations locations, EnvironmentTypeCodes environmentTypeCodes, AppConfig appConfig)
            : base(appConfigService, loginUser, ea)
        {
            Title = (string)Application.Current.Resources["Title.SystemConfiguration"];
            LoadedCommand = new DelegateCommand(OnLoad);
            UploadCertificateCommand = new DelegateCommand(OnUploadCertificate);
            EditDashboardCommand = new DelegateCommand(OnEditDashboard);
            this._dialogService = dialogService;
            this._currencies = currencies;
            this._locations = locations;
            this._appConfig = appConfig;
            this._environmentTypeCodes = environmentTypeCodes;
            // Environment type codes are loaded once, here in the constructor, under the
            // "EnvironmentType" key.
            _environmentTypeCodes.GetAllCodes("EnvironmentType");
        }
        #endregion Constructor ####################################################################################

        #region Event Handler #####################################################################################
        private void OnLoad()
        {
            // Assumes the service returns an object, since a null result makes SetInitialization
            // throw.
            Entity = _entityService.GetLatestAppConfig();
            SetInitialization();
        }

        private void OnEditDashboard()
        {
            IDialogParameters p = new DialogParameters();
            // The dialog receives the logged-in user's AppUserID under "UserID".
            p.Add("UserID", _loginUser.AppUserID);
            _dialogService.ShowDialog("DashboardConfigDialog", p,
                delegate(IDialogResult r)
                {
                    if (r.Result == ButtonResult.Cancel)
                    {
                        return;
                    }
                    else if (r.Result == ButtonResult.OK)
                    {
                        IDialogParameters data = r.Parameters;

                    }
                });
        }

        private void OnUploadCertificate()
        {
            DialogParameters param = new DialogParameters();
            // Opened in the window registered as "CustomDialogWindow" with no parameters; the
            // callback ignores the result.
            _dialogService.ShowDialog("UploadCertificateDialog", param, delegate(IDialogResult r) { }, "CustomDialogWindow");
        }

        protected sealed override void OnSave()
        {
            // Persist first, then mirror the saved values into the injected instance.
            _entityService.UpdateAppConfig(Entity, _loginUser);

            // Source is every readable property and destination every writable one, paired by
            // name, so a get-only property is never copied and a set-only one is never read.
            List<PropertyInfo> listSource = typeof(AppConfig).GetProperties().Where(x => x.CanRead).ToList();
            List<PropertyInfo> listDestination = typeof(AppConfig).GetProperties().Where(x => x.CanWrite).ToList();
            foreach (var sourceProp in listSource)
            {
                if (listDestination.Any(x => x.Name == sourceProp.Name))
                {
                    var destinationProp = listDestination.First(x => x.Name == sourceProp.Name);
                    if (destinationProp.CanWrite)
                    {
                        // Values are assigned as they are, so reference-typed properties end up
                        // shared between Entity and _appConfig.
                        destinationProp.SetValue(_appConfig, sourceProp.GetValue(Entity, null), null);
                    }
                }
            }

            // Once saved, the view returns to read-only with no pending changes.
            IsReadOnly = true;
            IsChanged = false;
        }

        protected sealed override void OnCancel()
        {
            bool result = true;
            // Ask before discarding when IsChanged is set or the entity carries a pending Add,
            // Modify or Delete action; otherwise cancel proceeds without asking.
            if (IsChanged || (Entity != null && (Entity.Action == ListAction.Modify || Entity.Action == ListAction.Delete || Entity.Action == ListAction.Add)))
            {
                IDialogParameters p = new DialogParameters();
                p.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", p,
                    delegate(IDialogResult r)
                    {
                        // The dialog is modal, so result is set before it is read below; only No
                        // keeps the edits.
                        if (r.Result == ButtonResult.No) result = false;
                    });
            }

            if (result)
            {
                // Reloading from the service drops the unsaved edits and returns the view to
                // read-only.
                Entity = _entityService.GetLatestAppConfig();
                IsReadOnly = true;
                IsChanged = false;
                SetInitialization();
            }
        }
        #endregion Event Handler ##################################################################################

        #region Methods ###########################################################################################             
        private void SetInitialization()
        {
            // Called after each load in OnLoad and OnCancel, so Entity must not be null here.
            Entity.IsInitialized = true;
        }
        #endregion Methods ########################################################################################
    }
}
