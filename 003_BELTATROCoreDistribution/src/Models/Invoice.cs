// 세금계산서
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 세금계산서
    /// </summary>
    public class Invoice : Classes.DomainObject
    {
    }
}
