/*
 * Drives a Prism dialog that shows the picking lists of one sales order and lets the user create
 * and save them. OnDialogOpened stores the transaction mode and sales order, and both must be set
 * before the loaded command runs. In Load mode that command fetches the lists and then refreshes
 * the lines of the current entity. New builds a list from the sales lines still on back order,
 * adding on-hand stock from the order's inventory, and Save checks the entity before adding or
 * updating it through the picking list service. Notices go through the dialog service with text
 * from application resources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;

using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Distribution.Interfaces;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Also implements IDialogAware, so the Prism dialog service drives its lifecycle through
    /// OnDialogOpened, CanCloseDialog, OnDialogClosed and the RequestClose event.
    /// </summary>
    public class PickingListDialogViewModel : SelfEnableListDetailsViewModelBase<PickingList, IPickingListService>, IDialogAware
    {
        /// <summary>
        /// Created on first read of CloseDialogCommand and reused after that.
        /// </summary>
        private DelegateCommand<string> _closeDialogCommand;

        private string _title;
        private WindowToken _token;
        private IPickingListService _pickingListService;
        private IInventoryService _inventoryService;
        private IDialogService _dialogService;

        /// <summary>
        /// Set only in OnDialogOpened; OnLoad does nothing unless this is Transaction.Load.
        /// </summary>
        private Transaction _transaction;
        /// <summary>
        /// Set only in OnDialogOpened; every lookup of picking lists and inventory is scoped to
        /// this order.
        /// </summary>
        private SalesOrder _salesOrder;

        /// <summary>
        /// Its ListOfCodes supplies the status given to new lines in OnNew.
        /// </summary>
        private PickingStatusCodes _pickingStatusCodes;
        private TransactionTypeCodes _transactionTypeCodes;

        private ObservableCollection<PickingList> _listOfPickingLists;

        public DelegateCommand<string> CloseDialogCommand =>
            _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand SelectionChangedCommand { get; private set; }

        public string Message { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public PickingStatusCodes PickingStatuses
        {
            get => _pickingStatusCodes;
            set => SetProperty(ref _pickingStatusCodes, value);
        }

        public TransactionTypeCodes TransactionTypes
        {
            get => _transactionTypeCodes;
            set => SetProperty(ref _transactionTypeCodes, value);
        }

        public ObservableCollection<PickingList> ListOfPickingLists
        {
            get => _listOfPickingLists;
            set => SetProperty(ref _listOfPickingLists, value);
        }

        /// <summary>
        /// Needs application resources at construction, since the title is read from them here.
        /// </summary>
        public PickingListDialogViewModel(IPickingListService pickingListService, IInventoryService inventoryService, ILoginUser loginUser, IEventAggregator ea,
            TransactionTypeCodes transactionTypeCodes, IDialogService dialogService, PickingStatusCodes pickingStatusCodes) : base(pickingListService, loginUser, ea)
        {
            _dialogService = dialogService;
            _pickingListService = pickingListService;
            _inventoryService = inventoryService;

            _transactionTypeCodes = transactionTypeCodes;
            _pickingStatusCodes = pickingStatusCodes;
            
            // The view invokes these commands. Selection changes reload the lines of whichever
            // entity is current.
            LoadedCommand = new DelegateCommand(OnLoad);
            SelectionChangedCommand = new DelegateCommand(OnSelectionChanged);
            
            Title = (string)System.Windows.Application.Current.Resources["Title.PickingList"];
        }

        protected void OnLoad()
        {
            // Dialogs opened in other transaction modes start with ListOfPickingLists unset.
            if (_transaction != Transaction.Load) return;

            GetPickingList();
            OnSelectionChanged();
        }

        private void GetPickingList()
        {
            // Replaces the whole collection, so bindings switch to the new instance through
            // SetProperty.
            ListOfPickingLists = _entityService.GetPickingLists(_salesOrder);
        }

        protected sealed override void OnNew()
        {
            // Only one list may be unsaved (ID 0) at a time. A new one is also refused while any
            // existing list has a status whose code name is not "Completed". Both checks assume
            // ListOfPickingLists is loaded and every Status is non-null.
            if (ListOfPickingLists.Any(p => p.PickingListID == 0))
            {
                IDialogParameters dp = new DialogParameters();
                dp.Add("Message", string.Format((string)System.Windows.Application.Current.Resources["Information.EmptyRecordAlreadyExisted"], (string)System.Windows.Application.Current.Resources["PickingList"]));
                _dialogService.ShowDialog("InformationDialog", dp, r => { });
            }
            else if (ListOfPickingLists.Any(p => !p.Status.CodeName.Equals("Completed")))
            {
                IDialogParameters dp = new DialogParameters();
                dp.Add("Message", string.Format((string)System.Windows.Application.Current.Resources["Information.IncompletedExisted"], (string)System.Windows.Application.Current.Resources["PickingList"]));
                _dialogService.ShowDialog("InformationDialog", dp, r => { });
            }
            else
            {
                // Fetched once and shared by all new lines, rather than queried once per sales
                // line.
                List<Inventory> listOfInv = _inventoryService.GetInventoriesBySalesOrder(_salesOrder).ToList();

                // Dated today and built with an empty line collection that the loop below fills.
                PickingList newEntity = new PickingList
                {
                    Action = ListAction.New,
                    TransactionDate = DateTime.Today,
                    SalesOrder = _salesOrder,
                    ListOfPickingListLines = new ObservableCollection<PickingListLine>()
                };

                // Added before its lines exist; the collection holds the same instance, so lines
                // added later show in it too.
                ListOfPickingLists.Add(newEntity);

                foreach (var sl in _salesOrder.SalesLines)
                {
                    // A sales line with no back-order quantity gets no picking line. If none
                    // qualify, the list stays empty and OnSave later refuses it.
                    if (sl.BackOrderQty > 0)
                    {
                        // Each line requests the full back-order quantity and takes status "New"
                        // (null if that code is absent). OnHandQty sums every inventory row for
                        // the product. For example, rows at A with 5 and B with 3 give 8 and the
                        // details "A: 5, B: 3".
                        PickingListLine newLine = new PickingListLine
                        {
                            Action = ListAction.New,
                            SalesLine = sl,
                            Status = PickingStatuses.ListOfCodes.ToList().Find(ps => ps.CodeName.Equals("New")),
                            RequestedQty = sl.BackOrderQty,
                            OnHandQty = listOfInv.FindAll(inv => inv.Product.ProductID == sl.Item.ProductID).Sum(i => i.Qty),
                            InventoryDetails = string.Join(", ", listOfInv.FindAll(inv => inv.Product.ProductID == sl.Item.ProductID)
                                .Select(si => string.Format("{0}: {1:0}", si.Location.LocationName, si.Qty))),
                            IsInitialized = true
                        };

                        newEntity.ListOfPickingListLines.Add(newLine);
                    }
                }

                // Marked initialized only after all lines are set.
                newEntity.IsInitialized = true;

                Entity = newEntity;
                // Opens the new list for editing; Entity now refers to it.
                IsReadOnly = false;
            }
        }

        protected sealed override void OnSave()
        {
            // A list never stored (ID 0) needs at least one line with a positive requested
            // quantity.
            if (Entity.PickingListID == 0 && !Entity.ListOfPickingListLines.Any(pl => pl.RequestedQty > 0))
            {
                IDialogParameters dp = new DialogParameters();
                dp.Add("Message", string.Format((string)System.Windows.Application.Current.Resources["Information.NoRequestedQty"], (string)System.Windows.Application.Current.Resources["PickingList"]));
                _dialogService.ShowDialog("InformationDialog", dp, r => { });
            }
            else if (Entity.PickingListID != 0 && !Entity.ListOfPickingListLines.Any(pl => pl.Action == ListAction.Modify || pl.Action == ListAction.Delete || pl.Action == ListAction.New && pl.RequestedQty > 0))
            {
                // Reached for a stored list when no line is marked Modify or Delete and no New
                // line has a positive quantity. Because && binds tighter than ||, the quantity
                // test applies only to New lines.
                IDialogParameters dp = new DialogParameters();
                dp.Add("Message", (string)System.Windows.Application.Current.Resources["Information.NoChange"]);
                _dialogService.ShowDialog("InformationDialog", dp, r => { });
            }
            else
            {
                // Cleared only when the user answers No in the confirmation below. Prism's
                // ShowDialog is modal, so the callback has run before result is read.
                bool result = true;
                // Check if picking list lines with 0 quantity are there.
                if (Entity.ListOfPickingListLines.Any(pl => pl.RequestedQty == 0))
                {
                    IDialogParameters dp = new DialogParameters();
                    dp.Add("Message", (string)System.Windows.Application.Current.Resources["Information.InformToDeleteZeroRecords"]);
                    _dialogService.ShowDialog("ConfirmationDialog", dp, r =>
                    {
                        // Any answer other than No, including closing the dialog, goes on to drop
                        // or mark the zero-quantity lines and then save.
                        if (r.Result == ButtonResult.No) result = false;
                        else
                        {
                            // Walk backwards so that RemoveAt does not shift the lines not yet
                            // visited; a forward loop would skip the line right after each removed
                            // one. A stored line of a saved list is marked Delete so that the
                            // service deletes it; a line never stored is only removed.
                            for (int ii = Entity.ListOfPickingListLines.Count - 1; ii >= 0; ii--)
                            {
                                if (Entity.ListOfPickingListLines[ii].RequestedQty == 0)
                                {
                                    if (Entity.PickingListID != 0 && Entity.ListOfPickingListLines[ii].PickingListLineID != 0)
                                        Entity.ListOfPickingListLines[ii].Action = ListAction.Delete;
                                    else
                                        Entity.ListOfPickingListLines.RemoveAt(ii);
                                }
                            }
                        }
                    });
                }

                // On a first save, the ID returned by the service is written back. Without it, a
                // second save would add the list again instead of updating it.
                if (result) if (Entity.PickingListID == 0)
                    {
                        Entity.PickingListID = _pickingListService.AddPickingList(Entity, _loginUser);
                    }
                    else
                    {
                        _pickingListService.UpdatePickingList(Entity, _loginUser);
                    }
            }
        }

        /// <summary>
        /// Reloads the current entity's lines from the service. Any unsaved edits to its old line
        /// collection are replaced.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (_entity != null)
            {
                Entity.ListOfPickingListLines = _pickingListService.GetPickingListLines(_entity);

                // Stock is re-read on every call, so the figures reflect inventory at selection
                // time.
                List<Inventory> listOfInv = _inventoryService.GetInventoriesBySalesOrder(_salesOrder).ToList();

                // Update On Hand Qty
                foreach (var pickingListLine in Entity.ListOfPickingListLines)
                {
                    // Uses the same product match and "Location: qty" format as OnNew, so new and
                    // loaded lines show the same figures.
                    pickingListLine.OnHandQty = listOfInv.FindAll(inv => inv.Product.ProductID == pickingListLine.SalesLine.Item.ProductID).Sum(i => i.Qty);
                    pickingListLine.InventoryDetails = string.Join(", ", listOfInv.FindAll(inv => inv.Product.ProductID == pickingListLine.SalesLine.Item.ProductID)
                        .Select(si => string.Format("{0}: {1:0}", si.Location.LocationName, si.Qty)));
                    pickingListLine.IsInitialized = true;
                }
            }
        }

        #region IDialogAware

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Matching ignores case: "true" gives OK, "false" gives Cancel, and null or any other text
        /// gives None. The returned parameters are always empty.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;
            IDialogParameters param = new DialogParameters();

            if (parameter?.ToLower() == "true")
            {
                result = ButtonResult.OK;
            }
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            RaiseRequestClose(new DialogResult(result, param));
        }

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            // Nothing happens if no handler is attached; the Prism dialog service attaches one
            // when it shows the dialog.
            RequestClose?.Invoke(dialogResult);
        }

        /// <summary>
        /// Closing is never blocked, even with unsaved changes.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            // Reads the transaction mode and sales order from the dialog parameters under the keys
            // "transaction" and "SalesOrder". They must be passed under these exact keys, or
            // OnLoad and OnNew have no mode or order to work with.
            _transaction = parameters.GetValue<Transaction>("transaction");

            _salesOrder = parameters.GetValue<SalesOrder>("SalesOrder");
        }
        #endregion
    }
}
