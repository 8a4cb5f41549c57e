// 재고 거래 시리얼
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 재고 거래 시리얼
    /// </summary>
    public class InventTransSerial : Classes.DomainObject
    {
        private string _serial_number;
        public string Serial_number { get => _serial_number; set { _serial_number = value; OnPropertyChanged("Serial_number"); } }
    }
}
