// 수주 품목 공정 속성
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 수주 품목 공정 속성
    /// </summary>
    public class SalesLineProcessAttribute : Classes.DomainObject
    {
    }
}
