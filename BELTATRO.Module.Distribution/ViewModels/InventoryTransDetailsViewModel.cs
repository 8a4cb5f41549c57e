using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Details of an inventory transaction of any other type (purchase receipt, sales issue): shown, and deleted when asked.
    /// </summary>
    public class InventoryTransDetailsViewModel : InventTransDetailsViewModelBase
    {
        public InventoryTransDetailsViewModel(IInventTransService inventTransService, ILoginUser loginUser, IEventAggregator eventAggregator, IDialogService dialogService,
            ILocationService locationService, ILotService lotService, IInventoryService inventoryService,
            InventTransTypeCodes inventTransTypeCodes, InventTransReasonCodes inventTransReasonCodes)
            : base(null, inventTransService, loginUser, eventAggregator, dialogService, locationService, lotService, inventoryService,
                   inventTransTypeCodes, inventTransReasonCodes)
        {
        }
    }
}
