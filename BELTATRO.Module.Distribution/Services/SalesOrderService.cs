/*
 * Reads sales orders, their lines, contacts, shipping infos, attachments and invoices, plus
 * shipping and sales reports, from ISalesOrderDAL DataSets, and writes orders and invoices back.
 * Reads resolve code and currency IDs through FindCode and FindCurrency against the injected
 * lists. ReadSalesOrder and ReadCustomer accept result sets that lack optional columns.
 * AddSalesOrder and UpdateSalesOrder both recompute totals with SumTotals, write the header, then
 * call SaveChildren, which writes the child records by their Action in dependency order and then
 * settles the in-memory collections. Order saves, multi-order deletion and invoice writing each
 * run in one TransactionScope.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Production.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Maps the sales order DataSets of ISalesOrderDAL into models, resolving code IDs against the
    /// injected code lists. An order is written with its contacts, shipping infos, lines and the
    /// lines' process attributes (through the production DAL) in one transaction.
    /// </summary>
    public class SalesOrderService : ServiceBase, ISalesOrderService
    {
        #region 멤버 변수
        private ISalesOrderDAL _salesOrderDAL;
        /// <summary>
        /// Production-side DAL used only for the lines' process attributes, both when an order is
        /// read in GetSalesOrderByID and when it is saved in SaveChildren.
        /// </summary>
        private ISalesLineProcessAttributeDAL _salesLineProcessAttributeDAL;
        /// <summary>
        /// The code lists turn stored IDs into Code objects. FindCode returns null for an ID
        /// missing from its list, so a stale ID gives a null property rather than an exception.
        /// </summary>
        private SalesTypeCodes _salesTypeCodes;
        private SalesStatusCodes _salesStatusCodes;
        private CancelReasonCodes _cancelReasonCodes;
        private InvoiceStatusCodes _invoiceStatusCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;
        private DeliveryModeCodes _deliveryModeCodes;
        private ItemTypeCodes _itemTypeCodes;
        private UOMCodes _uomCodes;
        /// <summary>
        /// Currency lookup for currency_id columns; FindCurrency returns null for an ID that is not
        /// in ListOfCurrencies.
        /// </summary>
        private Currencies _currencies;
        #endregion

        #region 생성자
        /// <summary>
        /// Every list and DAL taken here must be registered in the container before this service is
        /// first resolved.
        /// </summary>
        public SalesOrderService(ISalesOrderDAL salesOrderDAL, ISalesLineProcessAttributeDAL salesLineProcessAttributeDAL,
            SalesTypeCodes salesTypeCodes, SalesStatusCodes salesStatusCodes, CancelReasonCodes cancelReasonCodes, InvoiceStatusCodes invoiceStatusCodes,
            PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes, DeliveryModeCodes deliveryModeCodes,
            ItemTypeCodes itemTypeCodes, UOMCodes uomCodes, Currencies currencies)
        {
            _salesOrderDAL = salesOrderDAL;
            _salesLineProcessAttributeDAL = salesLineProcessAttributeDAL;
            _salesTypeCodes = salesTypeCodes;
            _salesStatusCodes = salesStatusCodes;
            _cancelReasonCodes = cancelReasonCodes;
            _invoiceStatusCodes = invoiceStatusCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _paymentMethodCodes = paymentMethodCodes;
            _deliveryModeCodes = deliveryModeCodes;
            _itemTypeCodes = itemTypeCodes;
            _uomCodes = uomCodes;
            _currencies = currencies;
        }
        #endregion

        #region 조회
        /// <summary>
        /// 필터에 따른 수주 목록을 가져옵니다. Table 0 holds the customers of the page, table 1 the
        /// orders and table 2 the total and filtered row counts.
        /// </summary>
        public ObservableCollection<SalesOrder> GetSalesOrdersByFilter(uint pageNumber, uint pageRowCount, string salesOrderNumberFilter, string customerNameFilter,
            ObservableCollection<Code> salesTypeFilter, ObservableCollection<Code> salesStatusFilter, DateTime? orderedDateFromFilter, DateTime? orderedDateToFilter,
            bool? sortByDescSalesOrderNumber, bool? sortByDescCustomerName, bool? sortByDescSalesType, bool? sortByDescSalesStatus, bool? sortByDescOrderedDate,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // The code filters go to the procedure as one-column tables built by CodeTable; an
            // empty collection sends a table with no rows. The counts are passed by ref to the DAL
            // and then overwritten from table 2 below, so table 2's values are the ones returned.
            DataSet ds = _salesOrderDAL.GetSalesOrdersByFilter(pageNumber, pageRowCount, salesOrderNumberFilter, customerNameFilter,
                CodeTable(salesTypeFilter), CodeTable(salesStatusFilter), orderedDateFromFilter, orderedDateToFilter,
                sortByDescSalesOrderNumber, sortByDescCustomerName, sortByDescSalesType, sortByDescSalesStatus, sortByDescOrderedDate,
                ref numberOfTotalRows, ref numberOfFilteredRows);

            // Customers are read first so that each order can point at one of these Customer
            // objects; an order whose customer_id is not among them gets a null Customer.
            var customers = ds.Tables[0].Rows.Cast<DataRow>().Select(ReadCustomer).ToList();
            var salesOrders = new ObservableCollection<SalesOrder>(ds.Tables[1].Rows.Cast<DataRow>().Select(row => ReadSalesOrder(row, customers)));
            // ReadRowCounts reads the first row only, so table 2 must hold at least one row.
            ReadRowCounts(ds.Tables[2], ref numberOfTotalRows, ref numberOfFilteredRows);
            return salesOrders;
        }

        /// <summary>
        /// 검색어로 수주 목록을 가져옵니다 (수주 조회 창). Table 0 holds the orders with their
        /// customer name, table 1 the row counts.
        /// </summary>
        public ObservableCollection<SalesOrder> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // The DAL call here is GetCustomersBySearchText. Its table 0 carries both customer and
            // order columns, so the same rows are read twice: once as customers, and once as
            // orders that pick their customer from those.
            DataSet ds = _salesOrderDAL.GetCustomersBySearchText(pageNumber, pageRowCount, searchText);

            var customers = ds.Tables[0].Rows.Cast<DataRow>().Select(ReadCustomer).ToList();
            // Several orders of the same customer yield duplicate Customer objects; FirstOrDefault
            // gives each order the first one with that ID.
            var salesOrders = new ObservableCollection<SalesOrder>(ds.Tables[0].Rows.Cast<DataRow>().Select(row => ReadSalesOrder(row, customers)));
            ReadRowCounts(ds.Tables[1], ref numberOfTotalRows, ref numberOfFilteredRows);
            return salesOrders;
        }

        /// <summary>
        /// 수주를 가져옵니다. Tables: 0 the order, 1 its last modifier, 2 its customer, 3 the lines,
        /// 4 the contacts, 5 the shipping infos, 6 the attached files. The lines' process
        /// attributes come from the production DAL.
        /// </summary>
        public SalesOrder GetSalesOrderByID(int sasleOrderID)
        {
            DataSet ds = _salesOrderDAL.GetSalesOrderByID(sasleOrderID);
            // Only table 0 is checked for rows. For an existing order all seven tables must be
            // present, because tables 1 to 6 are indexed directly below.
            if (ds.Tables[0].Rows.Count == 0)
                return null;

            // Table 2 is expected to hold the order's customer; if its customer_id differs from
            // the order's, Customer stays null.
            var customers = ds.Tables[2].Rows.Cast<DataRow>().Select(ReadCustomer).ToList();
            SalesOrder salesOrder = ReadSalesOrder(ds.Tables[0].Rows[0], customers);

            // With several rows, the last one becomes ModifiedBy; with no rows, ModifiedBy keeps
            // whatever value the new SalesOrder has.
            foreach (DataRow row in ds.Tables[1].Rows)
                salesOrder.ModifiedBy = new AppUser { AppUserID = row.Field<int>("app_user_id"), UserAccount = row.Field<string>("user_account"), Name = row.Field<string>("name") };

            // Shipping infos are loaded before the lines because each line looks up its
            // ShippingInfo object in this collection by ID. A line with a null or unknown
            // shipping_info_id gets a null ShippingInfo.
            foreach (DataRow row in ds.Tables[5].Rows)
                salesOrder.ShippingInfos.Add(new ShippingInfo
                {
                    ShippingInfoID = row.Field<int>("shipping_info_id"),
                    ConsigneeName = row.Field<string>("consignee_name"),
                    PostalCode = row.Field<string>("postal_code"),
                    ShippingAddress = row.Field<string>("shipping_address"),
                    PhoneNumber = row.Field<string>("phone_number"),
                    ShippingInstruction = row.Field<string>("shipping_instruction"),
                    IsInitialized = true
                });

            // Lines are loaded before the process attributes, which find their SalesLine by ID.
            // The code and currency columns are read with Field<int>, so a DBNull in any of them
            // throws.
            foreach (DataRow row in ds.Tables[3].Rows)
                salesOrder.SalesLines.Add(new SalesLine
                {
                    SalesLineID = row.Field<int>("sales_line_id"),
                    SalesStatus = FindCode(_salesStatusCodes, row.Field<int>("sales_status_id")),
                    Item = new Product
                    {
                        ProductID = row.Field<int>("product_id"),
                        ProductNumber = row.Field<string>("product_number"),
                        ProductName = row.Field<string>("product_name"),
                        Standard = row.Field<string>("standard"),
                        InventoryControlled = row.Field<bool>("inventory_controlled"),
                        SerialTracked = row.Field<bool>("serial_tracked")
                    },
                    ItemType = FindCode(_itemTypeCodes, row.Field<int>("item_type_id")),
                    Qty = getDouble(row["qty"]),
                    UOM = FindCode(_uomCodes, row.Field<int>("uom_id")),
                    BackOrderQty = getDouble(row["back_order_qty"]),
                    UnitPrice = getDouble(row["unit_price"]),
                    Currency = FindCurrency(row.Field<int>("currency_id")),
                    TotalTax = getDouble(row["total_tax"]),
                    TotalPrice = getDouble(row["total_price"]),
                    ShippingInfo = salesOrder.ShippingInfos.FirstOrDefault(s => s.ShippingInfoID == row.Field<int?>("shipping_info_id")),
                    InvoiceStatus = FindCode(_invoiceStatusCodes, row.Field<int>("invoice_status_id")),
                    ExpectedShippingDate = row.Field<DateTime?>("expected_shipping_date"),
                    IsInitialized = true
                });

            // Nothing else refers to the contacts, so this table's place in the load order does
            // not matter.
            foreach (DataRow row in ds.Tables[4].Rows)
                salesOrder.SalesContacts.Add(new SalesContact
                {
                    SalesContactID = row.Field<int>("sales_contact_id"),
                    ContactPersonName = row.Field<string>("contact_person_name"),
                    Title = row.Field<string>("title"),
                    PhoneNumber = row.Field<string>("phone_number"),
                    MobileNumber = row.Field<string>("mobile_number"),
                    FaxNumber = row.Field<string>("fax_number"),
                    Email = row.Field<string>("email"),
                    IsInitialized = true
                });

            // Attachments are written one at a time by AddOrderFile and DeleteOrderFile, not by
            // SaveChildren, which never touches FileAttachList.
            foreach (DataRow row in ds.Tables[6].Rows)
                salesOrder.FileAttachList.Add(new FileAttach
                {
                    FileAttachID = row.Field<int>("file_attach_id"),
                    ReferenceTable = row.Field<string>("reference_table"),
                    ReferenceID = row.Field<int>("reference_id"),
                    FilePath = row.Field<string>("file_path"),
                    FileName = row.Field<string>("file_name"),
                    FileSize = getDouble(row["file_size"]),
                    Extension = row.Field<string>("extension")
                });

            // A second round trip, to the production DAL, by order ID. WoodPattern is created with
            // its ID only, so its other fields stay unset.
            foreach (DataRow row in _salesLineProcessAttributeDAL.GetSalesLineProcessAttributesBySalesOrderID(sasleOrderID).Tables[0].Rows)
                salesOrder.SalesLineProcessAttributes.Add(new SalesLineProcessAttribute
                {
                    SalesLineProcessAttributeID = row.Field<int>("sales_line_process_attribute_id"),
                    SalesLine = salesOrder.SalesLines.FirstOrDefault(l => l.SalesLineID == row.Field<int>("sales_line_id")),
                    WoodPattern = row.Field<int?>("wood_pattern_id") == null ? null : new WoodPattern { WoodPatternID = row.Field<int>("wood_pattern_id") },
                    ChangeableLabelText = row.Field<string>("changeable_label_text"),
                    SpecialNotes = row.Field<string>("special_notes"),
                    IsInitialized = true
                });

            // Set after every collection is filled, so the order comes back as loaded.
            salesOrder.IsInitialized = true;
            return salesOrder;
        }
        #endregion

        #region 저장
        /// <summary>
        /// 수주를 등록합니다. The order gets a new number and the status "Open", then its contacts,
        /// shipping infos, lines and process attributes are written. Returns the new order ID.
        /// </summary>
        public int AddSalesOrder(SalesOrder salesOrder, ObservableCollection<SalesLineProcessAttribute> salesLineProcessAttributes, ILoginUser LoginUser)
        {
            // Everything from number generation to the last child write runs in one scope. If any
            // step throws, Complete is not reached and the scope rolls back on dispose; the number
            // and status already set on the model in memory stay set.
            using (TransactionScope ts = new TransactionScope())
            {
                salesOrder.SalesOrderNumber = _salesOrderDAL.GenerateSalesOrderNumber();
                // First throws InvalidOperationException when no status is named "Open". The
                // status is set before SaveChildren, so new lines without a status of their own
                // take it.
                salesOrder.SalesStatus = _salesStatusCodes.ListOfCodes.First(c => c.CodeName == "Open");
                // Totals are computed before the insert, so the header carries the sum of the kept
                // lines.
                SumTotals(salesOrder);

                // The returned ID is stored on the order before SaveChildren, which passes it to
                // every child insert.
                salesOrder.SalesOrderID = _salesOrderDAL.InsertSalesOrder(salesOrder.SalesOrderNumber, salesOrder.CustomerOrderNumber, salesOrder.OriginalOrderID,
                    salesOrder.Customer.CustomerID, salesOrder.OrderedDate, salesOrder.RequestedDeliveryDate, salesOrder.SalesType.CodeID, salesOrder.SalesStatus.CodeID,
                    salesOrder.CancelReason?.CodeID, salesOrder.PaymentTerms?.CodeID, salesOrder.PaymentMethod?.CodeID, salesOrder.TotalPrice, salesOrder.TotalTax,
                    salesOrder.Currency.CurrencyID, salesOrder.Taxable, salesOrder.DeliveryMethod?.CodeID, salesOrder.ExpectedShippingDate, LoginUser.AppUserID);

                SaveChildren(salesOrder, salesLineProcessAttributes, LoginUser);
                ts.Complete();
            }
            // Read after the scope is disposed, that is after the commit.
            return salesOrder.SalesOrderID;
        }

        /// <summary>
        /// 수주를 수정합니다. The header is written in full; contacts, shipping infos, lines and
        /// process attributes are inserted, updated or deleted by their Action.
        /// </summary>
        public void UpdateSalesOrder(SalesOrder salesOrder, ObservableCollection<SalesLineProcessAttribute> salesLineProcessAttributes, ILoginUser loginUser)
        {
            using (TransactionScope ts = new TransactionScope())
            {
                // Totals are recomputed from the lines here too, so any TotalPrice or TotalTax set
                // directly on the order is overwritten.
                SumTotals(salesOrder);
                // Unlike AddSalesOrder, the order number and status are written exactly as they
                // are on the model.
                _salesOrderDAL.UpdateSalesOrder(salesOrder.SalesOrderID, salesOrder.SalesOrderNumber, salesOrder.CustomerOrderNumber, salesOrder.OriginalOrderID,
                    salesOrder.Customer.CustomerID, salesOrder.OrderedDate, salesOrder.RequestedDeliveryDate, salesOrder.SalesType.CodeID, salesOrder.SalesStatus.CodeID,
                    salesOrder.CancelReason?.CodeID, salesOrder.PaymentTerms?.CodeID, salesOrder.PaymentMethod?.CodeID, salesOrder.TotalPrice, salesOrder.TotalTax,
                    salesOrder.Currency.CurrencyID, salesOrder.Taxable, salesOrder.DeliveryMethod?.CodeID, salesOrder.ExpectedShippingDate, loginUser.AppUserID);

                SaveChildren(salesOrder, salesLineProcessAttributes, loginUser);
                ts.Complete();
            }
        }

        /// <summary>
        /// The order's totals are those of its lines that are kept.
        /// </summary>
        private static void SumTotals(SalesOrder salesOrder)
        {
            // Example: lines with TotalPrice 100 and 250 plus one marked Delete with 40 give an
            // order TotalPrice of 350. With no kept lines both totals are 0.
            var lines = salesOrder.SalesLines.Where(l => l.Action != ListAction.Delete).ToList();
            salesOrder.TotalPrice = lines.Sum(l => l.TotalPrice);
            salesOrder.TotalTax = lines.Sum(l => l.TotalTax);
        }

        /// <summary>
        /// Shipping infos are written before the lines that point to them, and lines before their
        /// process attributes. A new line has its whole quantity on back order and, without a
        /// status of its own, takes the order's and "NotInvoiced". Afterwards the written records
        /// are unchanged again and the deleted ones are gone.
        /// </summary>
        private void SaveChildren(SalesOrder salesOrder, ObservableCollection<SalesLineProcessAttribute> salesLineProcessAttributes, ILoginUser loginUser)
        {
            // Contacts and shipping infos need only the order ID. A child whose Action is none of
            // Add, Update or Delete is not written.
            foreach (var contact in salesOrder.SalesContacts)
            {
                if (contact.Action == ListAction.Add)
                    contact.SalesContactID = _salesOrderDAL.InsertSalesContact(salesOrder.SalesOrderID, contact.ContactPersonName, contact.Title, contact.PhoneNumber, contact.MobileNumber, contact.FaxNumber, contact.Email, loginUser.AppUserID);
                else if (contact.Action == ListAction.Update)
                    _salesOrderDAL.UpdateSalesContact(contact.SalesContactID, contact.ContactPersonName, contact.Title, contact.PhoneNumber, contact.MobileNumber, contact.FaxNumber, contact.Email, loginUser.AppUserID);
                else if (contact.Action == ListAction.Delete)
                    _salesOrderDAL.DeleteSalesContact(contact.SalesContactID);
            }

            foreach (var shippingInfo in salesOrder.ShippingInfos)
            {
                // The new ID is stored on the ShippingInfo object itself. The lines below hold
                // that same object by reference, so a line pointing at a just-added shipping info
                // sends its new ID.
                if (shippingInfo.Action == ListAction.Add)
                    shippingInfo.ShippingInfoID = _salesOrderDAL.InsertShippingInfo(salesOrder.SalesOrderID, shippingInfo.ConsigneeName, shippingInfo.PostalCode, shippingInfo.ShippingAddress, shippingInfo.PhoneNumber, shippingInfo.ShippingInstruction, loginUser.AppUserID);
                else if (shippingInfo.Action == ListAction.Update)
                    _salesOrderDAL.UpdateShippingInfo(shippingInfo.ShippingInfoID, shippingInfo.ConsigneeName, shippingInfo.PostalCode, shippingInfo.ShippingAddress, shippingInfo.PhoneNumber, shippingInfo.ShippingInstruction, loginUser.AppUserID);
                else if (shippingInfo.Action == ListAction.Delete)
                    _salesOrderDAL.DeleteShippingInfo(shippingInfo.ShippingInfoID);
            }

            foreach (var line in salesOrder.SalesLines)
            {
                // A line pointing at a deleted shipping info keeps none.
                int? shippingInfoID = line.ShippingInfo == null || line.ShippingInfo.Action == ListAction.Delete ? (int?)null : line.ShippingInfo.ShippingInfoID;

                // Example: a new line with Qty 10 is inserted with BackOrderQty 10, whatever
                // BackOrderQty held before.
                if (line.Action == ListAction.Add)
                {
                    line.BackOrderQty = line.Qty;
                    if (line.SalesStatus == null) line.SalesStatus = salesOrder.SalesStatus;
                    // First throws when no invoice status is named "NotInvoiced".
                    if (line.InvoiceStatus == null) line.InvoiceStatus = _invoiceStatusCodes.ListOfCodes.First(c => c.CodeName == "NotInvoiced");
                    // The new line ID is stored on the line object. The process attributes below
                    // refer to that object, so their inserts get the real line ID.
                    line.SalesLineID = _salesOrderDAL.InsertSalesLine(salesOrder.SalesOrderID, line.SalesStatus.CodeID, line.Item.ProductID, line.ItemType.CodeID, line.Qty, line.UOM.CodeID, line.BackOrderQty,
                        line.UnitPrice, line.Currency.CurrencyID, line.TotalTax, line.TotalPrice, shippingInfoID, line.InvoiceStatus.CodeID, line.ExpectedShippingDate, loginUser.AppUserID);
                }
                else if (line.Action == ListAction.Update)
                    _salesOrderDAL.UpdateSalesLine(line.SalesLineID, line.SalesStatus.CodeID, line.Item.ProductID, line.ItemType.CodeID, line.Qty, line.UOM.CodeID, line.BackOrderQty,
                        line.UnitPrice, line.Currency.CurrencyID, line.TotalTax, line.TotalPrice, shippingInfoID, line.InvoiceStatus.CodeID, line.ExpectedShippingDate, loginUser.AppUserID);
                else if (line.Action == ListAction.Delete)
                    _salesOrderDAL.DeleteSalesLine(line.SalesLineID);
            }

            // With a null attribute collection, attribute writing and settling are skipped
            // entirely; only the collection passed in is written and settled.
            if (salesLineProcessAttributes != null)
            {
                foreach (var attribute in salesLineProcessAttributes)
                {
                    // The procedure deleting a line deletes its attribute.
                    if (attribute.SalesLine.Action == ListAction.Delete)
                    {
                        // Marking the attribute Delete here makes Settle below drop it from the
                        // collection without a DAL call.
                        attribute.Action = ListAction.Delete;
                        continue;
                    }

                    // Both Add and Update dereference WoodPattern, so every kept attribute must
                    // have one.
                    if (attribute.Action == ListAction.Add)
                        attribute.SalesLineProcessAttributeID = _salesLineProcessAttributeDAL.InsertSalesLineProcessAttribute(salesOrder.SalesOrderID, attribute.SalesLine.SalesLineID,
                            attribute.WoodPattern.WoodPatternID, attribute.ChangeableLabelText, attribute.SpecialNotes, loginUser.AppUserID);
                    else if (attribute.Action == ListAction.Update)
                        _salesLineProcessAttributeDAL.UpdateSalesLineProcessAttribute(attribute.SalesLineProcessAttributeID, salesOrder.SalesOrderID, attribute.SalesLine.SalesLineID,
                            attribute.WoodPattern.WoodPatternID, attribute.ChangeableLabelText, attribute.SpecialNotes, loginUser.AppUserID);
                    else if (attribute.Action == ListAction.Delete)
                        _salesLineProcessAttributeDAL.DeleteSalesLineProcessAttribute(attribute.SalesLineProcessAttributeID);
                }
                Settle(salesLineProcessAttributes);
            }

            // Children are settled only after all writes. The attribute loop reads each line's
            // Action and the line loop reads each ShippingInfo's Action; settling earlier would
            // hide the deletes those loops depend on.
            Settle(salesOrder.SalesContacts);
            Settle(salesOrder.ShippingInfos);
            Settle(salesOrder.SalesLines);
        }

        /// <summary>
        /// Drops the deleted records from the collection and marks the rest unchanged and loaded,
        /// so that later edits mark them for update.
        /// </summary>
        private static void Settle<T>(ObservableCollection<T> records) where T : DomainObject
        {
            // ToList takes a snapshot so that items can be removed from the collection while it is
            // walked.
            foreach (var record in records.ToList())
            {
                if (record.Action == ListAction.Delete)
                    records.Remove(record);
                else
                {
                    record.ResetAction();
                    record.IsInitialized = true;
                }
            }
        }

        /// <summary>
        /// 선택된 수주를 삭제합니다. An order that already has inventory transactions is not
        /// deleted (the procedure answers 0): then nothing is deleted and 0 is returned.
        /// Otherwise the number of deleted orders is returned.
        /// </summary>
        public int DeleteSalesOrders(ObservableCollection<SalesOrder> sasleOrders)
        {
            int deleted = 0;
            using (TransactionScope ts = new TransactionScope())
            {
                // Only selected orders are deleted. With none selected the loop does nothing, the
                // empty scope commits and 0 is returned.
                foreach (var salesOrder in sasleOrders.Where(s => s.IsSelected))
                {
                    // Returning from inside the using block skips Complete, so disposing the scope
                    // rolls back the orders already deleted in this loop. Example: three orders
                    // are selected and the second answers 0, so the first deletion is undone and 0
                    // is returned.
                    if (_salesOrderDAL.DeleteSalesOrder(salesOrder.SalesOrderID) == 0)
                        return 0;
                    deleted++;
                }
                ts.Complete();
            }
            return deleted;
        }

        public int DeleteSalesOrder(SalesOrder sasleOrder)
        {
            // A single deletion without a transaction scope; the DAL's answer is passed through,
            // and 0 means the order was not deleted.
            return _salesOrderDAL.DeleteSalesOrder(sasleOrder.SalesOrderID);
        }

        /// <summary>
        /// 수주를 취소합니다. The procedure sets the status "Cancelled" unless the order already has
        /// inventory transactions.
        /// </summary>
        public QueryResult CancelOrder(SalesOrder entity, ILoginUser loginUser)
        {
            // Returns the DAL's QueryResult unchanged. The in-memory SalesStatus of entity is not
            // changed here.
            return _salesOrderDAL.CancelOrder(entity.SalesOrderID, loginUser.AppUserID);
        }

        public bool AddOrderFile(int salesOrderID, FileAttach fileAttach, ILoginUser loginUser)
        {
            // The returned ID is stored on the attachment, and any result of 0 or less is reported
            // as false.
            fileAttach.FileAttachID = _salesOrderDAL.InsertOrderFile(salesOrderID, fileAttach, loginUser.AppUserID);
            return fileAttach.FileAttachID > 0;
        }

        public void DeleteOrderFile(int salesOrderID, FileAttach fileAttach, ILoginUser loginUser)
        {
            // Only the DAL call runs here; the attachment is not removed from any order's
            // FileAttachList.
            _salesOrderDAL.DeleteOrderFile(salesOrderID, fileAttach, loginUser.AppUserID);
        }
        #endregion

        #region 세금계산서
        /// <summary>
        /// The lines of several orders, for an invoice. The order IDs go to the procedure as one
        /// comma-separated string.
        /// </summary>
        public ObservableCollection<SalesLineForInvoice> GetSalesLines(List<SalesOrder> salesOrders)
        {
            // Example: orders 12, 15 and 20 are sent as "12,15,20"; an empty list sends an empty
            // string.
            DataSet ds = _salesOrderDAL.GetSalesLines(string.Join(",", salesOrders.Select(s => s.SalesOrderID)));

            // Each line's SalesOrder is the matching object from the argument list, found by
            // sales_order_id. InventTransLineID stays null for a line with no
            // invent_trans_line_id.
            return new ObservableCollection<SalesLineForInvoice>(ds.Tables[0].Rows.Cast<DataRow>().Select(row => new SalesLineForInvoice
            {
                SalesLineID = row.Field<int>("sales_line_id"),
                SalesOrder = salesOrders.FirstOrDefault(s => s.SalesOrderID == row.Field<int>("sales_order_id")),
                SalesStatus = FindCode(_salesStatusCodes, row.Field<int>("sales_status_id")),
                Item = new Product { ProductID = row.Field<int>("product_id"), ProductNumber = row.Field<string>("product_number"), ProductName = row.Field<string>("product_name"), Standard = row.Field<string>("standard") },
                ItemType = FindCode(_itemTypeCodes, row.Field<int>("item_type_id")),
                Qty = getDouble(row["qty"]),
                UOM = FindCode(_uomCodes, row.Field<int>("uom_id")),
                BackOrderQty = getDouble(row["back_order_qty"]),
                UnitPrice = getDouble(row["unit_price"]),
                Currency = FindCurrency(row.Field<int>("currency_id")),
                TotalTax = getDouble(row["total_tax"]),
                TotalPrice = getDouble(row["total_price"]),
                InvoiceStatus = FindCode(_invoiceStatusCodes, row.Field<int>("invoice_status_id")),
                InventTransLineID = row.Field<int?>("invent_trans_line_id")
            }));
        }

        /// <summary>
        /// The invoices of one order (table 0) with the lines each covers (table 1).
        /// </summary>
        public ObservableCollection<Invoice> GetInvoices(SalesOrder salesOrder)
        {
            DataSet ds = _salesOrderDAL.GetInvoices(salesOrder.SalesOrderID);

            // Invoice type and modification reason are created as bare Codes carrying only CodeID,
            // without any code list lookup, so their names stay unset.
            var invoices = new ObservableCollection<Invoice>(ds.Tables[0].Rows.Cast<DataRow>().Select(row => new Invoice
            {
                InvoiceID = row.Field<int>("invoice_id"),
                InvoiceType = new Code { CodeID = row.Field<int>("invoice_type_id") },
                Customer = salesOrder.Customer,
                Currency = FindCurrency(row.Field<int>("currency_id")),
                DocumentNumber = row.Field<string>("document_number"),
                ConfirmNumber = row.Field<string>("confirm_number"),
                ReasonForModification = row.Field<int?>("reason_for_modification_id") == null ? null : new Code { CodeID = row.Field<int>("reason_for_modification_id") },
                IssuedDate = row.Field<DateTime>("issued_date"),
                TotalPrice = getDouble(row["total_price"]),
                TotalTax = getDouble(row["total_tax"]),
                TotalAmount = getDouble(row["total_amount"]),
                Cancelled = row.Field<bool>("cancelled_flag")
            }));

            // First throws if a line row names an invoice_id that is absent from table 0. These
            // lines carry only their IDs and the given order, not item or price details.
            foreach (DataRow row in ds.Tables[1].Rows)
                invoices.First(i => i.InvoiceID == row.Field<int>("invoice_id")).SalesLines.Add(new SalesLineForInvoice
                {
                    SalesLineID = row.Field<int>("sales_line_id"),
                    SalesOrder = salesOrder,
                    InventTransLineID = row.Field<int?>("invent_trans_line_id")
                });
            return invoices;
        }

        /// <summary>
        /// Writes the invoice, marks each of its lines and their orders "Invoiced" under the
        /// invoice's type, and cancels the invoice it replaces, if any, in one transaction.
        /// </summary>
        public void InsertInvoice(Invoice invoice, int? originalInvoiceID, ILoginUser loginUser)
        {
            // Both lookups run before the scope opens. Each First throws if its code name is
            // missing, and in that case nothing has been written.
            var invoiced = _salesStatusCodes.ListOfCodes.First(c => c.CodeName == "Invoiced");
            var lineInvoiced = _invoiceStatusCodes.ListOfCodes.First(c => c.CodeName == "Invoiced");

            using (TransactionScope ts = new TransactionScope())
            {
                invoice.InvoiceID = _salesOrderDAL.InsertInvoice(invoice.InvoiceType.CodeID, invoice.Customer.CustomerID, invoice.Currency.CurrencyID, invoice.DocumentNumber, invoice.ConfirmNumber,
                    invoice.ReasonForModification?.CodeID, invoice.IssuedDate, invoice.TotalPrice, invoice.TotalTax, invoice.TotalAmount, loginUser.AppUserID);

                // The invoice type goes to the procedure by CodeName, not by ID, so
                // invoice.InvoiceType must carry its name; a Code built by GetInvoices carries
                // only its ID.
                foreach (var line in invoice.SalesLines)
                    _salesOrderDAL.UpdateSalesLineForInvoice(invoice.InvoiceID, line.SalesLineID, line.InventTransLineID, invoiced.CodeID, invoice.InvoiceType.CodeName, lineInvoiced.CodeID, loginUser.AppUserID);

                // Distinct updates each order once even when the invoice covers several of its
                // lines. Example: lines from orders 7, 7 and 9 give two order updates, for 7 and
                // 9. Every line must have a SalesOrder.
                foreach (var salesOrderID in invoice.SalesLines.Select(l => l.SalesOrder.SalesOrderID).Distinct())
                    _salesOrderDAL.UpdateSalesOrderForInvoice(salesOrderID, invoiced.CodeID, invoice.InvoiceType.CodeName, loginUser.AppUserID);

                // The original invoice is marked cancelled only when this invoice replaces one,
                // and then inside the same transaction as the new invoice.
                if (originalInvoiceID != null)
                    _salesOrderDAL.UpdateOriginalInvoiceCancelled(originalInvoiceID, loginUser.AppUserID);

                ts.Complete();
            }
        }
        #endregion

        #region 출하, 실적
        public ObservableCollection<SalesLineForShipping> GetSalesLinesByExpectedShippingDate(DateTime expectedShippingDate)
        {
            DataSet ds = _salesOrderDAL.GetSalesLinesByExpectedShippingDate(expectedShippingDate);

            // Each row gets its own new SalesOrder and Customer objects, so two lines of the same
            // order do not share them. ShippingInfo carries only consignee name, address and
            // phone, with no ID.
            return new ObservableCollection<SalesLineForShipping>(ds.Tables[0].Rows.Cast<DataRow>().Select(row => new SalesLineForShipping
            {
                SalesLineID = row.Field<int>("sales_line_id"),
                SalesOrder = new SalesOrder
                {
                    SalesOrderID = row.Field<int>("sales_order_id"),
                    SalesOrderNumber = row.Field<string>("sales_order_number"),
                    Customer = new Customer { CustomerID = row.Field<int>("customer_id"), CustomerName = row.Field<string>("customer_name") }
                },
                Item = new Product { ProductID = row.Field<int>("product_id"), ProductNumber = row.Field<string>("product_number"), ProductName = row.Field<string>("product_name"), Standard = row.Field<string>("standard") },
                Qty = getDouble(row["qty"]),
                BackOrderQty = getDouble(row["back_order_qty"]),
                UOM = FindCode(_uomCodes, row.Field<int>("uom_id")),
                ExpectedShippingDate = row.Field<DateTime?>("expected_shipping_date"),
                ShippingInfo = new ShippingInfo { ConsigneeName = row.Field<string>("consignee_name"), ShippingAddress = row.Field<string>("shipping_address"), PhoneNumber = row.Field<string>("phone_number") }
            }));
        }

        public ObservableCollection<MonthlySalesResults> GetMonthlySalesResults(DateTime baseDate)
        {
            DataSet ds = _salesOrderDAL.GetMonthlySalesResults(baseDate);

            // One result per row, in the order the DAL returns them; year and month are read as
            // non-null ints.
            return new ObservableCollection<MonthlySalesResults>(ds.Tables[0].Rows.Cast<DataRow>().Select(row => new MonthlySalesResults
            {
                SalesYear = row.Field<int>("sales_year"),
                SalesMonth = row.Field<int>("sales_month"),
                TotalPrice = getDouble(row["total_price"])
            }));
        }

        public ObservableCollection<CustomerSalesResults> GetSalesByCustomerType(DateTime baseDate, int customerTypeID)
        {
            DataSet ds = _salesOrderDAL.GetSalesByCustomerType(baseDate, customerTypeID);

            // Each row becomes a bare Customer with only ID and name, plus that customer's total.
            return new ObservableCollection<CustomerSalesResults>(ds.Tables[0].Rows.Cast<DataRow>().Select(row => new CustomerSalesResults
            {
                Customer = new Customer { CustomerID = row.Field<int>("customer_id"), CustomerName = row.Field<string>("customer_name") },
                TotalPrice = getDouble(row["total_price"])
            }));
        }
        #endregion

        #region 도움 메소드
        /// <summary>
        /// A code filter as a table of the dbo.Codes type: one column ID, one row per chosen code.
        /// </summary>
        private static DataTable CodeTable(ObservableCollection<Code> codes)
        {
            // Example: codes 3 and 5 give a table with two rows, 3 and 5. A null collection throws
            // at the foreach.
            var table = new DataTable();
            table.Columns.Add(new DataColumn("ID", typeof(int)));
            foreach (var code in codes)
                table.Rows.Add(code.CodeID);
            return table;
        }

        private static Customer ReadCustomer(DataRow row)
        {
            // Account and description are optional, so the same reader serves the list, search and
            // detail results; a missing column gives null.
            return new Customer
            {
                CustomerID = row.Field<int>("customer_id"),
                CustomerName = row.Field<string>("customer_name"),
                CustomerAccount = row.Table.Columns.Contains("customer_account") ? row.Field<string>("customer_account") : null,
                CustomerDescription = row.Table.Columns.Contains("customer_description") ? row.Field<string>("customer_description") : null
            };
        }

        /// <summary>
        /// The order header; the search result carries fewer columns than the others, and those it
        /// lacks stay unset.
        /// </summary>
        private SalesOrder ReadSalesOrder(DataRow row, List<Customer> customers)
        {
            // id and date give null both for a missing column and for DBNull, and FindCode maps a
            // null ID to a null Code; Taxable is false when its column is missing. The columns
            // read directly must exist in every result: sales_order_id, sales_order_number,
            // customer_order_number, customer_id, ordered_date, total_price, total_tax,
            // currency_id and modified_date.
            Func<string, int?> id = column => row.Table.Columns.Contains(column) ? row.Field<int?>(column) : null;
            Func<string, DateTime?> date = column => row.Table.Columns.Contains(column) ? row.Field<DateTime?>(column) : null;

            return new SalesOrder
            {
                SalesOrderID = row.Field<int>("sales_order_id"),
                SalesOrderNumber = row.Field<string>("sales_order_number"),
                CustomerOrderNumber = row.Field<string>("customer_order_number"),
                OriginalOrderID = id("original_order_id"),
                Customer = customers.FirstOrDefault(c => c.CustomerID == row.Field<int>("customer_id")),
                OrderedDate = row.Field<DateTime>("ordered_date"),
                RequestedDeliveryDate = date("requested_delivery_date"),
                SalesType = FindCode(_salesTypeCodes, id("sales_type_id")),
                SalesStatus = FindCode(_salesStatusCodes, id("sales_status_id")),
                CancelReason = FindCode(_cancelReasonCodes, id("cancel_reason_id")),
                PaymentTerms = FindCode(_paymentTermsCodes, id("payment_terms_id")),
                PaymentMethod = FindCode(_paymentMethodCodes, id("payment_method_id")),
                Taxable = row.Table.Columns.Contains("taxable") && row.Field<bool>("taxable"),
                TotalPrice = getDouble(row["total_price"]),
                TotalTax = getDouble(row["total_tax"]),
                Currency = FindCurrency(row.Field<int>("currency_id")),
                DeliveryMethod = FindCode(_deliveryModeCodes, id("delivery_method_id")),
                ExpectedShippingDate = date("expected_shipping_date"),
                DeliveredDate = date("delivered_date"),
                ModifiedDate = row.Field<DateTime>("modified_date")
            };
        }

        private static void ReadRowCounts(DataTable table, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // Only the first row is read, so an empty table throws. The cast to uint is unchecked,
            // so a negative count would wrap; for example -1 becomes 4294967295.
            numberOfTotalRows = (uint)table.Rows[0].Field<int>("total_row_count");
            numberOfFilteredRows = (uint)table.Rows[0].Field<int>("filtered_row_count");
        }

        private static Code FindCode(Codes codes, int? codeID)
        {
            // A null ID short-circuits to null, and an ID that is not in the list also gives null
            // rather than an exception.
            return codeID == null ? null : codes.ListOfCodes.FirstOrDefault(c => c.CodeID == codeID);
        }

        private Currency FindCurrency(int currencyID)
        {
            // Same rule for currencies: an unknown ID gives null.
            return _currencies.ListOfCurrencies.FirstOrDefault(c => c.CurrencyID == currencyID);
        }
        #endregion
    }
}
