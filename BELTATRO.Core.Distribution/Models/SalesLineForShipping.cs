// 출하 예정 수주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 출하 예정 수주 품목: a sales line to ship, with its order and customer.
    /// </summary>
    public class SalesLineForShipping : SalesLine
    {
        private SalesOrder _salesOrder;
        public SalesOrder SalesOrder { get => _salesOrder; set { _salesOrder = value; OnPropertyChanged("SalesOrder"); } }
    }
}
