/*
 * Gives the shared inventory-transaction details base the key "InventoryReceipt". Everything else
 * comes from InventTransDetailsViewModelBase, and the class adds no members of its own.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// 재고 입고: a receipt raises on-hand at each line's LocationTo.
    /// </summary>
    public class InventoryReceiptDetailsViewModel : InventTransDetailsViewModelBase
    {
        /// <summary>
        /// The dependencies go to the base unchanged. Only the first base argument differs from the
        /// movement screen, which passes "InventoryMovement", and the generic screen, which passes
        /// null.
        /// </summary>
        public InventoryReceiptDetailsViewModel(IInventTransService inventTransService, ILoginUser loginUser, IEventAggregator eventAggregator, IDialogService dialogService,
            ILocationService locationService, ILotService lotService, IInventoryService inventoryService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes)
            : base("InventoryReceipt", inventTransService, loginUser, eventAggregator, dialogService, locationService, lotService, inventoryService,
                   inventTransTypeCodes, inventTransReasonCodes)
        {
        }
    }
}
