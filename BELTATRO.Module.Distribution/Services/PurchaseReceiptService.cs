/*
 * Loads purchase receipts for a purchase order and saves new or changed receipts together with
 * their inventory effects. The read methods load lookup lists (vendors, locations, lots, UOM
 * codes, currencies) once per call, then turn DAL DataSet and DataTable rows into PurchaseReceipt,
 * PurchaseReceiptLine, InventTrans and Inventory objects by matching IDs in memory.
 * InsertPurchaseReceipt writes a header and then one line for each inventory entry with a nonzero
 * receipt quantity. UpdatePurchaseReceipt applies each line's Add or Update action and posts
 * inventory changes. For an update it first posts the stored quantity negated, which
 * GetPurchaseReceiptLineByLineID supplies, and then posts the new one. Both write methods run
 * inside a TransactionScope and call Complete only after every step has returned.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Builds on ServiceBase, which supplies the getDouble helper used when mapping receipt
    /// quantities.
    /// </summary>
    public class PurchaseReceiptService : ServiceBase, IPurchaseReceiptService
    {
        private IPurchaseReceiptDAL _purchaseReceiptDAL;
        private IVendorService _vendorService;
        private IProductService _productService;
        private ILocationService _locationService;
        private ILotService _lotService;
        private IInventoryService _inventoryService;
        private IPurchaseOrderService _purchaseOrderService;
        /// <summary>
        /// These code-table objects are searched through ListOfCodes or ListOfCurrencies, either by
        /// ID when mapping rows or by CodeName when choosing a transaction type or status.
        /// </summary>
        private UOMCodes _uomCodes;
        private Currencies _currencies;
        private InventTransTypeCodes _transactionTypeCodes;
        private PurchaseStatusCodes _purchaseStatusCodes;

        /// <summary>
        /// Stores the injected DAL, services and code tables with no null checks, so a missing
        /// dependency only fails when a method first uses it.
        /// </summary>
        public PurchaseReceiptService(IPurchaseReceiptDAL purchaseReceiptDAL
                                    , IVendorService vendorService
                                    , IProductService productService
                                    , ILocationService locationService
                                    , ILotService lotService
                                    , IInventoryService inventoryService
                                    , IPurchaseOrderService purchaseOrderService
                                    , UOMCodes uomCodes
                                    , Currencies currencies
                                    , InventTransTypeCodes transactionTypeCodes
                                    , PurchaseStatusCodes purchaseStatusCodes)
        {
            _purchaseReceiptDAL = purchaseReceiptDAL;
            _vendorService = vendorService;
            _productService = productService;
            _locationService = locationService;
            _lotService = lotService;
            _inventoryService = inventoryService;
            _purchaseOrderService = purchaseOrderService;
            _uomCodes = uomCodes;
            _currencies = currencies;
            _transactionTypeCodes = transactionTypeCodes;
            _purchaseStatusCodes = purchaseStatusCodes;
        }
        /// <summary>
        /// 주문내역의 구매입고 내역을 가져온다.
        /// </summary>
        /// GetPurchaseReceiptByPurchaseOrderID
        /// <param name="purchaseOrderID"></param>
        /// <returns></returns>
        public PurchaseReceipt GetPurchaseReceiptByPurchaseOrderID(int purchaseOrderID)
        {
            // Stays null when the first result table has no rows. If there are several header
            // rows, each one replaces the previous, so the last row wins.
            PurchaseReceipt purchaseReceipt = null;
            // Loading the vendor list once lets each row resolve its vendor with an in-memory Find
            // rather than a query per row.
            ObservableCollection<Vendor> listOfVendor = _vendorService.GetVendors("", true);

            ObservableCollection<Location> listOfLocationTo = _locationService.GetLocations("", true);
            ObservableCollection<Lot> listOfLot = _lotService.GetLots("");

            // The DataSet is expected to hold the receipt header in Tables[0] and the order lines
            // in Tables[1]. Indexing throws if fewer tables come back.
            DataSet ds = _purchaseReceiptDAL.GetPurchaseReceiptByPurchaseOrderID(purchaseOrderID);
            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                purchaseReceipt = new PurchaseReceipt();
                purchaseReceipt.PurchaseOrderID = dr.Field<int>("purchase_order_id");
                purchaseReceipt.PurchaseOrderNumber = dr.Field<string>("purchase_order_number");
                // Find returns null when the row's vendor_id is not in the loaded vendor list.
                purchaseReceipt.Vendor = listOfVendor.ToList().Find(c => c.VendorID == dr.Field<int>("vendor_id"));
                purchaseReceipt.OrderedDate = dr.Field<DateTime>("ordered_date");
                // DBNull.ToString() gives an empty string, so the typed read runs only when the
                // column has a value. Otherwise InventTransID and TransactionDate keep their
                // defaults.
                if (!string.IsNullOrEmpty(dr["invent_trans_id"].ToString()))
                {
                    purchaseReceipt.InventTransID = dr.Field<int>("invent_trans_id");
                }
                if (!string.IsNullOrEmpty(dr["transaction_date"].ToString()))
                {
                    purchaseReceipt.TransactionDate = dr.Field<DateTime>("transaction_date");
                }
            }
            dt = ds.Tables[1];
            foreach (DataRow dr in dt.Rows)
            {
                //product Setting
                Product p = new Product();
                p.ProductID = dr.Field<int>("product_id");
                p.ProductNumber = dr.Field<string>("product_number");
                p.ProductName = dr.Field<string>("product_name");
                p.InventoryControlled = dr.Field<bool>("inventory_controlled");
                // The product and the line each look up the same UOM code by uom_id; Find yields
                // null if the code table lacks that ID.
                p.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"));

                PurchaseReceiptLine lineItem = new PurchaseReceiptLine();
                lineItem.PurchaseOrderLineID = dr.Field<int>("purchase_order_line_id");
                lineItem.Product = p;
                lineItem.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"));
                // Each amount column is converted through ToString and double.Parse, which follows
                // the current culture and throws FormatException on a DBNull column.
                lineItem.OrderQty = double.Parse(dr["order_qty"].ToString());
                lineItem.UnitPrice = double.Parse(dr["unit_price"].ToString());
                lineItem.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id"));
                lineItem.SupplyPrice = double.Parse(dr["supply_price"].ToString());
                lineItem.Vat = double.Parse(dr["vat"].ToString());
                lineItem.TotalPrice = double.Parse(dr["total_price"].ToString());
                lineItem.BackOrderQty = double.Parse(dr["back_order_qty"].ToString());
                lineItem.ReceiptQty = getDouble(dr["qty"]);

                // Relies on the header object created from Tables[0]; lines are appended in row
                // order.
                purchaseReceipt.PurchaseReceiptLine.Add(lineItem);

            }

            return purchaseReceipt;
        }
        /// <summary>
        /// 구매발주 나의 구매입고 내역을 가져온다.
        /// </summary>
        /// <param name="purchaseOrderID"></param>
        /// <returns></returns>
        public ObservableCollection<InventTrans> GetPurchaseReceiptRecord(int purchaseOrderID)
        {
            ObservableCollection<InventTrans> listOfInventTrans = new ObservableCollection<InventTrans>();
            ObservableCollection<InventTransLine> listOfInventTransLine = new ObservableCollection<InventTransLine>();

            ObservableCollection<Vendor> listOfVendor = _vendorService.GetVendors("", true);

            ObservableCollection<Location> listOfLocationTo = _locationService.GetLocations("", true);
            ObservableCollection<Lot> listOfLot = _lotService.GetLots("");

            // One row per inventory transaction; each iteration issues a second DAL query for that
            // transaction's lines.
            DataTable dt = _purchaseReceiptDAL.GetPurchaseReceiptRecord(purchaseOrderID);
            foreach (DataRow dr in dt.Rows)
            {
                //invent trans setting
                InventTrans inventTrans = new InventTrans();
                inventTrans.InventTransID = dr.Field<int>("invent_trans_id");
                inventTrans.TransactionDate = dr.Field<DateTime>("transaction_date");
                inventTrans.Vendor = listOfVendor.ToList().Find(c => c.VendorID == dr.Field<int>("vendor_id"));


                //invent trans line
                DataTable dt2 = _purchaseReceiptDAL.GetPurchaseReceiptLineRecord(inventTrans.InventTransID);
                // A fresh collection for each transaction keeps lines from building up across
                // transactions.
                listOfInventTransLine = new ObservableCollection<InventTransLine>();
                foreach (DataRow dr2 in dt2.Rows)
                {
                    //product Setting
                    Product p = new Product();
                    p.ProductNumber = dr2.Field<string>("product_number");
                    p.ProductName = dr2.Field<string>("product_name");
                    p.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("uom_id"));

                    InventTransLine lineItem = new InventTransLine();
                    lineItem.Product = p;
                    // location_to and lot_id are read as int?, so a null column matches no ID and
                    // Find leaves LocationTo or Lot null.
                    lineItem.LocationTo = listOfLocationTo.ToList().Find(c => c.LocationID == dr2.Field<int?>("location_to"));
                    lineItem.Lot = listOfLot.ToList().Find(c => c.LotID == dr2.Field<int?>("lot_id"));
                    lineItem.Qty = double.Parse(dr2["qty"].ToString());
                    // Lines with a negative quantity (for example -5, as posted when a receipt is
                    // reversed) get the GoodsIssue label, and all others get GoodsReceipt. This
                    // reads Application.Current, so it needs a running WPF application.
                    lineItem.Tag = lineItem.Qty < 0 ? (string)Application.Current.Resources["Option.GoodsIssue"] : (string)Application.Current.Resources["Option.GoodsReceipt"];
                    listOfInventTransLine.Add(lineItem);

                }

                inventTrans.ListOfInventTransLine = listOfInventTransLine;

                listOfInventTrans.Add(inventTrans);
            }

            return listOfInventTrans;
        }

        /// <summary>
        /// 트렌젝션 상태로 트렌젝션 처리를 한다.
        /// </summary>
        /// <param name="purchaseReceipt"></param>
        /// <param name="inventories"></param>
        /// <param name="loginUser"></param>
        /// <returns></returns>
        public int InsertPurchaseReceipt(PurchaseReceipt purchaseReceipt, ObservableCollection<Inventory> inventories, ILoginUser loginUser)
        {
            // Set look up data to domain model
            purchaseReceipt.TransactionType = _transactionTypeCodes.ListOfCodes.ToList().Find(c => c.CodeName == "PurchaseReceipt");

            int inventTransID;

            // The header and all line inserts run in one ambient transaction. If any call throws
            // before Complete, the scope is disposed without committing.
            using (var scope = new System.Transactions.TransactionScope())
            {
                // The returned header ID is stamped onto each line written below and is also the
                // method's result.
                inventTransID = _purchaseReceiptDAL.InsertPurchaseReceipt(purchaseReceipt, loginUser);

                foreach (Inventory inv in inventories)
                {
                    PurchaseReceiptLine lineItem = new PurchaseReceiptLine();
                    // Matches the inventory entry to a receipt line by PurchaseOrderLineID. The
                    // matched line is changed in place, so the caller's PurchaseReceipt is
                    // modified.
                    lineItem = purchaseReceipt.PurchaseReceiptLine.ToList().Find(c => c.PurchaseOrderLineID == inv.PurchaseOrderLineID);

                    // Entries with zero receipt quantity produce no line. Negative nonzero
                    // quantities are still written.
                    if (inv.ReceiptQty != 0)
                    {
                        Lot lot = new Lot();
                        // A LotID of 0 marks a lot that is entered but not yet stored: it is
                        // inserted and the returned ID is used. If inv.Lot is null, the ?.
                        // comparison is false and the else branch assigns a null lot.
                        if (inv.Lot?.LotID == 0)
                        {
                            lot.LotNumber = inv.Lot.LotNumber;
                            lot.LotID = _lotService.InsertLot(lot, loginUser);
                        }
                        else
                        {
                            lot = inv.Lot;
                        }

                        int purchaseReceiptLineID = 0;

                        lineItem.InventTransID = inventTransID;
                        lineItem.Lot = lot;
                        lineItem.ReceiptQty = inv.ReceiptQty;
                        lineItem.LocationTo = inv.Location;
                        purchaseReceiptLineID = _purchaseReceiptDAL.InsertPurchaseReceiptLine(lineItem, loginUser);
                    }
                }

                scope.Complete();
            }

            return inventTransID;
        }
        /// <summary>
        /// 트렌젝션 상태로 트렌젝션 처리를 한다.
        /// </summary>
        /// <param name="purchaseReceipt"></param>
        /// <param name="loginUser"></param>
        /// <returns></returns>
        public int UpdatePurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser)
        {
            int inventTransID;

            // Any line whose ReceiptQty differs from OrderQty clears this. For example, lines
            // ordered 10/received 10 and ordered 5/received 3 leave it false, so the order is not
            // marked received.
            bool isComplete = true;
            using (var scope = new System.Transactions.TransactionScope())
            {
                // Set look up data to domain model
                purchaseReceipt.TransactionType = _transactionTypeCodes.ListOfCodes.ToList().Find(c => c.CodeName == "PurchaseReceipt");

                inventTransID = _purchaseReceiptDAL.UpdatePurchaseReceipt(purchaseReceipt, loginUser);

                // A single Inventory instance is reused: its Product, Lot, Location and Qty are
                // overwritten for each Add or Update line before UpdateInventory is called.
                Inventory inventory = new Inventory();
                // 사용자가 재고에 추가한 건을 목록에서 추가할 수 있도록 신규 입고의 경우에도 목록을 체크 한다.
                foreach (PurchaseReceiptLine item in purchaseReceipt.PurchaseReceiptLine)
                {
                    // Lines with any other Action value write nothing here, but they still count
                    // in the completeness check below.
                    if (item.Action == ListAction.Add)
                    {
                        _purchaseReceiptDAL.InsertPurchaseReceiptLine(item, loginUser);

                        inventory.Product = item.Product;
                        inventory.Lot = item.Lot;
                        inventory.Location = item.LocationTo;
                        inventory.Qty = (double)item.ReceiptQty;
                        _inventoryService.UpdateInventory(inventory, loginUser);
                    }
                    else if (item.Action == ListAction.Update)
                    {
                        // The old posting is reversed before the line row is overwritten, because
                        // GetPurchaseReceiptLineByLineID reads the stored row. For example, a
                        // stored 8 is posted as -8 and then the new 6 is posted, giving a net of
                        // -2 when lot and location are unchanged.
                        Inventory outboundInv = GetPurchaseReceiptLineByLineID(item.InventTransLineID);
                        _inventoryService.UpdateInventory(outboundInv, loginUser);

                        // Only after the reversal has been posted is the stored line replaced with
                        // the edited values.
                        _purchaseReceiptDAL.UpdatePurchaseReceiptLine(item, loginUser);

                        inventory.Product = item.Product;
                        inventory.Lot = item.Lot;
                        inventory.Location = item.LocationTo;
                        inventory.Qty = (double)item.ReceiptQty;
                        _inventoryService.UpdateInventory(inventory, loginUser);
                    }

                    if (item.OrderQty != item.ReceiptQty)
                    {
                        isComplete = false;
                    }

                }
                PurchaseOrder purchaseOrder = new PurchaseOrder();
                // The purchase order is reloaded inside the scope so that only its status changes
                // before it is saved back.
                purchaseOrder = _purchaseOrderService.GetPurchaseOrderByID(purchaseReceipt.PurchaseOrderID);


                // 발주상태를 구매입고 상태로 변경
                if (isComplete)
                {
                    purchaseOrder.PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeName == "Receipt");
                }
                else
                {
                    purchaseOrder.PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeName == "NA"); ;
                }

                _purchaseOrderService.UpdatePurchaseOrder(purchaseOrder, loginUser);


                // Commits the header, line, inventory and order-status changes together.
                scope.Complete();
            }
            return inventTransID;
        }
        /// <summary>
        /// 구매입고 라인을 입고취소용 재고 데이터(수량 -1 곱함)로 가져온다.
        /// </summary>
        /// <param name="purchaseReceiptLineID"></param>
        /// <returns></returns>
        public Inventory GetPurchaseReceiptLineByLineID(int purchaseReceiptLineID)
        {
            // Returned as it is when no rows come back: no product and a default Qty. With several
            // rows, the last row's values stand.
            Inventory inventory = new Inventory();
            ObservableCollection<Location> listOfLocationTo = new ObservableCollection<Location>();
            ObservableCollection<Lot> listOfLot = new ObservableCollection<Lot>();
            listOfLocationTo = _locationService.GetLocations("", true);
            listOfLot = _lotService.GetLots("");

            DataTable dt = _purchaseReceiptDAL.GetPurchaseReceiptLineByLineID(purchaseReceiptLineID);
            foreach (DataRow dr in dt.Rows)
            {
                /* 구매입고 수정시 재고반영
                 * 구매입고 라인삭제 Event 발생했을 때 재고 목록
                 * DB에서 가져온 데이터를 가지고 재고 데이터를 만들어야 함 */

                Product p = new Product();
                p.ProductID = dr.Field<int>("product_id");
                p.ProductName = dr.Field<string>("product_name");
                p.ProductNumber = dr.Field<string>("product_number");

                // uom_id, location_to and lot_id are checked as int? first, because Field<int>
                // throws on a DBNull column. Missing ones leave the property null.
                if (dr.Field<int?>("uom_id").HasValue)
                {
                    p.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"));
                }

                inventory.Product = p;
                if (dr.Field<int?>("location_to").HasValue)
                    inventory.Location = listOfLocationTo.ToList().Find(c => c.LocationID == dr.Field<int>("location_to"));
                if (dr.Field<int?>("lot_id").HasValue)
                    inventory.Lot = listOfLot.ToList().Find(c => c.LotID == dr.Field<int>("lot_id"));

                //입고에서 트랜스테이션 상태로 저장했기 때문에 여기서는 입고취소를 하면서 Qty의 상태를 -1 이런식으로 바꾼다
                //볼륨관리된 [LOT, LOCATION, QTY] 별로 재고가 들어 있기 때문에 각각을 조회해서 빼준다.
                //가지고 있는 재고를 선택한 라인 별로 취소를 시켜주는 방식
                inventory.Qty = -1 * double.Parse(dr["qty"].ToString());
            }

            return inventory;
        }
    }
}
