/*
 * Opens an inventory adjustment dialog. It passes "InventoryAdjustment" to the base class, so
 * every line needs only a LocationTo, and unlike the other types a quantity of 0 is accepted.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// 재고 조정: an adjustment sets on-hand at LocationTo to the line's quantity.
    /// </summary>
    public class InventoryAdjustmentDetailsViewModel : InventTransDetailsViewModelBase
    {
        /// <summary>
        /// Only the type name is fixed here; it also picks the matching InventTransType code
        /// whenever a new transaction starts.
        /// </summary>
        public InventoryAdjustmentDetailsViewModel(IInventTransService inventTransService, ILoginUser loginUser, IEventAggregator eventAggregator, IDialogService dialogService,
            ILocationService locationService, ILotService lotService, IInventoryService inventoryService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes)
            : base("InventoryAdjustment", inventTransService, loginUser, eventAggregator, dialogService, locationService, lotService, inventoryService,
                   inventTransTypeCodes, inventTransReasonCodes)
        {
        }
    }
}
