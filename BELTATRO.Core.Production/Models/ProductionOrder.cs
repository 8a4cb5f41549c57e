// 생산 지시
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 지시
    /// </summary>
    public class ProductionOrder : Classes.DomainObject
    {
    }
}
