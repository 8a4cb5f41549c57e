/*
 * Models the header of one stock transaction which, per its comments, covers issue, transfer and
 * adjustment. It names the transaction type and date, the customer or vendor, the from and to
 * locations, a reason code, and optional links to a sales order and a picking list. The detail
 * rows sit in ListOfInventTransLine, which is created on first read. Each setter stores the value
 * and calls the inherited OnPropertyChanged with the property name.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

// MARS9 전용 출고, 이동, 조정
namespace BELTATRO.Core.Distribution.Models
{
    // MARS9 전용 출고, 이동, 조정
    /// <summary>
    /// 제품재고 거래 Header
    /// </summary>
    public class InventTrans : Classes.DomainObject
    {
        [Required]
        private int _inventTransID;
        public int InventTransID { get => _inventTransID; set { _inventTransID = value; OnPropertyChanged("InventTransID"); } }

        private Code _transactionType;
        public Code TransactionType { get => _transactionType; set { _transactionType = value; OnPropertyChanged("TransactionType"); } }

        private DateTime _transactionDate;
        /// <summary>
        /// TransactionDate is a DateTime value type, so an unset header reports DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime TransactionDate { get =>_transactionDate; set {_transactionDate = value; OnPropertyChanged("TransactionDate"); } }
        /// <summary>
        /// Customer and Vendor are independent references. Nothing in the class requires exactly
        /// one of them to be set.
        /// </summary>
        private Customer _customer;
        // 고객
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private Vendor _vendor;
        // 공급업체
        public Vendor Vendor { get => _vendor; set { _vendor = value; OnPropertyChanged("Vendor"); } }

        private Location _locationFrom;
        // 출발로케이션
        public Location LocationFrom { get => _locationFrom; set { _locationFrom = value; OnPropertyChanged("LocationFrom"); } }

        private Location _locationTo;
        // 도착로케이션
        public Location LocationTo { get => _locationTo; set { _locationTo = value; OnPropertyChanged("LocationTo"); } }

        private Code _inventReason;
        // 사유
        public Code InventReason { get => _inventReason; set { _inventReason = value; OnPropertyChanged("InventReason"); } }
        
        private SalesOrder _refSalesOrder;
        // 참조 수주
        public SalesOrder RefSalesOrder { get => _refSalesOrder; set { _refSalesOrder = value; OnPropertyChanged("RefSalesOrder"); } }

        private PickingList _refPickingList;
        // 참조 피킹리스트
        public PickingList RefPickingList { get => _refPickingList; set { _refPickingList = value; OnPropertyChanged("RefPickingList"); } }


        private string _description;
        // 메모
        public string Description { get => _description; set { _description = value; OnPropertyChanged("Description"); } }

        // 시트에 상세 참고를 위해 사용되는 값
        private string _productName;
        // 품목명
        public string ProductName { get => _productName; set { _productName = value; OnPropertyChanged("ProductName"); } }

        private ObservableCollection<InventTransLine> _listOfInventTransLine;
        public ObservableCollection<InventTransLine> ListOfInventTransLine 
        { 
            get
            {
                // When the field is null, reading the list creates and stores an empty collection
                // without a change notification. As a result, the getter never returns null, even
                // after null was assigned through the setter.
                if (_listOfInventTransLine == null)
                    _listOfInventTransLine = new ObservableCollection<InventTransLine>();
                return _listOfInventTransLine;
            }
            set { _listOfInventTransLine = value; OnPropertyChanged("ListOfInventTransLine"); } 
        }
    }
    
}
