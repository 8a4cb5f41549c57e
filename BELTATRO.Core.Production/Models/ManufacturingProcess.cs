// 제조 공정
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 제조 공정
    /// </summary>
    public class ManufacturingProcess : Classes.DomainObject
    {
        /// <summary>
        /// Key of the process; ProductManufacturingProcess holds a whole ManufacturingProcess
        /// object to place it on a route.
        /// </summary>
        private int _manufacturingProcessID;
        public int ManufacturingProcessID { get => _manufacturingProcessID; set { _manufacturingProcessID = value; OnPropertyChanged("ManufacturingProcessID"); } }

        /// <summary>
        /// Name of the process; setting it raises OnPropertyChanged.
        /// </summary>
        private string _manufacturingProcessName;
        public string ManufacturingProcessName { get => _manufacturingProcessName; set { _manufacturingProcessName = value; OnPropertyChanged("ManufacturingProcessName"); } }
    }
}
