// 수주 생산
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 수주 생산
    /// </summary>
    public class SalesProduction : Classes.DomainObject
    {
        /// <summary>
        /// Carries only the key of a sales production, which Conformity references and
        /// GetConformities takes as salesProductionID.
        /// </summary>
        private int _salesProductionID;
        public int SalesProductionID { get => _salesProductionID; set { _salesProductionID = value; OnPropertyChanged("SalesProductionID"); } }
    }
}
