// 품질 검사표
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 품질 검사표
    /// </summary>
    public class QualityCheckList : Classes.DomainObject
    {
    }
}
