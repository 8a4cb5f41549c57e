// 출하 예정 수주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 출하 예정 수주 품목
    /// </summary>
    public class SalesLineForShipping : Classes.DomainObject
    {
    }
}
