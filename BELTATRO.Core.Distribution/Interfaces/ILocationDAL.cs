/*
 * Declares location storage: a listing by name with a chkDelete flag, lookup by ID, model-based
 * insert and update returning an int, and delete by ID with an appUserID.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ILocationDAL
    {
        DataSet GetLocations(string locationName, bool chkDelete);
        DataSet GetLocationByID(int locationID);
        int InsertLocation(Location location, ILoginUser loginUser);
        int UpdateLocation(Location location, ILoginUser loginUser);
        void DeleteLocation(int locationID, int appUserID);
    }
}
