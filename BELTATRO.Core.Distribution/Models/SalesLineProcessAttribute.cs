// 수주 품목 공정 속성
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 수주 품목 공정 속성: the wood pattern, changeable label text and special notes of a sales
    /// line, for production.
    /// </summary>
    public class SalesLineProcessAttribute : Classes.DomainObject
    {
        private int _salesLineProcessAttributeID;
        public int SalesLineProcessAttributeID { get => _salesLineProcessAttributeID; set { _salesLineProcessAttributeID = value; OnPropertyChanged("SalesLineProcessAttributeID"); } }

        private SalesLine _salesLine;
        public SalesLine SalesLine { get => _salesLine; set { _salesLine = value; OnPropertyChanged("SalesLine"); } }

        private WoodPattern _woodPattern;
        public WoodPattern WoodPattern { get => _woodPattern; set { _woodPattern = value; OnPropertyChanged("WoodPattern"); } }

        private string _changeableLabelText;
        public string ChangeableLabelText { get => _changeableLabelText; set { _changeableLabelText = value; OnPropertyChanged("ChangeableLabelText"); } }

        private string _specialNotes;
        public string SpecialNotes { get => _specialNotes; set { _specialNotes = value; OnPropertyChanged("SpecialNotes"); } }
    }
}
