/*
 * Turns rows from the location data-access layer into Location objects, and passes inserts,
 * updates and deletes straight through to that layer. The read methods take the first table of the
 * returned DataSet and copy columns by name, so they depend on the column names the layer returns.
 * The list read fills an ObservableCollection, and the single read returns null when nothing is
 * found.
 */
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;
using System.Data;
using BELTATRO.Core.Models;


namespace BELTATRO.Module.Distribution.Services
{
    public class LocationService : ILocationService, System.ComponentModel.INotifyPropertyChanged
    {
        #region Private member variables

        /// <summary>
        /// Static, so every LocationService instance shares one data-access object, and each new
        /// instance replaces it for all the others.
        /// </summary>
        private static ILocationDAL locationDAL;
        #endregion

        #region Public member variables

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors and Destructors

        public LocationService(ILocationDAL _locationDAL)
        {
            locationDAL = _locationDAL;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets collection of locations.
        /// </summary>
        /// <returns>Collection of locations</returns>
        public ObservableCollection<Location> GetLocations(string locationName, bool chkDelete)
        {
            ObservableCollection<Location> retLocation = new ObservableCollection<Location>();
            // The name filter and the chkDelete flag go to the data layer unchanged, and any
            // filtering happens there.
            DataSet ds = locationDAL.GetLocations(locationName, chkDelete);

            // A DataSet with no tables gives back an empty collection, not null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    // Field<int> and Field<bool> throw on a DBNull value, while Field<string>
                    // gives null, so location_id and deleted_flag must never be null in the
                    // result.
                    Location location = new Location
                    {
                        LocationID = dr.Field<int>("location_id"),
                        LocationName = dr.Field<string>("location_name"),
                        DeletedFlag = dr.Field<bool>("deleted_flag"),
                    };
                    retLocation.Add(location);
                }
            }
            return retLocation;
        }

        /// <summary>
        /// Gets location based on location_id.
        /// </summary>
        /// <returns>A location object</returns>
        public Location GetLocationByID(int locationID)
        {
            // Stays null unless the query returns at least one row, so callers must check for
            // null.
            Location location = null;
            AppUser appUser = null;
            DataSet ds = locationDAL.GetLocationByID(locationID);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read, and any further rows are ignored.
                    DataRow dr = ds.Tables[0].Rows[0];
                    location = new Location();
                    location.LocationID = dr.Field<int>("location_id");
                    location.LocationName = dr.Field<string>("location_name");
                    location.DeletedFlag = dr.Field<bool>("deleted_flag");
                    // ModifiedBy is built from the modified_by and name columns, so the
                    // single-item query must return them, unlike the list query.
                    appUser = new AppUser();
                    location.ModifiedBy = appUser;
                    appUser.AppUserID = dr.Field<int>("modified_by");
                    appUser.Name = dr.Field<string>("name");
                }

            }
            return location;
        }
        /// <summary>
        /// Create a new location
        /// </summary>
        public int InsertLocation(Location location, ILoginUser loginUser)
        {
            // Returns whatever integer the data layer gives back for the insert.
            return locationDAL.InsertLocation(location, loginUser);
        }

        public int UpdateLocation(Location location, ILoginUser loginUser)
        {
            return locationDAL.UpdateLocation(location, loginUser);
        }

        public void DeleteLocation(int locationID, int appUserID)
        {
            // The appUserID is passed on so the data layer can record who made the deletion.
            locationDAL.DeleteLocation(locationID, appUserID);
        }
        #endregion



    }
}
