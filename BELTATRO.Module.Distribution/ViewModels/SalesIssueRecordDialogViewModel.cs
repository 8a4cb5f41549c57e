/*
 * Lists the inventory rows that the inventory service's GetPossibleSalesIssueReturn query gives
 * for a sales order, a product and a lot filter, and passes copies of the chosen rows back through
 * the Prism dialog result. OnDialogOpened stores the mode, both IDs and the lot text without
 * running a query. The list is then filled by OnLoad and refreshed by OnLotNumberChanged. Unlike
 * the inventory-list dialog, setting SearchLotNumber does not re-query. Picked rows are copied in
 * reverse order and returned with ButtonResult.OK only when at least one is picked.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class SalesIssueRecordDialogViewModel : SelfEnableListDetailsViewModelBase<Inventory, IInventoryService>, IDialogAware
    {
        private Mode _mode;
        private string _title;
        private string _searchLotNumber;
        private int _salesOrderID;
        private int _productID;
        private ObservableCollection<Inventory> _inventoryList;
        private ObservableCollection<Inventory> _selectedInventoryList;
        private IDialogService _dialogService;
        private int _selectedIndex;

        public DelegateCommand LoadedCommand { get; private set; }
        public int ProductID 
        { 
            get 
            { 
                return _productID; 
            } 
            set 
            { 
                SetProperty(ref _productID, value); 
            } 
        }

        /// <summary>
        /// Used only as the first argument of the query in GetData.
        /// </summary>
        public int SalesOrderID 
        { 
            get 
            { 
                return _salesOrderID; 
            } 
            set 
            { 
                SetProperty(ref _salesOrderID, value); 
            } 
        }
        public ObservableCollection<Inventory> InventoryList
        {
            get
            {
                return _inventoryList;
            }
            set
            {
                SetProperty(ref _inventoryList, value);
            }
        }
        public ObservableCollection<Inventory> SelectedInventoryList
        {
            get
            {
                return _selectedInventoryList;
            }
            set
            {
                SetProperty(ref _selectedInventoryList, value);
            }
        }
        public string SearchLotNumber
        {
            get
            {
                return _searchLotNumber;
            }
            set
            {
                // Only stores and notifies; the list changes only when OnLoad or
                // OnLotNumberChanged calls GetData.
                SetProperty(ref _searchLotNumber, value);
            }
        }
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                // PropertyChanged is raised only on an actual change of index.
                if(_selectedIndex.Equals(value) == true)
                { }
                else
                {
                    _selectedIndex = value;

                    RaisePropertyChanged();
                }
            }
        }
        public string Message { get; set; }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        public SalesIssueRecordDialogViewModel(IInventoryService inventoryService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService) : base(inventoryService, loginUser, ea)
        {
            this._dialogService = dialogService;

            LoadedCommand = new DelegateCommand(OnLoad);
            _selectedIndex = 0;
        }

        protected void OnLoad()
        {
            // Data is loaded only in POP_UP_WINDOW_INVENTORY mode; in any other mode InventoryList
            // stays null until OnLotNumberChanged runs a query.
            switch(_mode)
            {
                case Mode.POP_UP_WINDOW_INVENTORY:
                    InventoryList = new ObservableCollection<Inventory>();
                    GetData();
                    break;
                
                default: break;
            }
        }

        private void GetData()
        {
            // SalesOrderID and ProductID come from OnDialogOpened and stay 0 if never set; the lot
            // text comes from the parameters or the lot field.
            InventoryList = _entityService.GetPossibleSalesIssueReturn(SalesOrderID, ProductID, SearchLotNumber);
        }

        /// <summary>
        /// Runs the query on every key event of the lot field, using whatever SearchLotNumber holds
        /// at that moment.
        /// </summary>
        public void OnLotNumberChanged(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GetData();
        }

        public void OnSelectItem(object sender, RoutedEventArgs e)
        {
            SelectedInventoryList = new ObservableCollection<Inventory>();

            foreach (var inventory in InventoryList)
            {
                if (inventory.IsSelected == true)
                {
                    // Inserting at index 0 reverses the order: ticked rows A, B, C are returned as
                    // C, B, A. Each entry is a new Inventory with only these five values copied.
                    SelectedInventoryList.Insert(0, new Inventory
                    {
                        InventoryID = inventory.InventoryID,
                        Product = inventory.Product,
                        Lot = inventory.Lot,
                        Location = inventory.Location,
                        Qty = inventory.Qty
                    });
                }
            }

            CloseDialog();
        }

        #region IDialogAware Method
        public event Action<IDialogResult> RequestClose;

        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {

        }

        protected virtual void CloseDialog()
        {
            // If nothing is ticked no close is requested and the dialog stays open; otherwise the
            // caller receives ButtonResult.OK and the copies under "result".
            if (SelectedInventoryList.Count > 0)
            {
                var result = ButtonResult.None;
                result = ButtonResult.OK;

                var parameters = new DialogParameters();

                parameters.Add("result", SelectedInventoryList);

                RequestClose?.Invoke(new DialogResult(result, parameters));
            }
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _mode = parameters.GetValue<Mode>("mode");
            // The IDs are written to the fields directly, so no PropertyChanged is raised for
            // them, and no query runs until OnLoad.
            _productID = parameters.GetValue<int>("ProductID");
            _salesOrderID = parameters.GetValue<int>("SalesOrderID");
            SearchLotNumber = parameters.GetValue<string>("LotNumber");
            // A missing lot filter is turned into an empty string, so the query receives "" rather
            // than null.
            if (SearchLotNumber == null)
                SearchLotNumber = "";
        }
        #endregion
    }
}
