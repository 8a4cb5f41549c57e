// 품질 검사 항목
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 품질 검사 항목
    /// </summary>
    public class QualityCheckPoint : Classes.DomainObject
    {
    }
}
