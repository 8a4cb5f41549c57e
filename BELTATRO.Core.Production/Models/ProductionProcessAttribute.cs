// 생산 공정 속성
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 생산 공정 속성
    /// </summary>
    public class ProductionProcessAttribute : Classes.DomainObject
    {
    }
}
