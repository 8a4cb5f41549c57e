// 월별 매출 실적
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 월별 매출 실적
    /// </summary>
    public class MonthlySalesResults : Classes.DomainObject
    {
    }
}
