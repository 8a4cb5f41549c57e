/*
 * Builds a packing slip for one sales order from its lines that still have a back-order quantity.
 * Each line's quantity comes from the latest picking list when that list covers the line. For
 * inventory-controlled items, issue rows are proposed from the order's stock. OnDialogOpened has
 * to run first: it stores the order that OnLoad, run through LoadedCommand, reads. OnSave drops
 * zero quantities and passes the rest to the inventory-transaction service in one call; it closes
 * with OK on success and otherwise shows the service's message.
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
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Packing slip of one sales order ("SalesOrder", read with its lines): the lines still on
    /// back order, with the quantity its latest picking list requests, and for an
    /// inventory-controlled product the stock it is issued from, filled location by location.
    /// Saving issues them all in one inventory transaction and completes the picking list. The
    /// order's earlier issues are listed beside it.
    /// </summary>
    public class PackingSlipDialogViewModel : SelfEnableListDetailsViewModelBase<InventTrans, IInventTransService>, IDialogAware
    {
        #region 멤버 변수
        private DelegateCommand<string> _closeDialogCommand;
        private IPickingListService _pickingListService;
        private IInventoryService _inventoryService;
        private IDialogService _dialogService;
        /// <summary>
        /// Set only by OnDialogOpened; both the load and the save read it.
        /// </summary>
        private SalesOrder _salesOrder;
        /// <summary>
        /// The latest picking list, or null. It is kept so the saved transaction can refer to it.
        /// </summary>
        private PickingList _pickingList;
        private string _title;
        /// <summary>
        /// Defaults to today and becomes the transaction date of the issue.
        /// </summary>
        private DateTime _transactionDate = DateTime.Today;
        private ObservableCollection<PackingSlipLine> _listOfPackingSlipLine;
        private PackingSlipLine _selectedPackingSlipLine;
        private ObservableCollection<InventTrans> _listOfInventTrans;
        #endregion

        #region 생성자
        public PackingSlipDialogViewModel(IInventTransService inventTransService, IPickingListService pickingListService, IInventoryService inventoryService,
            ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService) : base(inventTransService, loginUser, ea)
        {
            _pickingListService = pickingListService;
            _inventoryService = inventoryService;
            _dialogService = dialogService;
            LoadedCommand = new DelegateCommand(OnLoad);
            Title = (string)Application.Current.Resources["Title.PackingSlip"];
        }
        #endregion

        #region 명령
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public DelegateCommand LoadedCommand { get; private set; }
        #endregion

        #region 프로퍼티
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public DateTime TransactionDate
        {
            get { return _transactionDate; }
            set { SetProperty(ref _transactionDate, value); }
        }

        public ObservableCollection<PackingSlipLine> ListOfPackingSlipLine
        {
            get { return _listOfPackingSlipLine; }
            set { SetProperty(ref _listOfPackingSlipLine, value); }
        }

        public PackingSlipLine SelectedPackingSlipLine
        {
            get { return _selectedPackingSlipLine; }
            set { SetProperty(ref _selectedPackingSlipLine, value); }
        }

        /// <summary>
        /// The order's earlier issues.
        /// </summary>
        public ObservableCollection<InventTrans> ListOfInventTrans
        {
            get { return _listOfInventTrans; }
            set { SetProperty(ref _listOfInventTrans, value); }
        }
        #endregion

        #region 명령구현
        private void OnLoad()
        {
            // The order's earlier issues, listed for display beside the slip.
            ListOfInventTrans = _entityService.GetInventTransListBySalesOrder(_salesOrder);
            _pickingList = _pickingListService.GetLatestPickingList(_salesOrder);
            // The stock is read into a list once, and the loop below filters that same list for
            // each line.
            var inventories = _inventoryService.GetInventoriesBySalesOrder(_salesOrder).ToList();

            ListOfPackingSlipLine = new ObservableCollection<PackingSlipLine>();
            // Lines with a back-order quantity of 0 or less get no slip line.
            foreach (var salesLine in _salesOrder.SalesLines.Where(l => l.BackOrderQty > 0))
            {
                // The picking-list line is matched by SalesLine. With no picking list or no match
                // it is null, and the quantity falls back to the back-order quantity.
                var pickingListLine = _pickingList?.ListOfPickingListLines.FirstOrDefault(p => p.SalesLine == salesLine);
                var packingSlipLine = new PackingSlipLine
                {
                    SalesLine = salesLine,
                    PickingListLine = pickingListLine,
                    Qty = pickingListLine?.RequestedQty ?? salesLine.BackOrderQty
                };

                // The quantity is taken from the product's stock in turn, e.g. 8 from 5 at A and
                // 6 at B gives 5 from A and 3 from B.
                var rest = packingSlipLine.Qty;
                // Items that are not inventory-controlled get no stock rows.
                if (salesLine.Item.InventoryControlled)
                    foreach (var inventory in inventories.Where(i => i.Product.ProductID == salesLine.Item.ProductID))
                    {
                        // The amount is clamped at 0, so a stock row with no or negative on-hand,
                        // or one reached after the quantity is used up, gets 0. For example, rest
                        // 3 with on-hand -2 gives 0. If stock runs short, rest stays above 0 and
                        // the rows add up to less than Qty.
                        var qty = Math.Max(0, Math.Min(rest, inventory.Qty));
                        rest -= qty;
                        // Every stock row of the product gets a line, even at 0, with its on-hand
                        // kept for reference. LocationFrom and LocationTo are the same location.
                        packingSlipLine.ListOfInventTransLine.Add(new InventTransLine
                        {
                            Product = inventory.Product,
                            Lot = inventory.Lot,
                            LocationFrom = inventory.Location,
                            LocationTo = inventory.Location,
                            SalesLine = salesLine,
                            PickingListLine = pickingListLine,
                            OnHandQty = inventory.Qty,
                            Qty = qty
                        });
                    }
                ListOfPackingSlipLine.Add(packingSlipLine);
            }
            // The first line is selected, or null when no line has a back order.
            SelectedPackingSlipLine = ListOfPackingSlipLine.FirstOrDefault();
        }

        /// <summary>
        /// Issues the lines with a quantity; stock rows left at 0 are not written. A shortage of
        /// stock aborts the whole issue with the service's message.
        /// </summary>
        protected override void OnSave()
        {
            // Lines at 0 are left out; the lines kept are the same objects the grid shows.
            var lines = new ObservableCollection<PackingSlipLine>(ListOfPackingSlipLine.Where(l => l.Qty > 0));
            if (lines.Count == 0)
            {
                ShowInformation((string)Application.Current.Resources["Information.NoChange"]);
                return;
            }
            foreach (var line in lines)
                line.ListOfInventTransLine = new ObservableCollection<InventTransLine>(line.ListOfInventTransLine.Where(l => l.Qty > 0));

            var err = "";
            var inventTrans = new InventTrans { RefSalesOrder = _salesOrder, RefPickingList = _pickingList, TransactionDate = TransactionDate };
            // The service returns 0 on failure and fills err; any other result closes the dialog
            // with OK.
            if (_entityService.IssueInventTransForSalePackingSlip(inventTrans, lines, _loginUser, ref err) == 0)
                ShowInformation(err);
            else
                RequestClose?.Invoke(new DialogResult(ButtonResult.OK, new DialogParameters()));
        }

        private void ShowInformation(string message)
        {
            var parameters = new DialogParameters();
            parameters.Add("Message", message);
            _dialogService.ShowDialog("InformationDialog", parameters, null);
        }
        #endregion

        #region IDialogAware
        public event Action<IDialogResult> RequestClose;

        protected virtual void CloseDialog(string parameter)
        {
            // "true" in any letter case gives OK; anything else, or null, gives Cancel. No
            // parameters are returned either way.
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
            // Only stores the order; the lines are built later, when the view's LoadedCommand runs
            // OnLoad.
            _salesOrder = parameters.GetValue<SalesOrder>("SalesOrder");
        }
        #endregion
    }
}
