/*
 * A lot with an ID, a number, a description and a lot type, each setter raising a change
 * notification with the property's name.
 */
using BELTATRO.Core.Codes;

// 로트
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 로트
    /// </summary>
    public class Lot : Classes.DomainObject
    {
        private int _lotID;
        public int LotID { get => _lotID; set { _lotID = value; OnPropertyChanged("LotID"); } }

        private string _lotNumber;
        public string LotNumber { get => _lotNumber; set { _lotNumber = value; OnPropertyChanged("LotNumber"); } }

        private string _lotDescription;
        public string LotDescription { get => _lotDescription; set { _lotDescription = value; OnPropertyChanged("LotDescription"); } }

        /// <summary>
        /// Held as a whole Code object rather than its ID.
        /// </summary>
        private Code _lotType;
        public Code LotType { get => _lotType; set { _lotType = value; OnPropertyChanged("LotType"); } }
    }
}
