/*
 * Models one detail row of a stock transaction: the product and lot moved, the from and to
 * locations, and several quantities (stock at source, stock at destination, adjustment, moved
 * quantity and on-hand). It also holds optional links to a sales line and a picking-list line.
 * InventTransID carries the header's key as a plain int. Each setter stores the value and calls
 * the inherited OnPropertyChanged with its property name. None of the quantities is derived from
 * another inside this class.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 제품재고 거래 Line
    /// </summary>
    public class InventTransLine : Classes.DomainObject
    {
        // 재고거래번호
        private int _inventTransLineID;
        /// <summary>
        /// InventTransLineID and InventTransID both default to 0 until assigned. InventTransID
        /// points to its header by integer value, not by object reference.
        /// </summary>
        public int InventTransLineID { get => _inventTransLineID; set { _inventTransLineID = value; OnPropertyChanged("InventTransLineID"); } }
        // 재고거래번호
        private int _inventTransID;
        public int InventTransID { get => _inventTransID; set { _inventTransID = value; OnPropertyChanged("InventTransID"); } }
        // 제품
        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }
        // LOT
        private Lot _lot;
        public Lot Lot { get => _lot; set { _lot = value; OnPropertyChanged("Lot"); } }   
        // 출발로케이션
        private Location _locationFrom;
        public Location LocationFrom { get => _locationFrom; set { _locationFrom = value; OnPropertyChanged("LocationFrom"); } }
        // 도착로케이션
        private Location _locationTo;
        public Location LocationTo { get => _locationTo; set { _locationTo = value; OnPropertyChanged("LocationTo"); } }

        // 재고 수량 (출발)
        private double _inventoryQtyFrom;
        /// <summary>
        /// The quantity properties are independent doubles. Setting AdjustmentQty or Qty does not
        /// update InventoryQtyFrom, InventoryQtyTo or OnHandQty, so any balance arithmetic must be
        /// done by the caller.
        /// </summary>
        public double InventoryQtyFrom { get => _inventoryQtyFrom; set { _inventoryQtyFrom = value; OnPropertyChanged("InventoryQtyFrom"); } }
        // 재고 수량(도착)
        private double _inventoryQtyTo;
        public double InventoryQtyTo { get => _inventoryQtyTo; set { _inventoryQtyTo = value; OnPropertyChanged("InventoryQtyTo"); } }
        // 재고 조정 수량
        private double _adjustmentQty;
        public double AdjustmentQty { get => _adjustmentQty; set { _adjustmentQty = value; OnPropertyChanged("AdjustmentQty"); } }

        // 수량
        private double _qty;
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }
        // 가용재고
        private double _onHandQty;
        public double OnHandQty { get => _onHandQty; set { _onHandQty = value; OnPropertyChanged("OnHandQty"); } }
        // 수주 Line
        private SalesLine _salesLine;
        public SalesLine SalesLine { get => _salesLine; set { _salesLine = value; OnPropertyChanged("SalesLine"); } }
        // pickingList Line
        private PickingListLine _pickingListLine;
        public PickingListLine PickingListLine { get => _pickingListLine; set { _pickingListLine = value; OnPropertyChanged("PickingListLine"); } }
        // 비고
        private string _description;
        public string Description { get => _description; set { _description = value; OnPropertyChanged("Description"); } }

        // 품목명
        private string _productName;
        public string ProductName { get => _productName; set { _productName = value; OnPropertyChanged("ProductName"); } }

        // 사유
        private Code _reason;
        public Code Reason { get => _reason; set { _reason = value; OnPropertyChanged("Reason"); } }
        private Vendor _vendor;
        // 공급업체
        public Vendor Vendor { get => _vendor; set { _vendor = value; OnPropertyChanged("Vendor"); } }

        /// <summary>
        /// TransactionDate and OrderDate are DateTime values that read as DateTime.MinValue until
        /// set.
        /// </summary>
        private DateTime _transactionDate;
        // 재고거래 일자
        public DateTime TransactionDate { get =>_transactionDate; set { _transactionDate = value; OnPropertyChanged("TransactionDate"); } }


        private ObservableCollection<InventTransSerial> _listOfInventTransSerial;
        /// <summary>
        /// Unlike the collection on InventTrans, this list has no lazy creation. The getter returns
        /// null until a collection is assigned, so callers must check for null before adding
        /// serials.
        /// </summary>
        public ObservableCollection<InventTransSerial> ListOfInventTransSerial { get => _listOfInventTransSerial; set { _listOfInventTransSerial = value; OnPropertyChanged("ListOfInventTransSerial"); } }

        private string _tag;
        // Tag
        public string Tag { get => _tag; set { _tag = value; OnPropertyChanged("Tag"); } }

        private DateTime _orderDate;
        public DateTime OrderDate { get => _orderDate; set { _orderDate = value; OnPropertyChanged("OrderDate"); } }
    }
}
