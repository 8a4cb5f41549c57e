/*
 * Declares lot storage: reads by name, ID or number returning a DataSet or DataTable, model-based
 * insert and update, and delete by ID alone.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ILotDAL
    {
        DataSet GetLots(string lotName);
        DataSet GetLotByID(int lotID);
        DataTable GetLotByNumber(string lotNumber);
        int InsertLot(Lot lot, ILoginUser loginUser);
        int UpdateLot(Lot lot, ILoginUser loginUser);
        void DeleteLot(int lotID);
    }
}
