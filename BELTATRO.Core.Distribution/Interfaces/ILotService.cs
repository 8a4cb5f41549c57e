/*
 * Mirrors ILotDAL with Lot models. Lookups by ID or number return a single Lot, and the name
 * search returns an ObservableCollection.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ILotService
    {
        ObservableCollection<Lot> GetLots(string lotName);
        Lot GetLotByID(int lotID);
        Lot GetLotByNumber(string lotNumber);
        int InsertLot(Lot lot, ILoginUser loginUser);
        int UpdateLot(Lot lot, ILoginUser loginUser);
        void DeleteLot(int lotID);
    }
}
