/*
 * Gives the shared inventory-transaction details base the key "InventoryMovement". Everything else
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
    /// 재고 이동: a movement lowers on-hand at LocationFrom and raises it at LocationTo.
    /// </summary>
    public class InventoryMovementDetailsViewModel : InventTransDetailsViewModelBase
    {
        /// <summary>
        /// The dependencies go to the base unchanged. Only the first base argument differs from the
        /// receipt screen, which passes "InventoryReceipt", and the generic screen, which passes
        /// null.
        /// </summary>
        public InventoryMovementDetailsViewModel(IInventTransService inventTransService, ILoginUser loginUser, IEventAggregator eventAggregator, IDialogService dialogService,
            ILocationService locationService, ILotService lotService, IInventoryService inventoryService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes)
            : base("InventoryMovement", inventTransService, loginUser, eventAggregator, dialogService, locationService, lotService, inventoryService,
                   inventTransTypeCodes, inventTransReasonCodes)
        {
        }
    }
}
