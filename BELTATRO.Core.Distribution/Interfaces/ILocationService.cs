/*
 * Mirrors ILocationDAL, returning Location models in place of DataSets. Insert and update return
 * an int, and delete takes a raw appUserID rather than an ILoginUser.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ILocationService
    {
        ObservableCollection<Location> GetLocations(string locationName, bool chkDelete);
        Location GetLocationByID(int locationID);
        int InsertLocation(Location location, ILoginUser loginUser);
        int UpdateLocation(Location location, ILoginUser loginUser);
        void DeleteLocation(int locationID, int appUserID);
    }
}
