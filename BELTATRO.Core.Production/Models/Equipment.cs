// 설비
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 설비
    /// </summary>
    public class Equipment : Classes.DomainObject
    {
    }
}
