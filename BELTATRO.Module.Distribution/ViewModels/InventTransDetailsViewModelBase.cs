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
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Base of the inventory transaction dialogs (receipt, issue, movement, adjustment and the
    /// details of any other type), opened by InventTransListViewModel with "message", "mode" and
    /// "inventTransID". Mode.New starts a transaction of the dialog's type; Mode.Edit loads one
    /// read-only, where it and its lines can be deleted. A line takes its product from the product
    /// lookup, its locations and lot from the lists, and shows the on-hand quantity at its locations.
    /// Save posts the transaction through InsertInventTrans, which changes on-hand by the type.
    /// </summary>
    public abstract class InventTransDetailsViewModelBase : SelfEnableListDetailsViewModelBase<InventTrans, IInventTransService>, IDialogAware
    {
        #region Fields
        private readonly string _transactionTypeName;
        private readonly IDialogService _dialogService;
        private readonly ILocationService _locationService;
        private readonly ILotService _lotService;
        private readonly IInventoryService _inventoryService;
        private readonly InventTransTypeCodes _inventTransTypeCodes;
        private string _title;
        private ObservableCollection<Location> _locations;
        private ObservableCollection<Lot> _lots;
        private InventTransLine _selectedInventTransLine;
        #endregion

        #region Constructor
        /// <param name="transactionTypeName">CodeName of the InventTransType a new transaction gets (null: the dialog only shows).</param>
        protected InventTransDetailsViewModelBase(string transactionTypeName, IInventTransService inventTransService, ILoginUser loginUser, IEventAggregator eventAggregator,
            IDialogService dialogService, ILocationService locationService, ILotService lotService, IInventoryService inventoryService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes)
            : base(inventTransService, loginUser, eventAggregator)
        {
            _transactionTypeName = transactionTypeName;
            _dialogService = dialogService;
            _locationService = locationService;
            _lotService = lotService;
            _inventoryService = inventoryService;
            _inventTransTypeCodes = inventTransTypeCodes;
            Reasons = inventTransReasonCodes;
            ProductLookupCommand = new DelegateCommand<object>(OnProductLookup);
            DeleteInventTransCommand = new DelegateCommand(OnDeleteInventTrans);
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
            Title = (string)Application.Current.Resources["Title.InventTrans"];
        }
        #endregion

        #region Commands
        public DelegateCommand<object> ProductLookupCommand { get; private set; }
        public DelegateCommand DeleteInventTransCommand { get; private set; }
        public DelegateCommand<string> CloseDialogCommand { get; private set; }
        #endregion

        #region Properties
        public string Message { get; set; }
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public InventTransReasonCodes Reasons { get; private set; }
        public ObservableCollection<Location> Locations { get => _locations; set => SetProperty(ref _locations, value); }
        public ObservableCollection<Lot> Lots { get => _lots; set => SetProperty(ref _lots, value); }

        public InventTransLine SelectedInventTransLine
        {
            get => _selectedInventTransLine;
            set { SetProperty(ref _selectedInventTransLine, value); RaisePropertyChanged(nameof(LotNumber)); }
        }

        /// <summary>
        /// The lot number of the selected line: a known number picks that lot, a new one makes a lot
        /// with ID 0, which InsertInventTrans creates before the line is written.
        /// </summary>
        public string LotNumber
        {
            get => _selectedInventTransLine?.Lot?.LotNumber;
            set
            {
                if (_selectedInventTransLine == null) return;
                _selectedInventTransLine.Lot = string.IsNullOrEmpty(value) ? null
                    : Lots.FirstOrDefault(l => l.LotNumber == value) ?? new Lot { LotNumber = value };
                RaisePropertyChanged();
            }
        }

        // An issue takes from a location, a receipt or adjustment puts to one, a movement does both.
        private bool HasLocationFrom => _transactionTypeName == "InventoryIssue" || _transactionTypeName == "InventoryMovement";
        private bool HasLocationTo => _transactionTypeName != "InventoryIssue";
        #endregion

        #region Methods
        private void Load(int inventTransID)
        {
            Entity = _entityService.GetInventTransByID(inventTransID);
            _mode = Mode.Edit;
            IsReadOnly = true;
            IsChanged = false;
        }

        protected sealed override void OnNew()
        {
            var line = new InventTransLine();
            line.setEventHandler(OnLinePropertyChanged);
            Entity.ListOfInventTransLine.Add(line);
            SelectedInventTransLine = line;
        }

        /// <summary>
        /// Keeps the on-hand quantity at the line's locations (for its product and lot) on screen.
        /// </summary>
        private void OnLinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var line = (InventTransLine)sender;
            if (line.Product == null || !new[] { "Product", "Lot", "LocationFrom", "LocationTo" }.Contains(e.PropertyName))
                return;
            line.InventoryQtyFrom = line.LocationFrom == null ? 0 : _inventoryService.GetInventory(line.Product.ProductID, line.Lot?.LotID, line.LocationFrom.LocationID).Qty;
            line.InventoryQtyTo = line.LocationTo == null ? 0 : _inventoryService.GetInventory(line.Product.ProductID, line.Lot?.LotID, line.LocationTo.LocationID).Qty;
        }

        private void OnProductLookup(object parameter)
        {
            if (SelectedInventTransLine == null || IsReadOnly) return;

            // The lookup opens just below the control, in device-independent units.
            var control = (Control)parameter;
            Point point = PresentationSource.FromVisual(control).CompositionTarget.TransformFromDevice.Transform(control.PointToScreen(new Point(0, 0)));
            var parameters = new DialogParameters();
            parameters.Add("X", point.X);
            parameters.Add("Y", point.Y + control.ActualHeight);
            _dialogService.ShowDialog("ProductLookupDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                    SelectedInventTransLine.Product = r.Parameters.GetValue<Product>("SelectedProduct");
            });
        }

        /// <summary>
        /// A line not yet saved is only taken off the list; a saved one is deleted once confirmed.
        /// </summary>
        protected sealed override void OnDelete()
        {
            var line = SelectedInventTransLine;
            if (line == null) return;
            if (line.InventTransLineID != 0)
            {
                if (!Confirm("Question.DeletionConfirmationForSelections")) return;
                _entityService.DeleteInventTransLine(line.InventTransLineID);
            }
            Entity.ListOfInventTransLine.Remove(line);
        }

        private void OnDeleteInventTrans()
        {
            if (Entity.InventTransID == 0 || !Confirm("Question.DeletionConfirmationForSelections")) return;
            _entityService.DeleteInventTrans(Entity.InventTransID);
            CloseDialog("true");
        }

        /// <summary>
        /// Every line needs a product, a quantity and the locations its type moves. Lines take the
        /// transaction's reason; after saving, the transaction is shown as saved.
        /// </summary>
        protected sealed override void OnSave()
        {
            if (_mode != Mode.New) return;
            var lines = Entity.ListOfInventTransLine;
            if (lines.Count == 0 || lines.Any(l => l.Product == null || (l.Qty == 0 && _transactionTypeName != "InventoryAdjustment")
                                                   || (HasLocationFrom && l.LocationFrom == null) || (HasLocationTo && l.LocationTo == null)))
            {
                Inform("Information.IncompleteInventTransLine");
                return;
            }
            foreach (var line in lines)
                line.Reason = Entity.InventReason;

            Load(_entityService.InsertInventTrans(Entity, _loginUser));
            Inform("Information.Saved");
        }

        protected sealed override void OnCancel()
        {
            CloseDialog("false");
        }

        private bool Confirm(string messageKey)
        {
            var result = false;
            var parameters = new DialogParameters();
            parameters.Add("Message", (string)Application.Current.Resources[messageKey]);
            _dialogService.ShowDialog("ConfirmationDialog", parameters, r => result = r.Result == ButtonResult.OK);
            return result;
        }

        private void Inform(string messageKey)
        {
            var parameters = new DialogParameters();
            parameters.Add("Message", (string)Application.Current.Resources[messageKey]);
            _dialogService.ShowDialog("InformationDialog", parameters, null);
        }
        #endregion

        #region IDialogAware
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// "true" closes with OK, "false" with Cancel; the list reloads either way.
        /// </summary>
        private void CloseDialog(string parameter)
        {
            RequestClose?.Invoke(new DialogResult(parameter == "true" ? ButtonResult.OK : ButtonResult.Cancel));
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
            Message = parameters.GetValue<string>("message");
            Locations = _locationService.GetLocations("", false);
            Lots = _lotService.GetLots("");

            if (parameters.GetValue<Mode>("mode") == Mode.New)
            {
                _mode = Mode.New;
                Entity = new InventTrans
                {
                    TransactionType = _inventTransTypeCodes.ListOfCodes.FirstOrDefault(c => c.CodeName == _transactionTypeName),
                    TransactionDate = DateTime.Today
                };
                IsReadOnly = false;
                OnNew();
            }
            else
                Load(parameters.GetValue<int>("inventTransID"));
        }
        #endregion
    }
}
