// 작업자
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 작업자
    /// </summary>
    public class Worker : Classes.DomainObject
    {
    }
}
