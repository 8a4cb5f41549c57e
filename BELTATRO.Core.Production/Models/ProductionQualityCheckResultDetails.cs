// 생산 품질 검사 결과 상세
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 품질 검사 결과 상세
    /// </summary>
    public class ProductionQualityCheckResultDetails : Classes.DomainObject
    {
    }
}
