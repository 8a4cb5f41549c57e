/*
 * Declares picking-list storage by raw IDs. Each list belongs to a sales order, each line refers
 * to a sales line, and every write carries an appUserID.
 */
using System;

using System.Data;


namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPickingListDAL
    {
        DataSet GetLatestPickingList(int salesOrderID);
        DataSet GetPickingLists(int salesOrderID);
        int InsertPickingList(int salesOrderID, DateTime transactionDate, int statusID, int appUserID);
        /// <summary>
        /// Takes the ID that InsertPickingList returns, so a list is inserted before its lines.
        /// </summary>
        int InsertPickingListLine(int pickingListID, int salesLineID, double requestedQty, int appUserID);
        void UpdatePickingList(int pickingListID, DateTime transactionDate, int statusID, int appUserID);
        void UpdatePickingListLine(int pickingListLineID, double requestedQty, int appUserID);
        void DeletePickingList(int pickingListID, int appUserID);
        void DeletePickingListLine(int pickingListLineID, int appUserID);
        DataSet GetPickingListLines(int pickingListID);
    }
}
