// 기간별 생산 품질 결과 상세
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 기간별 생산 품질 결과 상세
    /// </summary>
    public class ProductionQualityResultDetails : Classes.DomainObject
    {
    }
}
