using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// The estimate dialog, opened from the estimate list with "EstimateID" and "mode" (Mode.New
    /// or Mode.Update). The customer is picked from the customers whose name matches the search
    /// text, then one of its contacts. A line's unit price comes from the material price of its
    /// material kind and back sheet on the estimate date; supply price, VAT (10 %) and total follow
    /// from quantity and unit price, and the estimate's totals are the sums of its lines.
    /// </summary>
    public class EstimateDetailsDialogViewModel : DetailDialogViewModelBase<Estimate, IEstimateService>
    {
        #region Fields
        private readonly ILoginUser _loginUser;
        private readonly IDialogService _dialogService;
        private readonly ICustomerService _customerService;
        private string _searchCustomerText;
        private ObservableCollection<Customer> _customerList = new ObservableCollection<Customer>();
        private ObservableCollection<CustomerContact> _customerContacts = new ObservableCollection<CustomerContact>();
        private EstimateLine _selectedEstimateLine;
        private ICollectionView _estimateLineCollection;
        #endregion

        #region Properties
        public Currencies Currencies { get; }
        public EstimateStatusCodes EstimateStatusCodes { get; }
        public PaymentTermsCodes PaymentTermsCodes { get; }
        public PaymentMethodCodes PaymentMethodCodes { get; }
        public MaterialKindCodes MaterialKindCodes { get; }
        public BackSheetTypeCodes BackSheetTypeCodes { get; }
        public CoatingTypeCodes CoatingTypeCodes { get; }
        public CMYKCodes CMYKCodes { get; }

        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand NewLineCommand { get; private set; }
        public DelegateCommand DeleteLineCommand { get; private set; }

        /// <summary>
        /// Typing a name lists the customers that match it.
        /// </summary>
        public string SearchCustomerText
        {
            get => _searchCustomerText;
            set
            {
                if (SetProperty(ref _searchCustomerText, value))
                    CustomerList = _customerService.GetCustomers(value ?? "", false);
            }
        }
        public ObservableCollection<Customer> CustomerList { get => _customerList; set => SetProperty(ref _customerList, value); }
        public ObservableCollection<CustomerContact> CustomerContacts { get => _customerContacts; set => SetProperty(ref _customerContacts, value); }

        /// <summary>
        /// The customer picked from CustomerList becomes the estimate's customer; its contacts fill
        /// CustomerContacts and the contact chosen before is cleared.
        /// </summary>
        public Customer SelectedCustomer
        {
            get => Entity?.Customer;
            set
            {
                if (value == null || Entity == null) return;
                Entity.Customer = value;
                Entity.CustomerContact = null;
                CustomerContacts = _customerService.GetCustomerToContactorByCustomerID(value.CustomerID);
                _searchCustomerText = value.CustomerName;
                RaisePropertyChanged(nameof(SearchCustomerText));
                RaisePropertyChanged();
            }
        }
        public EstimateLine SelectedEstimateLine { get => _selectedEstimateLine; set => SetProperty(ref _selectedEstimateLine, value); }

        /// <summary>
        /// The grid's view of the lines; lines marked Delete stay until the save deletes them.
        /// </summary>
        public ICollectionView EstimateLineCollection { get => _estimateLineCollection; set => SetProperty(ref _estimateLineCollection, value); }
        #endregion

        public EstimateDetailsDialogViewModel(IEstimateService estimateService, ILoginUser loginUser, IDialogService dialogService, ICustomerService customerService,
            Currencies currencies, EstimateStatusCodes estimateStatusCodes, PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes,
            MaterialKindCodes materialKindCodes, BackSheetTypeCodes backSheetTypeCodes, CoatingTypeCodes coatingTypeCodes, CMYKCodes cmykCodes)
            : base(estimateService)
        {
            _loginUser = loginUser;
            _dialogService = dialogService;
            _customerService = customerService;
            Currencies = currencies;
            EstimateStatusCodes = estimateStatusCodes;
            PaymentTermsCodes = paymentTermsCodes;
            PaymentMethodCodes = paymentMethodCodes;
            MaterialKindCodes = materialKindCodes;
            BackSheetTypeCodes = backSheetTypeCodes;
            CoatingTypeCodes = coatingTypeCodes;
            CMYKCodes = cmykCodes;

            SaveCommand = new DelegateCommand(OnSave);
            DeleteCommand = new DelegateCommand(OnDelete);
            NewLineCommand = new DelegateCommand(OnNewLine);
            DeleteLineCommand = new DelegateCommand(OnDeleteLine);
            Title = (string)Application.Current.Resources["Title.EstimateList"];
        }

        #region IDialogAware
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            if (parameters.GetValue<Mode>("mode") == Mode.New)
                ShowEstimate(new Estimate
                {
                    Action = ListAction.Insert,
                    EstimateDate = DateTime.Today,
                    Currency = Currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyCode == "KRW"),
                    EstimateStatus = EstimateStatusCodes.ListOfCodes.FirstOrDefault()
                });
            else
                ShowEstimate(_entityService.GetEstimateByID(parameters.GetValue<int>("EstimateID")));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows an estimate: its contact is taken from its customer's contacts, and from here on an
        /// edit of a stored estimate or line marks it Update.
        /// </summary>
        private void ShowEstimate(Estimate estimate)
        {
            CustomerContacts = estimate.Customer == null ? new ObservableCollection<CustomerContact>()
                : _customerService.GetCustomerToContactorByCustomerID(estimate.Customer.CustomerID);
            estimate.CustomerContact = CustomerContacts.FirstOrDefault(c => c.CustomerContactorID == estimate.CustomerContact?.CustomerContactorID);
            foreach (var line in estimate.EstimateLines)
            {
                line.IsInitialized = estimate.EstimateID != 0;
                line.setEventHandler(OnEstimateLineChanged);
            }
            estimate.IsInitialized = estimate.EstimateID != 0;

            Entity = estimate;
            _searchCustomerText = estimate.Customer?.CustomerName;
            RaisePropertyChanged(nameof(SearchCustomerText));
            RaisePropertyChanged(nameof(SelectedCustomer));
            EstimateLineCollection = System.Windows.Data.CollectionViewSource.GetDefaultView(estimate.EstimateLines);
            EstimateLineCollection.Filter = l => ((EstimateLine)l).Action != ListAction.Delete;
        }

        /// <summary>
        /// Prices a line: a new material kind or back sheet reads the unit price; a new quantity or
        /// unit price recomputes the line's amounts and the estimate's totals.
        /// </summary>
        private void OnEstimateLineChanged(object sender, PropertyChangedEventArgs e)
        {
            var line = (EstimateLine)sender;
            switch (e.PropertyName)
            {
                case nameof(EstimateLine.MaterialKind):
                case nameof(EstimateLine.BackSheetType):
                    line.UnitPrice = _entityService.GetMaterialPrice(line.MaterialKind, line.BackSheetType, null, Entity.EstimateDate).Price;
                    break;
                case nameof(EstimateLine.Qty):
                case nameof(EstimateLine.UnitPrice):
                    line.SupplyPrice = line.Qty * line.UnitPrice;
                    line.Vat = line.SupplyPrice / 10;
                    line.TotalPrice = line.SupplyPrice + line.Vat;
                    SumTotals();
                    break;
            }
        }

        private void SumTotals()
        {
            var lines = Entity.EstimateLines.Where(l => l.Action != ListAction.Delete).ToList();
            Entity.SupplyPrice = lines.Sum(l => l.SupplyPrice);
            Entity.Vat = lines.Sum(l => l.Vat);
            Entity.TotalPrice = lines.Sum(l => l.TotalPrice);
        }

        private void ShowMessage(string message)
        {
            _dialogService.ShowDialog("InformationDialog", new DialogParameters { { "Message", message } }, null);
        }
        #endregion

        #region Commands
        private void OnNewLine()
        {
            var line = new EstimateLine { EstimateID = Entity.EstimateID, Action = ListAction.Insert };
            line.setEventHandler(OnEstimateLineChanged);
            Entity.EstimateLines.Add(line);
            SelectedEstimateLine = line;
        }

        /// <summary>
        /// Selected lines added in this dialog are dropped; stored ones are marked Delete and
        /// deleted by the next save.
        /// </summary>
        private void OnDeleteLine()
        {
            foreach (var line in Entity.EstimateLines.Where(l => l.IsSelected).ToList())
            {
                if (line.Action == ListAction.Insert)
                    Entity.EstimateLines.Remove(line);
                else
                    line.Action = ListAction.Delete;
                line.IsSelected = false;
            }
            EstimateLineCollection.Refresh();
            SumTotals();
        }

        /// <summary>
        /// Deletes the lines marked Delete, saves the estimate with its new and changed lines and
        /// shows it again as stored.
        /// </summary>
        private void OnSave()
        {
            if (Entity.Customer == null)
            {
                ShowMessage("고객을 선택하세요.");
                return;
            }

            foreach (var line in Entity.EstimateLines.Where(l => l.Action == ListAction.Delete))
                _entityService.DeleteEstimateLine(line.EstimateLineID);
            int estimateID = _entityService.SaveEstimate(Entity, _loginUser);

            ShowEstimate(_entityService.GetEstimateByID(estimateID));
            ShowMessage((string)Application.Current.Resources["Information.Saved"]);
        }

        /// <summary>
        /// After the user confirms, deletes the stored estimate and closes the dialog with OK.
        /// </summary>
        private void OnDelete()
        {
            if (Entity.EstimateID == 0)
                return;

            var p = new DialogParameters { { "Message", string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], Title) } };
            _dialogService.ShowDialog("ConfirmationDialog", p, r =>
            {
                if (r.Result == ButtonResult.No) return;
                _entityService.DeleteEstimate(Entity.EstimateID);
                CloseDialog("true");
            });
        }
        #endregion
    }
}
