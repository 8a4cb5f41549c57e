// 생산 자재 속성
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 자재 속성
    /// </summary>
    public class ProductionProductAttribute : Classes.DomainObject
    {
    }
}
