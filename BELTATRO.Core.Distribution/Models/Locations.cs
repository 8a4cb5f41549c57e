using BELTATRO.Core.Distribution.Interfaces;
using System.Collections.ObjectModel;
using System.Data;

// 창고 목록
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 창고 목록: the locations not marked deleted, read once through ILocationDAL when the list is
    /// created.
    /// </summary>
    public class Locations
    {
        public ObservableCollection<Location> ListOfLocations { get; } = new ObservableCollection<Location>();

        public Locations(ILocationDAL locationDAL)
        {
            DataSet ds = locationDAL.GetLocations("", false);
            if (ds.Tables.Count == 0) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ListOfLocations.Add(new Location { LocationID = (int)dr["location_id"], LocationName = dr["location_name"] as string, DeletedFlag = (bool)dr["deleted_flag"] });
            }
        }
    }
}
