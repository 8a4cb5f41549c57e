// 생산 자재 소요
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 자재 소요
    /// </summary>
    public class ProductionBOMConsumption : Classes.DomainObject
    {
    }
}
