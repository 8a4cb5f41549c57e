/*
 * Turns rows from the lot data-access layer into Lot objects, and passes inserts, updates and
 * deletes through to that layer. Each lot's type is resolved in memory against the LotTypeCodes
 * list given to the constructor, matching the lot_type_id column to a code's CodeID. GetLots and
 * GetLotByID also build a ModifiedBy user from the modified_by and name columns. GetLotByNumber
 * reads a DataTable and fills fewer fields.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace BELTATRO.Module.Distribution.Services
{
    public class LotService : ILotService, System.ComponentModel.INotifyPropertyChanged
    {
        #region Private member variables
        /// <summary>
        /// Static, so it is shared by all LotService instances, and the last constructor call
        /// decides which data-access object every instance uses.
        /// </summary>
        private static ILotDAL lotDAL;
        private LotTypeCodes _lotTypeCodes;
        #endregion

        #region Public member variables

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors and Destructors

        public LotService(ILotDAL _lotDAL, LotTypeCodes lotTypeCodes)
        {
            lotDAL = _lotDAL;
            _lotTypeCodes = lotTypeCodes;
        }


        #endregion


        #region Public Methods

        /// <summary>
        /// Gets collection of lots.
        /// </summary>
        /// <returns>Collection of lots</returns>
        public ObservableCollection<Lot> GetLots(string lotName)
        {
            ObservableCollection<Lot> retLot = new ObservableCollection<Lot>();
            DataSet ds = lotDAL.GetLots(lotName);
            AppUser appUser = null;
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    // A new AppUser is made for each row, so no two lots share the same ModifiedBy
                    // object.
                    appUser = new AppUser();
                    appUser.AppUserID = dr.Field<int>("modified_by");
                    appUser.Name = dr.Field<string>("name");

                    Lot lot = new Lot
                    {
                        LotID = dr.Field<int>("lot_id"),
                        LotNumber = dr.Field<string>("lot_number"),
                        LotType = _lotTypeCodes.ListOfCodes.ToList().Find(c=>c.CodeID== dr.Field<int>("lot_type_id")),
                        LotDescription = dr.Field<string>("lot_description"),
                        ModifiedBy = appUser
                    };
                    retLot.Add(lot);
                }
            }
            return retLot;
        }

        /// <summary>
        /// Gets lot based on lot_id.
        /// </summary>
        /// <returns>A lot object</returns>
        public Lot GetLotByID(int lotID)
        {
            Lot lot = null;
            AppUser appUser = null;

            DataSet ds = lotDAL.GetLotByID(lotID);
            if (ds.Tables.Count > 0)
            {
                // Returns null when there are no tables or no rows, and when there are several
                // rows only the first is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    lot = new Lot();
                    lot.LotID = dr.Field<int>("lot_id");
                    lot.LotNumber = dr.Field<string>("lot_number");
                    lot.LotType = _lotTypeCodes.ListOfCodes.ToList().Find(c=>c.CodeID== dr.Field<int>("lot_type_id"));
                    lot.LotDescription = dr.Field<string>("lot_description");
                    appUser = new AppUser();
                    lot.ModifiedBy = appUser;
                    appUser.AppUserID = dr.Field<int>("modified_by");
                    appUser.Name = dr.Field<string>("name");
                }

            }
            return lot;
        }

        public Lot GetLotByNumber(string lotNumber)
        {
            // Starts with an empty Lot, so a lot number with no match gives a Lot with default
            // fields, never null.
            Lot lot = new Lot();
            DataTable dt = lotDAL.GetLotByNumber(lotNumber);

            // Each row overwrites the previous one, so with several matches the last row wins.
            foreach (DataRow row in dt.Rows)
            {
                lot = new Lot();
                lot.LotID = row.Field<int>("lot_id");
                lot.LotNumber = row.Field<string>("lot_number");
                // LotType and ModifiedBy are not filled here, unlike GetLotByID.
                lot.LotDescription = row.Field<string>("lot_description");
            }
            return lot;
        }

        /// <summary>
        /// Create a new lot.
        /// </summary>
        public int InsertLot(Lot lot, ILoginUser loginUser)
        {
            // Returns the integer result of the data layer's insert.
            return lotDAL.InsertLot(lot, loginUser);
        }

        public int UpdateLot(Lot lot, ILoginUser loginUser)
        {
            return lotDAL.UpdateLot(lot, loginUser);
        }

        /// <summary>
        /// Delete lot.
        /// </summary>
        public void DeleteLot(int lotID)
        {
            // Only the lot id is passed, and no user is recorded with the deletion.
            lotDAL.DeleteLot(lotID);
        }
        #endregion
    }
}
