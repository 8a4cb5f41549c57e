/*
 * A storage location with an ID, a required name and a deleted flag, each setter raising a change
 * notification with its property's name.
 */
using System.ComponentModel.DataAnnotations;

// 창고(보관 장소)
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 창고(보관 장소)
    /// </summary>
    public class Location : Classes.DomainObject
    {
        private int _locationID;
        public int LocationID { get => _locationID; set { _locationID = value; OnPropertyChanged("LocationID"); } }

        private string _locationName;
        [Required]
        public string LocationName { get => _locationName; set { _locationName = value; OnPropertyChanged("LocationName"); } }

        /// <summary>
        /// Locations fills this from the deleted_flag column; the flag marks the location rather
        /// than removing the object.
        /// </summary>
        private bool _deletedFlag;
        public bool DeletedFlag { get => _deletedFlag; set { _deletedFlag = value; OnPropertyChanged("DeletedFlag"); } }
    }
}
