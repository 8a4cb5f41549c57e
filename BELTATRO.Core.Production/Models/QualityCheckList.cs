// 품질 검사표
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 품질 검사표
    /// </summary>
    public class QualityCheckList : Classes.DomainObject
    {
        /// <summary>
        /// Key of the check list; ProductManufacturingProcess and ProductQualityCheckList hold the
        /// object rather than this key.
        /// </summary>
        private int _qualityCheckListID;
        public int QualityCheckListID { get => _qualityCheckListID; set { _qualityCheckListID = value; OnPropertyChanged("QualityCheckListID"); } }

        /// <summary>
        /// Name of the check list; setting it raises OnPropertyChanged.
        /// </summary>
        private string _qualityCheckListName;
        public string QualityCheckListName { get => _qualityCheckListName; set { _qualityCheckListName = value; OnPropertyChanged("QualityCheckListName"); } }
    }
}
