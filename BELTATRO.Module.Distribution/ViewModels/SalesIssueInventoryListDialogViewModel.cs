/*
 * Lets the user pick inventory rows for one product inside a Prism dialog and hands copies of the
 * picked rows back to the caller. OnDialogOpened reads the mode, product ID and lot filter from
 * the dialog parameters. The lot setter, OnLoad and OnLotNumberChanged each refill InventoryList
 * by querying the inventory service with the product ID and lot text. OnSelectItem gathers the
 * rows whose IsSelected flag is set, and CloseDialog returns them under the "result" key with
 * ButtonResult.OK.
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
    public class SalesIssueInventoryListDialogViewModel : SelfEnableListDetailsViewModelBase<Inventory, IInventoryService>, IDialogAware
    {
        private Mode _mode;
        private string _title;
        private string _searchProductNumber;
        private string _searchProductName;
        private string _searchLotNumber;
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
        public string SearchProductNumber
        {
            get
            {
                return _searchProductNumber;
            }
            set
            {
                // Each of the three search setters calls GetData after SetProperty whether or not
                // the value changed, so every assignment issues a fresh query.
                SetProperty(ref _searchProductNumber, value);

                GetData();
            }
        }
        public string SearchProductName
        {
            get
            {
                return _searchProductName;
            }
            set
            {
                SetProperty(ref _searchProductName, value);

                GetData();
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
                SetProperty(ref _searchLotNumber, value);

                GetData();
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
                // Raises PropertyChanged only when the index actually changes; assigning the
                // current value does nothing.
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

        /// <summary>
        /// The constructor only wires LoadedCommand and keeps the dialog service; no inventory is
        /// queried here.
        /// </summary>
        public SalesIssueInventoryListDialogViewModel(IInventoryService inventoryService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService) : base(inventoryService, loginUser, ea)
        {
            this._dialogService = dialogService;

            LoadedCommand = new DelegateCommand(OnLoad);
            _selectedIndex = 0;
        }

        protected void OnLoad()
        {
            // Only POP_UP_WINDOW_INVENTORY mode loads data; any other mode leaves InventoryList as
            // it was.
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
            // Assigns the whole collection returned by the service, so the view rebinds through
            // the InventoryList change notification instead of seeing item edits.
            InventoryList = _entityService.GetInventoriesByProductID(ProductID, SearchLotNumber);
        }

        /// <summary>
        /// Key handler for the lot field; it ignores which key was pressed and re-queries with the
        /// current SearchLotNumber.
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
                    // Insert at index 0 reverses the order: rows A, B, C ticked in list order come
                    // back as C, B, A. Each pick is a new Inventory with only these five values
                    // copied, so the returned items are separate objects from the list rows.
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
            // With no rows picked nothing is raised and the dialog stays open; with one or more,
            // the caller gets ButtonResult.OK and the collection under the "result" key.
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
            // _productID is written straight to the field, with no notification, before
            // SearchLotNumber is set, because the lot setter runs GetData and needs the product ID
            // already in place.
            Message = parameters.GetValue<string>("message");
            _mode = parameters.GetValue<Mode>("mode");
            _productID = parameters.GetValue<int>("ProductID");
            SearchLotNumber = parameters.GetValue<string>("LotNumber");
            // A null lot filter becomes an empty string; since the setter queries on each
            // assignment, a null parameter leads to two queries here.
            if (SearchLotNumber == null)
                SearchLotNumber = "";
        }
        #endregion
    }
}
