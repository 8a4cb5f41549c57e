// 제품 품질 검사표
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 제품 품질 검사표
    /// </summary>
    public class ProductQualityCheckList : Classes.DomainObject
    {
    }
}
