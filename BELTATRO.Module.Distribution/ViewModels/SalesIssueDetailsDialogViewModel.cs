using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Shipping (sales issue) of one sales order ("SalesOrderID"): its lines with ordered and back
    /// order quantities, the stock chosen to issue for them (picked in SalesIssueInventoryListDialog)
    /// or taken back from earlier issues (picked in SalesIssueRecordDialog, a negative quantity),
    /// and the earlier issues with their lines. Saving posts the chosen stock as one inventory
    /// transaction.
    /// </summary>
    public class SalesIssueDetailsDialogViewModel : SelfEnableListDetailsViewModelBase<SalesIssue, ISalesIssueService>, IDialogAware
    {
        #region 멤버 변수
        private DelegateCommand<string> _closeDialogCommand;
        private IDialogService _dialogService;
        private InventTransTypeCodes _inventTransTypeCodes;
        private InventTransReasonCodes _inventTransReasonCodes;
        private int _salesOrderID;
        private string _title;
        private SalesIssueLine _selectedSalesIssueLine;
        private ObservableCollection<Inventory> _inventories;
        private ObservableCollection<InventTrans> _salesIssueRecords;
        private InventTrans _selectedSalesIssueRecord;
        #endregion

        #region 생성자
        public SalesIssueDetailsDialogViewModel(ISalesIssueService salesIssueService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes) : base(salesIssueService, loginUser, ea)
        {
            _dialogService = dialogService;
            _inventTransTypeCodes = inventTransTypeCodes;
            _inventTransReasonCodes = inventTransReasonCodes;
            LoadedCommand = new DelegateCommand(OnLoad);
            ReturnCommand = new DelegateCommand(OnReturn);
            Title = (string)Application.Current.Resources["Title.SalesIssue"];
        }
        #endregion

        #region 명령
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand ReturnCommand { get; private set; }
        #endregion

        #region 프로퍼티
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public SalesIssueLine SelectedSalesIssueLine
        {
            get { return _selectedSalesIssueLine; }
            set { SetProperty(ref _selectedSalesIssueLine, value); }
        }

        /// <summary>
        /// The stock to issue (positive IssueQty) or take back (negative), each for a sales line.
        /// </summary>
        public ObservableCollection<Inventory> Inventories
        {
            get { return _inventories; }
            set { SetProperty(ref _inventories, value); }
        }

        public ObservableCollection<InventTrans> SalesIssueRecords
        {
            get { return _salesIssueRecords; }
            set { SetProperty(ref _salesIssueRecords, value); }
        }

        public InventTrans SelectedSalesIssueRecord
        {
            get { return _selectedSalesIssueRecord; }
            set { SetProperty(ref _selectedSalesIssueRecord, value); }
        }
        #endregion

        #region 명령구현
        /// <summary>
        /// Reads the order's lines and earlier issues; the issue is dated today, of the type
        /// "SalesIssue" with no reason ("NA").
        /// </summary>
        private void OnLoad()
        {
            Entity = _entityService.GetSalesIssueBySalesOrderID(_salesOrderID);
            Entity.TransactionDate = DateTime.Today;
            Entity.TransactionType = _inventTransTypeCodes.ListOfCodes.FirstOrDefault(c => c.CodeName == "SalesIssue");
            Entity.InventReason = _inventTransReasonCodes.ListOfCodes.FirstOrDefault(c => c.CodeName == "NA");
            SalesIssueRecords = _entityService.GetSalesIssueRecord(_salesOrderID);
            Inventories = new ObservableCollection<Inventory>();
            SelectedSalesIssueLine = Entity.SalesIssueLine.FirstOrDefault();
            IsReadOnly = false;
        }

        /// <summary>
        /// Picks the stock of the selected line's product; each chosen lot is issued up to what is
        /// still on back order, e.g. 10 back ordered from lots of 6 and 7 gives 6 and 4.
        /// </summary>
        protected sealed override void OnNew()
        {
            var line = SelectedSalesIssueLine;
            if (line == null)
                return;

            _dialogService.ShowDialog("SalesIssueInventoryListDialog", PickParameters(line), r =>
            {
                if (r.Result != ButtonResult.OK)
                    return;
                var rest = line.BackOrderQty - Inventories.Where(i => i.SalesLineID == line.SalesLineID).Sum(i => i.IssueQty);
                foreach (var inventory in r.Parameters.GetValue<ObservableCollection<Inventory>>("result"))
                {
                    inventory.SalesLineID = line.SalesLineID;
                    inventory.IssueQty = Math.Max(0, Math.Min(rest, inventory.Qty));
                    rest -= inventory.IssueQty;
                    Inventories.Add(inventory);
                }
            });
        }

        /// <summary>
        /// Picks stock issued earlier for the selected line's product to take back in full.
        /// </summary>
        private void OnReturn()
        {
            var line = SelectedSalesIssueLine;
            if (line == null)
                return;

            var parameters = PickParameters(line);
            parameters.Add("SalesOrderID", _salesOrderID);
            _dialogService.ShowDialog("SalesIssueRecordDialog", parameters, r =>
            {
                if (r.Result != ButtonResult.OK)
                    return;
                foreach (var inventory in r.Parameters.GetValue<ObservableCollection<Inventory>>("result"))
                {
                    inventory.SalesLineID = line.SalesLineID;
                    inventory.IssueQty = -inventory.Qty;
                    Inventories.Add(inventory);
                }
            });
        }

        protected sealed override void OnDelete()
        {
            foreach (var inventory in Inventories.Where(i => i.IsSelected).ToList())
                Inventories.Remove(inventory);
        }

        /// <summary>
        /// Posts the chosen stock and reads the order again; with nothing to post nothing is done.
        /// </summary>
        protected sealed override void OnSave()
        {
            if (!Inventories.Any(i => i.IssueQty != 0))
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Information.NoChange"]);
                _dialogService.ShowDialog("InformationDialog", parameters, null);
                return;
            }
            _entityService.InsertInventTrans(Entity, Inventories, _loginUser);
            OnLoad();
        }

        private static DialogParameters PickParameters(SalesIssueLine line)
        {
            var parameters = new DialogParameters();
            parameters.Add("message", "");
            parameters.Add("mode", Mode.POP_UP_WINDOW_INVENTORY);
            parameters.Add("ProductID", line.Product.ProductID);
            parameters.Add("LotNumber", "");
            return parameters;
        }
        #endregion

        #region IDialogAware
        public event Action<IDialogResult> RequestClose;

        protected virtual void CloseDialog(string parameter)
        {
            RequestClose?.Invoke(new DialogResult(parameter?.ToLower() == "true" ? ButtonResult.OK : ButtonResult.Cancel, new DialogParameters()));
        }

        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            _salesOrderID = parameters.GetValue<int>("SalesOrderID");
        }
        #endregion
    }
}
