// 생산 품질 검사 결과
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 품질 검사 결과
    /// </summary>
    public class ProductionQualityCheckResult : Classes.DomainObject
    {
    }
}
