// 세금계산서 발행 대상 수주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 세금계산서 발행 대상 수주 품목
    /// </summary>
    public class SalesLineForInvoice : Classes.DomainObject
    {
    }
}
