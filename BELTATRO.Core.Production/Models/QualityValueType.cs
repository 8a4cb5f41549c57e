// 품질 판정 값 유형
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 품질 판정 값 유형
    /// </summary>
    public class QualityValueType : Classes.DomainObject
    {
    }
}
