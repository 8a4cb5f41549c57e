// 품질 판정 값
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 품질 판정 값
    /// </summary>
    public class QualityValue : Classes.DomainObject
    {
    }
}
