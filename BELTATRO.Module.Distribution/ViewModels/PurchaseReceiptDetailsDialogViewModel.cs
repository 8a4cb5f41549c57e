using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// 구매입고: the goods received against a purchase order, opened with "message",
    /// "PurchaseOrderID" and "mode". Both modes show the order's lines (ordered, back-ordered and
    /// received quantities) and the receipts so far with their lines; Mode.New also takes the
    /// quantities received now, one row per order line, location and lot, and posts them as one
    /// receipt, after which the order's status follows (received in full or not).
    /// </summary>
    public class PurchaseReceiptDetailsDialogViewModel : DetailDialogViewModelBase<PurchaseReceipt, IPurchaseReceiptService>
    {
        #region Fields
        private readonly ILoginUser _loginUser;
        private readonly IDialogService _dialogService;
        private readonly ILocationService _locationService;
        private readonly ILotService _lotService;
        private Mode _mode;
        private int _purchaseOrderID;
        private ObservableCollection<Location> _locations;
        private ObservableCollection<Lot> _lots;
        private ObservableCollection<Inventory> _inventories = new ObservableCollection<Inventory>();
        private ObservableCollection<InventTrans> _listOfInventTrans;
        private PurchaseReceiptLine _selectedPurchaseReceiptLine;
        private Inventory _selectedInventory;
        private InventTrans _selectedInventTrans;
        #endregion

        #region Constructor
        public PurchaseReceiptDetailsDialogViewModel(IPurchaseReceiptService purchaseReceiptService, ILoginUser loginUser, IDialogService dialogService,
            ILocationService locationService, ILotService lotService)
            : base(purchaseReceiptService)
        {
            _loginUser = loginUser;
            _dialogService = dialogService;
            _locationService = locationService;
            _lotService = lotService;
            AddInventoryCommand = new DelegateCommand(OnAddInventory);
            DeleteInventoryCommand = new DelegateCommand(() => Inventories.Remove(SelectedInventory));
            SaveCommand = new DelegateCommand(OnSave);
            Title = (string)Application.Current.Resources["Title.PurchaseReceipt"];
        }
        #endregion

        #region Commands
        public DelegateCommand AddInventoryCommand { get; private set; }
        public DelegateCommand DeleteInventoryCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        #endregion

        #region Properties
        public string Message { get; set; }
        public bool IsReadOnly => _mode != Mode.New;
        public ObservableCollection<Location> Locations { get => _locations; set => SetProperty(ref _locations, value); }
        public ObservableCollection<Lot> Lots { get => _lots; set => SetProperty(ref _lots, value); }
        // The quantities received now (Mode.New), one row per order line, location and lot.
        public ObservableCollection<Inventory> Inventories { get => _inventories; set => SetProperty(ref _inventories, value); }
        // The receipts posted so far; the lines of the selected one are shown beside them.
        public ObservableCollection<InventTrans> ListOfInventTrans { get => _listOfInventTrans; set => SetProperty(ref _listOfInventTrans, value); }
        public PurchaseReceiptLine SelectedPurchaseReceiptLine { get => _selectedPurchaseReceiptLine; set => SetProperty(ref _selectedPurchaseReceiptLine, value); }
        public InventTrans SelectedInventTrans { get => _selectedInventTrans; set => SetProperty(ref _selectedInventTrans, value); }

        public Inventory SelectedInventory
        {
            get => _selectedInventory;
            set { SetProperty(ref _selectedInventory, value); RaisePropertyChanged(nameof(LotNumber)); }
        }

        /// <summary>
        /// The lot number of the selected row: a known number picks that lot, a new one makes a lot
        /// with ID 0, which InsertPurchaseReceipt creates before the line is written.
        /// </summary>
        public string LotNumber
        {
            get => _selectedInventory?.Lot?.LotNumber;
            set
            {
                if (_selectedInventory == null) return;
                _selectedInventory.Lot = string.IsNullOrEmpty(value) ? null
                    : Lots.FirstOrDefault(l => l.LotNumber == value) ?? new Lot { LotNumber = value };
                RaisePropertyChanged();
            }
        }
        #endregion

        #region Methods
        private void Load()
        {
            Entity = _entityService.GetPurchaseReceiptByPurchaseOrderID(_purchaseOrderID);
            Entity.TransactionDate = DateTime.Today;
            ListOfInventTrans = _entityService.GetPurchaseReceiptRecord(_purchaseOrderID);
            Inventories = new ObservableCollection<Inventory>();
        }

        /// <summary>
        /// A new row receives the selected order line's back-ordered quantity at the first location.
        /// </summary>
        private void OnAddInventory()
        {
            if (IsReadOnly || SelectedPurchaseReceiptLine == null) return;
            var inventory = new Inventory
            {
                PurchaseOrderLineID = SelectedPurchaseReceiptLine.PurchaseOrderLineID,
                Product = SelectedPurchaseReceiptLine.Product,
                Location = Locations.FirstOrDefault(),
                ReceiptQty = SelectedPurchaseReceiptLine.BackOrderQty
            };
            Inventories.Add(inventory);
            SelectedInventory = inventory;
        }

        /// <summary>
        /// Posts the rows with a quantity (each needs a location) as one receipt, then updates the
        /// order's status from the quantities now received.
        /// </summary>
        private void OnSave()
        {
            if (IsReadOnly) return;
            var parameters = new DialogParameters();
            if (!Inventories.Any(i => i.ReceiptQty != 0) || Inventories.Any(i => i.ReceiptQty != 0 && i.Location == null))
            {
                parameters.Add("Message", (string)Application.Current.Resources["Information.IncompleteInventTransLine"]);
                _dialogService.ShowDialog("InformationDialog", parameters, null);
                return;
            }

            _entityService.InsertPurchaseReceipt(Entity, Inventories, _loginUser);
            // The update rewrites the new receipt's header, so it keeps the date it was posted with.
            var transactionDate = Entity.TransactionDate;
            Load();
            Entity.TransactionDate = transactionDate;
            _entityService.UpdatePurchaseReceipt(Entity, _loginUser);

            parameters.Add("Message", (string)Application.Current.Resources["Information.Saved"]);
            _dialogService.ShowDialog("InformationDialog", parameters, null);
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _purchaseOrderID = parameters.GetValue<int>("PurchaseOrderID");
            _mode = parameters.GetValue<Mode>("mode");
            RaisePropertyChanged(nameof(IsReadOnly));
            Locations = _locationService.GetLocations("", false);
            Lots = _lotService.GetLots("");
            Load();
        }
        #endregion
    }
}
