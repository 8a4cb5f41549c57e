/*
 * Builds sales issue views from a sales order and records goods issued against it as inventory
 * transactions. The read methods turn DAL tables into SalesIssue, InventTrans and line objects,
 * resolving customers, locations, lots and unit codes from lists fetched at the start of each
 * call. InsertInventTrans writes a transaction header and links it to the sales order. It then,
 * for each inventory entry with a non-zero issue quantity, writes a line, links it to its sales
 * line and updates stock, all inside one TransactionScope. The header id returned by the first
 * insert must come first, because every line and link uses it.
 */
using GalaSoft.MvvmLight.Messaging;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Windows;

namespace BELTATRO.Module.Distribution.Services
{
    public class SalesIssueService : ServiceBase, ISalesIssueService
    {
        private ISalesIssueDAL _salesIssueDAL;
        private IInventTransDAL _inventTransDAL;
        private ICustomerService _customerService;
        private ILocationService _locationService;
        private IInventoryService _inventoryService;
        private ILotService _lotService;

        private UOMCodes _uomCodes;
        private InventTransTypeCodes _inventTransTypeCodes;
        private ItemTypeCodes _itemTypeCodes;

        public SalesIssueService(ISalesIssueDAL salesIssueDAL,
                                        IInventTransDAL inventTransDAL,
                                        ICustomerService customerService,
                                        ILocationService locationService,
                                        IInventoryService inventoryService,
                                        ILotService lotService,
                                        UOMCodes uomCodes,
                                        InventTransTypeCodes inventTransTypeCodes,
                                        ItemTypeCodes itemTypeCodes)
        {
            _salesIssueDAL = salesIssueDAL;
            _customerService = customerService;
            _locationService = locationService;
            _inventTransDAL = inventTransDAL;
            _inventoryService = inventoryService;
            _lotService = lotService;

            _uomCodes = uomCodes;
            _inventTransTypeCodes = inventTransTypeCodes;
            _itemTypeCodes = itemTypeCodes;
        }

        /// <summary>
        /// Table 0 holds the order header and table 1 its lines. When no table comes back, a new
        /// SalesIssue is returned without its line collection being assigned here.
        /// </summary>
        public SalesIssue GetSalesIssueBySalesOrderID(int salesOrderID)
        {
            SalesIssue salesIssue = new SalesIssue();
            ObservableCollection<Customer> customers = _customerService.GetCustomers("", false);
            ObservableCollection<Location> locations = _locationService.GetLocations("", true);

            DataSet dsSalesIssue = _salesIssueDAL.GetSalesIssueBySalesOrderID(salesOrderID);

            if (dsSalesIssue.Tables.Count > 0)
            {
                // Each header row overwrites the same fields, so if there are several rows the
                // last one wins.
                foreach (DataRow dr in dsSalesIssue.Tables[0].Rows)
                {
                    salesIssue.SalesOrderID = dr.Field<int>("sales_order_id");
                    salesIssue.SalesOrderNumber = dr.Field<string>("sales_order_number");
                    salesIssue.OrderedDate = dr.Field<DateTime>("ordered_date");
                    salesIssue.Customer = customers.ToList().Find(c => c.CustomerID == dr.Field<int>("customer_id"));
                }

                salesIssue.SalesIssueLine = new ObservableCollection<SalesIssueLine>();
                foreach (DataRow dr in dsSalesIssue.Tables[1].Rows)
                {
                    // A fresh Product is built from the line's own columns rather than looked up,
                    // so only the id, number, name and inventory-controlled flag are set.
                    Product product = new Product();
                    product.ProductID = dr.Field<int>("product_id");
                    product.ProductNumber = dr.Field<string>("product_number");
                    product.ProductName = dr.Field<string>("product_name");
                    product.InventoryControlled = dr.Field<bool>("inventory_controlled");

                    SalesIssueLine sil = new SalesIssueLine();
                    sil.SalesLineID = dr.Field<int>("sales_line_id");
                    sil.Product = product;
                    sil.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"));
                    sil.ItemType = _itemTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("item_type_id"));
                    sil.OrderQty = getDouble(dr["order_qty"]);
                    sil.BackOrderQty = getDouble(dr["back_order_qty"]);
                    sil.Qty = getDouble(dr["qty"]);

                    salesIssue.SalesIssueLine.Add(sil);
                }
            }

            return salesIssue;
        }

        /// <summary>
        /// Returns each issue transaction recorded for the order, together with its lines. The
        /// lines are fetched with a separate DAL call for each transaction inside the outer loop.
        /// </summary>
        public ObservableCollection<InventTrans> GetSalesIssueRecord(int salesOrderID)
        {
            ObservableCollection<InventTrans> transactions = new ObservableCollection<InventTrans>();
            ObservableCollection<InventTransLine> lines = new ObservableCollection<InventTransLine>();
            ObservableCollection<Customer> customers = _customerService.GetCustomers("", true);
            ObservableCollection<Location> locations = _locationService.GetLocations("", true);
            ObservableCollection<Lot> lots = _lotService.GetLots("");

            DataTable dtTrans = _salesIssueDAL.GetSalesIssueRecord(salesOrderID);
            foreach (DataRow dr in dtTrans.Rows)
            {
                InventTrans tr = new InventTrans();
                tr.InventTransID = dr.Field<int>("invent_trans_id");
                tr.TransactionDate = dr.Field<DateTime>("transaction_date");
                tr.Customer = customers.ToList().Find(c => c.CustomerID == dr.Field<int>("customer_id"));

                DataTable dtLines = _salesIssueDAL.GetSalesIssueLineRecord(tr.InventTransID);
                // A new collection for each transaction keeps the lines separate. Reusing one
                // collection would give every transaction the same accumulated lines.
                lines = new ObservableCollection<InventTransLine>();

                foreach (DataRow dr2 in dtLines.Rows)
                {
                    Product product = new Product();
                    product.ProductID = dr2.Field<int>("product_id");
                    product.ProductNumber = dr2.Field<string>("product_number");
                    product.ProductName = dr2.Field<string>("product_name");
                    product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("uom_id"));

                    InventTransLine itLines = new InventTransLine();
                    itLines.Product = product;
                    // The lot and source location ids are read as int?, so a DBNull does not throw
                    // here.
                    itLines.Lot = lots.ToList().Find(c => c.LotID == dr2.Field<int?>("lot_id"));
                    itLines.LocationFrom = locations.ToList().Find(c => c.LocationID == dr2.Field<int?>("location_from"));
                    itLines.Qty = double.Parse(dr2["qty"].ToString());
                    // The sign decides the label: a quantity of -5 gets the Option.GoodsReceipt
                    // resource text, and 3 gets Option.GoodsIssue. Zero counts as an issue. This
                    // line needs a running WPF Application so that Application.Current is set.
                    itLines.Tag = (itLines.Qty < 0) ? (string)Application.Current.Resources["Option.GoodsReceipt"] : (string)Application.Current.Resources["Option.GoodsIssue"];
                    lines.Add(itLines);
                }
                tr.ListOfInventTransLine = lines;

                transactions.Add(tr);
            }
            return transactions;
        }

        /// <summary>
        /// Records one goods issue for a sales order and returns the new transaction id. The
        /// caller's Inventory objects are changed, because each issued entry has its Qty
        /// overwritten.
        /// </summary>
        public int InsertInventTrans(SalesIssue salesIssue, ObservableCollection<Inventory> inventories, ILoginUser loginUser)
        {
            int invent_trans_id = 0;

            using (TransactionScope transactionScope = new TransactionScope())
            {
                InventTrans inventTrans = new InventTrans();
                inventTrans.TransactionType = salesIssue.TransactionType;
                inventTrans.TransactionDate = salesIssue.TransactionDate;
                inventTrans.Customer = salesIssue.Customer;
                inventTrans.InventReason = salesIssue.InventReason;
                invent_trans_id = _inventTransDAL.InsertInventTrans(inventTrans, loginUser);

                // Links the order to the new transaction, then updates the order using the
                // transaction date.
                _salesIssueDAL.InsertSalesOrderToInventTrans(salesIssue.SalesOrderID, invent_trans_id);
                _salesIssueDAL.UpdateSalesOrderBySalesIssue(salesIssue.SalesOrderID, salesIssue.TransactionDate, loginUser);

                foreach (Inventory inventory in inventories)
                {
                    double issue_qty = inventory.IssueQty;
                    // Entries with a zero issue quantity get no line, no sales line update and no
                    // inventory change.
                    if (issue_qty != 0)
                    {
                        int invent_trans_line_id = 0;
                        InventTransLine inventTransLine = new InventTransLine();
                        inventTransLine.Product = inventory.Product;
                        inventTransLine.LocationFrom = inventory.Location;
                        inventTransLine.Lot = inventory.Lot;
                        inventTransLine.Qty = inventory.IssueQty;
                        inventTransLine.Reason = salesIssue.InventReason;
                        invent_trans_line_id = _inventTransDAL.InsertInventTransLine(invent_trans_id, inventTransLine, loginUser);

                        // Each line is linked back to the sales line it serves, and that sales
                        // line is then updated with the issued quantity.
                        _salesIssueDAL.InsertSalesLineToInventTransLine(inventory.SalesLineID, invent_trans_line_id);
                        _salesIssueDAL.UpdateSalesLineBySalesIssue(inventory.SalesLineID, inventory.IssueQty, loginUser);

                        // Qty is set to the negated issue quantity before the inventory update, so
                        // issuing 4 sends a Qty of -4. The object keeps this value after the call.
                        inventory.Qty = inventory.IssueQty * -1;
                        _inventoryService.UpdateInventory(inventory, loginUser);
                    }
                }

                // If any insert or update above throws, Complete is skipped. Disposing the scope
                // then rolls back the header, links and stock changes on enlisted connections, and
                // the method throws instead of returning an id.
                transactionScope.Complete();
            }
            return invent_trans_id;
        }
    }
}
