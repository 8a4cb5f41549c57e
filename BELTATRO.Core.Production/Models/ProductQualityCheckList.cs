using BELTATRO.Core.Codes;
using System.Collections.ObjectModel;

// 제품 품질 검사표
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 제품 품질 검사표: the check list a product uses for one quality check type, with the check
    /// lists of that type to choose from. Action is Add while the product has no link yet.
    /// </summary>
    public class ProductQualityCheckList : Classes.DomainObject
    {
        private int _productID;
        public int ProductID { get => _productID; set { _productID = value; OnPropertyChanged("ProductID"); } }

        private Code _qualityCheckType;
        public Code QualityCheckType { get => _qualityCheckType; set { _qualityCheckType = value; OnPropertyChanged("QualityCheckType"); } }

        private QualityCheckList _qualityCheckList;
        public QualityCheckList QualityCheckList { get => _qualityCheckList; set { _qualityCheckList = value; OnPropertyChanged("QualityCheckList"); } }

        private ObservableCollection<QualityCheckList> _qualityCheckLists = new ObservableCollection<QualityCheckList>();
        public ObservableCollection<QualityCheckList> QualityCheckLists { get => _qualityCheckLists; set { _qualityCheckLists = value; OnPropertyChanged("QualityCheckLists"); } }
    }
}
