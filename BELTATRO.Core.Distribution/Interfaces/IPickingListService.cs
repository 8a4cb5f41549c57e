/*
 * Wraps picking lists as models looked up by SalesOrder object. It offers add and update but no
 * delete.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPickingListService
    {
        PickingList GetLatestPickingList(SalesOrder salesOrder);
        ObservableCollection<PickingList> GetPickingLists(SalesOrder salesOrder);
        int AddPickingList(PickingList pickingList, ILoginUser loginUser);
        void UpdatePickingList(PickingList pickingList, ILoginUser loginUser);
        ObservableCollection<PickingListLine> GetPickingListLines(PickingList entity);
    }
}
