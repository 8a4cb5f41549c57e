// 세금계산서 발행 대상 수주 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 세금계산서 발행 대상 수주 품목: a sales line with its order and the inventory transaction
    /// line it was issued by, if any.
    /// </summary>
    public class SalesLineForInvoice : SalesLine
    {
        private SalesOrder _salesOrder;
        public SalesOrder SalesOrder { get => _salesOrder; set { _salesOrder = value; OnPropertyChanged("SalesOrder"); } }

        private int? _inventTransLineID;
        public int? InventTransLineID { get => _inventTransLineID; set { _inventTransLineID = value; OnPropertyChanged("InventTransLineID"); } }
    }
}
