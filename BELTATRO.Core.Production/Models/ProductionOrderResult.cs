// 생산 실적
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 실적
    /// </summary>
    public class ProductionOrderResult : Classes.DomainObject
    {
    }
}
