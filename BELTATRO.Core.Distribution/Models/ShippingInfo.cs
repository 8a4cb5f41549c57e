// 배송지
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 배송지: a consignee of a sales order; its lines point to one by ShippingInfo.
    /// </summary>
    public class ShippingInfo : Classes.DomainObject
    {
        /// <summary>
        /// ShippingInfoID is the only key, and nothing here points back to the SalesOrder that
        /// holds this entry in ShippingInfos.
        /// </summary>
        private int _shippingInfoID;
        public int ShippingInfoID { get => _shippingInfoID; set { _shippingInfoID = value; OnPropertyChanged("ShippingInfoID"); } }

        private string _consigneeName;
        public string ConsigneeName { get => _consigneeName; set { _consigneeName = value; OnPropertyChanged("ConsigneeName"); } }

        /// <summary>
        /// PostalCode, ShippingAddress, PhoneNumber and ShippingInstruction are free strings with
        /// no format check, and null and empty are accepted. Each setter calls OnPropertyChanged
        /// even for an unchanged value.
        /// </summary>
        private string _postalCode;
        public string PostalCode { get => _postalCode; set { _postalCode = value; OnPropertyChanged("PostalCode"); } }

        private string _shippingAddress;
        public string ShippingAddress { get => _shippingAddress; set { _shippingAddress = value; OnPropertyChanged("ShippingAddress"); } }

        private string _phoneNumber;
        public string PhoneNumber { get => _phoneNumber; set { _phoneNumber = value; OnPropertyChanged("PhoneNumber"); } }

        private string _shippingInstruction;
        public string ShippingInstruction { get => _shippingInstruction; set { _shippingInstruction = value; OnPropertyChanged("ShippingInstruction"); } }
    }
}
