/*
 * Opens an inventory issue dialog. With "InventoryIssue", the base class requires a LocationFrom
 * and no LocationTo on every line, and a nonzero quantity.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// 재고 출고: an issue lowers on-hand at each line's LocationFrom.
    /// </summary>
    public class InventoryIssueDetailsViewModel : InventTransDetailsViewModelBase
    {
        /// <summary>
        /// All behaviour lives in the base class; this constructor only fixes the type name, which
        /// also selects the InventTransType code for a new transaction.
        /// </summary>
        public InventoryIssueDetailsViewModel(IInventTransService inventTransService, ILoginUser loginUser, IEventAggregator eventAggregator, IDialogService dialogService,
            ILocationService locationService, ILotService lotService, IInventoryService inventoryService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes)
            : base("InventoryIssue", inventTransService, loginUser, eventAggregator, dialogService, locationService, lotService, inventoryService,
                   inventTransTypeCodes, inventTransReasonCodes)
        {
        }
    }
}
