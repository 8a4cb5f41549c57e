// 고객별 매출 실적
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 고객별 매출 실적
    /// </summary>
    public class CustomerSalesResults : Classes.DomainObject
    {
    }
}
