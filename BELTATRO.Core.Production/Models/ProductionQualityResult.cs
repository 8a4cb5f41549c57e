// 기간별 생산 품질 결과
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 기간별 생산 품질 결과
    /// </summary>
    public class ProductionQualityResult : Classes.DomainObject
    {
    }
}
