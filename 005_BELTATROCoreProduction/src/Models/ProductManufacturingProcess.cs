// 제품 제조 공정
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 제품 제조 공정
    /// </summary>
    public class ProductManufacturingProcess : Classes.DomainObject
    {
    }
}
