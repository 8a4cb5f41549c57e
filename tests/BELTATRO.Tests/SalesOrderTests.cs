/*
 * Exercises the sales services against in-memory doubles of their data layers. Each test builds
 * domain objects, calls one service method, then checks two things: the ordered log of data calls
 * the double recorded, and what the service wrote back onto the objects. SalesOrderDALDouble keeps
 * order, line, contact, shipping-info and attribute rows in DataTables, so an order saved through
 * the service can be read back through GetSalesOrderByID; the picking-list and sales-issue doubles
 * mostly just log. Every code list comes from one CodeDALDouble whose IDs are derived from the
 * code type's name, so tests look codes up by name instead of hard-coding IDs. xUnit builds a new
 * class instance for each test, so every test starts with empty tables and IDs counting from 100.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Module.Distribution.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Xunit;
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>
    /// The sales jobs through their services: sales orders (SalesOrderService), picking lists
    /// (PickingListService) and sales issues (SalesIssueService), each over a DAL double.
    /// </summary>
    public class SalesOrderTests
    {
        #region Doubles
        /// <summary>
        /// Sales order tables kept in memory: the writes store rows, the reads answer with tables
        /// shaped like the procedures' results. Every call is logged.
        /// </summary>
        private class SalesOrderDALDouble : ISalesOrderDAL, ISalesLineProcessAttributeDAL
        {
            /// <summary>
            /// Each entry is the call name followed by the ID it took or touched; tests compare
            /// this list in order, so a service that reorders its writes fails them.
            /// </summary>
            public readonly List<string> Log = new List<string>();
            /// <summary>
            /// Order IDs the test marks as already issued; CancelOrder refuses them and
            /// DeleteSalesOrder reports 0 for them.
            /// </summary>
            public readonly HashSet<int> OrdersWithInventTrans = new HashSet<int>();
            /// <summary>
            /// Last filter tables passed to GetSalesOrdersByFilter, kept so a test can inspect how
            /// the service turned code lists into tables.
            /// </summary>
            public DataTable SalesTypeFilter, SalesStatusFilter;
            /// <summary>
            /// Set by the test constructor to the ID of the "Cancelled" sales status, so
            /// CancelOrder writes an ID the service maps back to that name.
            /// </summary>
            public int CancelledStatusID;
            /// <summary>
            /// One counter shared by every table, so IDs are unique across orders, lines, contacts,
            /// shipping infos and attributes; a new order of five rows takes 100 to 104, and the
            /// next one 105 to 109.
            /// </summary>
            private int _nextID = 100;

            /// <summary>
            /// The first column of every table is its own ID, which Insert fills; the remaining
            /// columns must match the order of the values each Insert caller passes.
            /// </summary>
            private readonly DataTable _orders = Table("sales_order_id,sales_order_number,customer_order_number,original_order_id,customer_id,ordered_date,"
                + "requested_delivery_date,sales_type_id,sales_status_id,cancel_reason_id,payment_terms_id,payment_method_id,taxable,total_price,"
                + "total_tax,currency_id,delivery_method_id,expected_shipping_date,delivered_date,invoice_type,created_date,modified_date");
            private readonly DataTable _lines = Table("sales_line_id,sales_order_id,sales_status_id,product_id,product_number,product_name,standard,"
                + "inventory_controlled,serial_tracked,item_type_id,qty,uom_id,back_order_qty,unit_price,currency_id,total_tax,total_price,"
                + "shipping_info_id,invoice_status_id,expected_shipping_date");
            private readonly DataTable _contacts = Table("sales_contact_id,sales_order_id,contact_person_name,title,phone_number,mobile_number,fax_number,email");
            private readonly DataTable _shippingInfos = Table("shipping_info_id,sales_order_id,consignee_name,postal_code,shipping_address,phone_number,shipping_instruction");
            private readonly DataTable _attributes = Table("sales_line_process_attribute_id,sales_order_id,sales_line_id,wood_pattern_id,changeable_label_text,special_notes,modified_date");

            /// <summary>
            /// Single throws when the ID is absent or appears twice, so an update of an unsaved row
            /// fails the test loudly.
            /// </summary>
            private DataRow Row(DataTable table, string idColumn, int id) => table.Rows.Cast<DataRow>().Single(r => (int)r[idColumn] == id);

            /// <summary>
            /// Returns only the rows of one order, with the same columns, as the procedures would
            /// for a single order.
            /// </summary>
            private DataTable Of(DataTable table, int salesOrderID)
            {
                // Clone copies the columns but no rows; ImportRow then copies each matching row,
                // so callers can't change the stored table through the result.
                var copy = table.Clone();
                foreach (var row in table.Rows.Cast<DataRow>().Where(r => (int)r["sales_order_id"] == salesOrderID))
                    copy.ImportRow(row);
                return copy;
            }

            /// <summary>
            /// Takes the next shared ID, logs it, and stores a row of that ID followed by values; a
            /// null value becomes DBNull because DataTable rows can't hold null.
            /// </summary>
            private int Insert(string call, DataTable table, params object[] values)
            {
                var id = _nextID++;
                Log.Add(call + " " + id);
                // The ID is prepended, so values must line up with the table's columns from the
                // second column on; too many values make Rows.Add throw.
                table.Rows.Add(new object[] { id }.Concat(values).Select(v => v ?? DBNull.Value).ToArray());
                return id;
            }

            /// <summary>
            /// Ignores paging, text filters and sort flags and returns every stored order; the test
            /// checks only the totals, the captured filter tables and how rows map to objects.
            /// </summary>
            public DataSet GetSalesOrdersByFilter(uint pageNumber, uint pageRowCount, string salesOrderNumberFilter, string customerNameFilter, DataTable tSTF, DataTable tSSF,
                DateTime? orderedDateFromFilter, DateTime? orderedDateToFilter, bool? sortByDescSalesOrderNumber, bool? sortByDescCustomerName, bool? sortByDescSalesType,
                bool? sortByDescSalesStatus, bool? sortByDescOrderedDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
            {
                // Only the code filters are captured; the assertions look at their columns and row
                // IDs.
                SalesTypeFilter = tSTF;
                SalesStatusFilter = tSSF;
                var customers = Table("customer_id,customer_name,customer_description");
                customers.Rows.Add(7, "ACME", null);
                // Totals are made up so the test can tell the two ref outputs apart: with one
                // stored order, total becomes 6 and filtered 1.
                var counts = Table("total_row_count,filtered_row_count");
                counts.Rows.Add(_orders.Rows.Count + 5, _orders.Rows.Count);
                // Table order matters to the reader of the set: customers first, then orders, then
                // counts.
                return Set(customers, _orders.Copy(), counts);
            }

            /// <summary>
            /// Answers the service's search-by-text call; the log name it records is what the
            /// search test expects as the last log entry.
            /// </summary>
            public DataSet GetCustomersBySearchText(uint pageNumber, uint pageRowCount, string searchText)
            {
                Log.Add("GetSalesOrdersBySearchText " + searchText);
                // Rows mirror the stored orders but carry the customer's name inline, as a search
                // result joined to customers would.
                var orders = Table("sales_order_id,sales_order_number,customer_order_number,customer_id,customer_name,ordered_date,sales_type_id,"
                    + "sales_status_id,total_price,total_tax,currency_id,expected_shipping_date,modified_date");
                foreach (DataRow row in _orders.Rows)
                    orders.Rows.Add(row["sales_order_id"], row["sales_order_number"], row["customer_order_number"], row["customer_id"], "ACME", row["ordered_date"],
                        row["sales_type_id"], row["sales_status_id"], row["total_price"], row["total_tax"], row["currency_id"], row["expected_shipping_date"], row["modified_date"]);
                var counts = Table("total_row_count,filtered_row_count");
                // Total is fixed at 9 while filtered equals the row count, so the test sees 9 and
                // 1 after one order is saved.
                counts.Rows.Add(9, orders.Rows.Count);
                return Set(orders, counts);
            }

            /// <summary>
            /// Rebuilds the full read of one order: the order row, a user, the customer, then that
            /// order's lines, contacts and shipping infos, and an empty file-attachment table.
            /// </summary>
            public DataSet GetSalesOrderByID(int salesOrderID)
            {
                var users = Table("app_user_id,user_account,name");
                // User 3 is the same ID as the test's login user.
                users.Rows.Add(3, "admin", "관리자");
                var customers = Table("customer_id,customer_account,customer_name,customer_description,product_prefix");
                // Customer 7 is the customer every new order is made for, so the read-back order
                // resolves to the name ACME.
                customers.Rows.Add(7, "C007", "ACME", null, "AC");
                var files = Table("file_attach_id,reference_table,reference_id,file_attach_type_id,file_path,file_name,file_size,extension");
                // Of filters each child table by sales_order_id, so orders saved by earlier steps
                // of the same test don't leak into this order.
                return Set(Of(_orders, salesOrderID), users, customers, Of(_lines, salesOrderID), Of(_contacts, salesOrderID), Of(_shippingInfos, salesOrderID), files);
            }

            /// <summary>
            /// Stores every value in column order; delivered date and invoice type stay empty, and
            /// both created and modified dates get the current time.
            /// </summary>
            public int InsertSalesOrder(string salesOrderNumber, string customerOrderNumber, int? OriginalOrderID, int customerID, DateTime orderedDate, DateTime? requestedDeliveryDate,
                int SalesTypeID, int SalesStatusID, int? CancelReasonID, int? PaymentTermsID, int? PaymentMethodID, double totalPrice, double totalTax, int currencyID, bool taxable,
                int? deliveryMethodID, DateTime? shippingExpectedDate, int appUserID)
            {
                // Doubles are stored as decimal, as a money column would be; totals are what the
                // service computed before calling.
                return Insert("InsertSalesOrder", _orders, salesOrderNumber, customerOrderNumber, OriginalOrderID, customerID, orderedDate, requestedDeliveryDate, SalesTypeID,
                    SalesStatusID, CancelReasonID, PaymentTermsID, PaymentMethodID, taxable, (decimal)totalPrice, (decimal)totalTax, currencyID, deliveryMethodID,
                    shippingExpectedDate, null, null, DateTime.Now, DateTime.Now);
            }

            /// <summary>
            /// Logs the call and keeps only cancel reason and totals; the sales status is written
            /// only by CancelOrder.
            /// </summary>
            public void UpdateSalesOrder(int salesOrderID, string salesOrderNumber, string customerOrderNumber, int? OriginalOrderID, int customerID, DateTime orderedDate,
                DateTime? requestedDeliveryDate, int SalesTypeID, int SalesStatusID, int? CancelReasonID, int? PaymentTermsID, int? PaymentMethodID, double totalPrice,
                double totalTax, int currencyID, bool taxable, int? deliveryMethodID, DateTime? shippingExpectedDate, int appUserID)
            {
                Log.Add("UpdateSalesOrder " + salesOrderID);
                var row = Row(_orders, "sales_order_id", salesOrderID);
                row["cancel_reason_id"] = (object)CancelReasonID ?? DBNull.Value;
                row["total_price"] = (decimal)totalPrice;
                row["total_tax"] = (decimal)totalTax;
            }

            /// <summary>
            /// Stores the contact under its order so GetSalesOrderByID returns it with its new ID.
            /// </summary>
            public int InsertSalesContact(int salesOrderID, string contactPersonName, string title, string phoneNumber, string mobileNumber, string faxNumber, string email, int appUserID)
                => Insert("InsertSalesContact", _contacts, salesOrderID, contactPersonName, title, phoneNumber, mobileNumber, faxNumber, email);

            /// <summary>
            /// Logs the ID and changes the name only, which is the field the update test edits.
            /// </summary>
            public void UpdateSalesContact(int salesContactID, string contactPersonName, string title, string phoneNumber, string mobileNumber, string faxNumber, string email, int appUserID)
            {
                Log.Add("UpdateSalesContact " + salesContactID);
                Row(_contacts, "sales_contact_id", salesContactID)["contact_person_name"] = contactPersonName;
            }

            /// <summary>
            /// Only logs; the row stays stored, and the update test checks the log, not the table.
            /// </summary>
            public void DeleteSalesContact(int salesContactID) => Log.Add("DeleteSalesContact " + salesContactID);

            public int InsertShippingInfo(int salesOrderID, string consigneeName, string postalCode, string shippingAddress, string phoneNumber, string shippingInstruction, int appUserID)
                => Insert("InsertShippingInfo", _shippingInfos, salesOrderID, consigneeName, postalCode, shippingAddress, phoneNumber, shippingInstruction);

            /// <summary>
            /// Only logs; the tests never read an updated shipping info back.
            /// </summary>
            public void UpdateShippingInfo(int shippingInfoID, string consigneeName, string postalCode, string shippingAddress, string phoneNumber, string shippingInstruction, int appUserID)
                => Log.Add("UpdateShippingInfo " + shippingInfoID);

            public void DeleteShippingInfo(int shippingInfoID) => Log.Add("DeleteShippingInfo " + shippingInfoID);

            /// <summary>
            /// Fills product number and name from the product ID, marks the product inventory
            /// controlled and not serial tracked, and keeps the shipping-info ID the service
            /// passes, which links the line to its consignee on read-back.
            /// </summary>
            public int InsertSalesLine(int salesOrderID, int SalesStatusID, int productID, int ItemTypeID, double qty, int UOMID, double backOrderQty, double unitPrice, int currencyID,
                double totalTax, double totalPrice, int? shippingInfoID, int invoiceStatusID, DateTime? expectedShippingDate, int appUserID)
                => Insert("InsertSalesLine", _lines, salesOrderID, SalesStatusID, productID, "P-" + productID, "Product " + productID, null, true, false, ItemTypeID,
                    (decimal)qty, UOMID, (decimal)backOrderQty, (decimal)unitPrice, currencyID, (decimal)totalTax, (decimal)totalPrice, shippingInfoID, invoiceStatusID, expectedShippingDate);

            /// <summary>
            /// The shipping-info ID is logged with the line, so a null shows as "shipping " with
            /// nothing after it.
            /// </summary>
            public void UpdateSalesLine(int salesLineID, int SalesStatusID, int productID, int ItemTypeID, double qty, int UOMID, double backOrderQty, double unitPrice, int currencyID,
                double totalTax, double totalPrice, int? shippingInfoID, int invoiceStatusID, DateTime? expectedShippingDate, int appUserID)
            {
                Log.Add("UpdateSalesLine " + salesLineID + " shipping " + shippingInfoID);
                // Only quantity is written back to the stored line.
                Row(_lines, "sales_line_id", salesLineID)["qty"] = (decimal)qty;
            }

            /// <summary>
            /// Only logs; deleting the line's attribute is left to the real procedure, which the
            /// update test relies on.
            /// </summary>
            public void DeleteSalesLine(int salesLineID) => Log.Add("DeleteSalesLine " + salesLineID);

            /// <summary>
            /// Uses the ID the next Insert will take, so an order numbered just before it is
            /// inserted gets matching number and ID: SO-100 for order 100.
            /// </summary>
            public string GenerateSalesOrderNumber() => "SO-" + _nextID;

            /// <summary>
            /// File attachments are outside these tests, so both file calls throw if reached.
            /// </summary>
            public int InsertOrderFile(int salesOrderID, FileAttach fileAttach, int appUserID) => throw new NotSupportedException();
            public void DeleteOrderFile(int salesOrderID, FileAttach fileAttach, int appUserID) => throw new NotSupportedException();

            /// <summary>Like the procedure: an order with inventory transactions is refused (1), others become Cancelled (0).</summary>
            public QueryResult CancelOrder(int salesOrderID, int appUserID)
            {
                // Result 1 stands for the refusal; the order row is left as it was.
                if (OrdersWithInventTrans.Contains(salesOrderID))
                    return (QueryResult)1;
                // Writes the Cancelled ID straight into the stored row, so the next
                // GetSalesOrderByID reports the status as "Cancelled".
                Row(_orders, "sales_order_id", salesOrderID)["sales_status_id"] = CancelledStatusID;
                return QueryResult.Success;
            }

            /// <summary>Like the procedure: 0 for an order with inventory transactions, else 1.</summary>
            public int DeleteSalesOrder(int salesOrderID)
            {
                // Logged before the check, so a refused delete still appears in the log.
                Log.Add("DeleteSalesOrder " + salesOrderID);
                return OrdersWithInventTrans.Contains(salesOrderID) ? 0 : 1;
            }

            /// <summary>
            /// The invoice, report and shipping-date reads are outside these tests and throw if any
            /// service path reaches them.
            /// </summary>
            public DataSet GetSalesLines(string salesOrderString) => throw new NotSupportedException();
            public int InsertInvoice(int invoiceTypeID, int customerID, int currencyID, string documentNumber, string confirmNumber, int? reasonForModificationID, DateTime issuedDate,
                double totalPrice, double totalTax, double totalAmount, int appUserID) => throw new NotSupportedException();
            public void UpdateSalesLineForInvoice(int invoiceID, int salesLineID, int? inventTransLineID, int salesStatusID, string invoiceType, int invoiceStatusID, int appUserID) => throw new NotSupportedException();
            public void UpdateSalesOrderForInvoice(int salesOrderID, int salesStatusID, string invoiceType, int appUserID) => throw new NotSupportedException();
            public DataSet GetInvoices(int salesOrderID) => throw new NotSupportedException();
            public void UpdateOriginalInvoiceCancelled(int? originalInvoiceID, int appUserID) => throw new NotSupportedException();
            public DataSet GetSalesLinesByExpectedShippingDate(DateTime expectedShippingDate) => throw new NotSupportedException();
            public DataSet GetMonthlySalesResults(DateTime baseDate) => throw new NotSupportedException();
            public DataSet GetSalesByCustomerType(DateTime baseDate, int customerTypeID) => throw new NotSupportedException();

            /// <summary>
            /// Keeps order ID and line ID with the wood pattern, so read-back can attach the
            /// attribute to its line.
            /// </summary>
            public int InsertSalesLineProcessAttribute(int salesOrderID, int salesLineID, int woodPatternID, string changeableLabelText, string specialNotes, int appUserID)
                => Insert("InsertSalesLineProcessAttribute", _attributes, salesOrderID, salesLineID, woodPatternID, changeableLabelText, specialNotes, DateTime.Now);

            /// <summary>
            /// The logged label text shows what the service passed, which is how the update test
            /// checks which values were written.
            /// </summary>
            public void UpdateSalesLineProcessAttribute(int? salesLineProcessAttributeID, int salesOrderID, int salesLineID, int woodPatternID, string changeableLabelText, string specialNotes, int appUserID)
                => Log.Add("UpdateSalesLineProcessAttribute " + salesLineProcessAttributeID + " " + changeableLabelText);

            public void DeleteSalesLineProcessAttribute(int? salesLineProcessAttributeID) => Log.Add("DeleteSalesLineProcessAttribute " + salesLineProcessAttributeID);

            /// <summary>
            /// Attributes are returned per order from the same store the inserts fill.
            /// </summary>
            public DataSet GetSalesLineProcessAttributesBySalesOrderID(int salesOrderID) => Set(Of(_attributes, salesOrderID));
            public DataSet GetSalesLineProcessAttributesBySalesLineID(int salesLineID) => throw new NotSupportedException();
        }

        /// <summary>Codes of every code type the services read, answered by type name.</summary>
        private static readonly Dictionary<string, string[]> CodeNames = new Dictionary<string, string[]>
        {
            ["SalesType"] = new[] { "Domestic" },
            ["SalesStatus"] = new[] { "Open", "Invoiced", "Cancelled" },
            ["CancelReason"] = new[] { "CustomerRequest" },
            ["InvoiceStatus"] = new[] { "NotInvoiced", "Invoiced" },
            ["ItemType"] = new[] { "Product" },
            ["UOM"] = new[] { "EA" },
            ["PickingStatus"] = new[] { "New", "Requested", "Completed" },
            ["InventTransReason"] = new[] { "NA" }
        };

        /// <summary>
        /// Each code row starts with an ID of type-name length times 100 plus the code's position:
        /// SalesStatus has 11 letters, so Open, Invoiced and Cancelled get 1100, 1101 and 1102;
        /// PickingStatus gives New, Requested and Completed 1300, 1301 and 1302. An unknown type
        /// name yields no codes.
        /// </summary>
        private readonly CodeDALDouble _codeDAL = new CodeDALDouble(type =>
            (CodeNames.TryGetValue(type, out var names) ? names : new string[0]).Select((n, i) => new object[] { type.Length * 100 + i, n, n, n }).ToArray(),
            new object[] { 1, "KRW" });
        /// <summary>
        /// Passed twice to the service, once per DAL interface it implements, so orders and their
        /// attributes share one ID counter and one log.
        /// </summary>
        private readonly SalesOrderDALDouble _dal = new SalesOrderDALDouble();
        /// <summary>
        /// User ID 3 shows up in the picking-list log and matches the user row of the read-back.
        /// </summary>
        private readonly LoginUserDouble _user = new LoginUserDouble(3);
        /// <summary>
        /// These code lists are kept as fields because tests pick codes from them to build lines
        /// and to check filters.
        /// </summary>
        private readonly SalesStatusCodes _salesStatusCodes;
        private readonly ItemTypeCodes _itemTypeCodes;
        private readonly UOMCodes _uomCodes;
        private readonly Currencies _currencies;
        private readonly SalesOrderService _service;

        /// <summary>
        /// Builds the code lists first, because the Cancelled ID has to be known before any test
        /// cancels an order.
        /// </summary>
        public SalesOrderTests()
        {
            _salesStatusCodes = new SalesStatusCodes(_codeDAL);
            _itemTypeCodes = new ItemTypeCodes(_codeDAL);
            _uomCodes = new UOMCodes(_codeDAL);
            _currencies = new Currencies(_codeDAL);
            // Looked up by name, so the double and the service agree on the ID (1102) without it
            // being hard-coded.
            _dal.CancelledStatusID = _salesStatusCodes.ListOfCodes.Single(c => c.CodeName == "Cancelled").CodeID;
            _service = new SalesOrderService(_dal, _dal, new SalesTypeCodes(_codeDAL), _salesStatusCodes, new CancelReasonCodes(_codeDAL), new InvoiceStatusCodes(_codeDAL),
                new PaymentTermsCodes(_codeDAL), new PaymentMethodCodes(_codeDAL), new DeliveryModeCodes(_codeDAL), _itemTypeCodes, _uomCodes, _currencies);
        }

        /// <summary>A new order for customer 7 with one line of 3 × 100 shipped to Kim, a contact and a wood pattern for the line.</summary>
        private SalesOrder NewOrder(out ObservableCollection<SalesLineProcessAttribute> attributes)
        {
            // The same ShippingInfo object goes into the line and into the order's list, so once
            // it is saved the line can be written with its new ID.
            var shippingInfo = new ShippingInfo { Action = ListAction.Add, ConsigneeName = "Kim" };
            // Quantity 3 at unit price 100 gives the 300 total the first test reads back.
            var line = new SalesLine
            {
                Action = ListAction.Add, Item = new Product { ProductID = 5 }, ItemType = _itemTypeCodes.ListOfCodes[0], UOM = _uomCodes.ListOfCodes[0],
                Qty = 3, UnitPrice = 100, Currency = _currencies.ListOfCurrencies[0], ShippingInfo = shippingInfo
            };
            // The order takes the first sales type and the only currency, so its codes resolve on
            // read-back.
            var salesOrder = new SalesOrder
            {
                Customer = new Customer { CustomerID = 7 }, OrderedDate = new DateTime(2026, 3, 2), Currency = _currencies.ListOfCurrencies[0],
                SalesType = new SalesTypeCodes(_codeDAL).ListOfCodes[0]
            };
            salesOrder.SalesLines.Add(line);
            salesOrder.ShippingInfos.Add(shippingInfo);
            // Marked Add like the other children, so the service inserts it along with the order.
            salesOrder.SalesContacts.Add(new SalesContact { Action = ListAction.Add, ContactPersonName = "Lee" });
            // Attributes are passed to the service separately from the order; this one points at
            // the line object, so it can be saved only after that line has its ID.
            attributes = new ObservableCollection<SalesLineProcessAttribute>
            {
                new SalesLineProcessAttribute { Action = ListAction.Add, SalesLine = line, WoodPattern = new WoodPattern { WoodPatternID = 9 }, ChangeableLabelText = "Label" }
            };
            return salesOrder;
        }
        #endregion

        /// <summary>
        /// Saves a new order, checks the insert order and the IDs written back onto the objects,
        /// then reads it back and checks that line, shipping info, contact and attribute are linked
        /// again.
        /// </summary>
        [Fact]
        public void ASalesOrderWithLinesContactsAndShippingInfoIsSavedAndReadBack()
        {
            var salesOrder = NewOrder(out var attributes);

            // The service numbers, totals and inserts the order, then writes the children.
            var salesOrderID = _service.AddSalesOrder(salesOrder, attributes, _user);

            // The order goes in first, and its shipping info before its line, so the line can
            // carry ID 102; the attribute comes last, after its line has 103.
            Assert.Equal(new[] { "InsertSalesOrder 100", "InsertSalesContact 101", "InsertShippingInfo 102", "InsertSalesLine 103", "InsertSalesLineProcessAttribute 104" }, _dal.Log);
            Assert.Equal(100, salesOrderID);
            Assert.Equal("SO-100", salesOrder.SalesOrderNumber);
            // Every saved child is reset to Normal, so saving again wouldn't insert it twice.
            Assert.True(new DomainObject[] { salesOrder.SalesLines[0], salesOrder.ShippingInfos[0], salesOrder.SalesContacts[0], attributes[0] }.All(r => r.Action == ListAction.Normal));

            var readBack = _service.GetSalesOrderByID(salesOrderID);

            // The status comes back as Open, the first sales status, and the test expects tax of
            // 30 on a price of 300.
            Assert.Equal(("SO-100", "ACME", "Open", 300.0, 30.0), (readBack.SalesOrderNumber, readBack.Customer.CustomerName, readBack.SalesStatus.CodeName, readBack.TotalPrice, readBack.TotalTax));
            var line = readBack.SalesLines.Single();
            // Back-order quantity equals the full quantity of 3, because nothing has shipped yet.
            Assert.Equal((103, 5, 3.0, 3.0, "Open", "NotInvoiced", "EA"), (line.SalesLineID, line.Item.ProductID, line.Qty, line.BackOrderQty, line.SalesStatus.CodeName, line.InvoiceStatus.CodeName, line.UOM.CodeName));
            // Same instance, not just equal values: read-back links the line to the shipping info
            // in the order's own list.
            Assert.Same(readBack.ShippingInfos.Single(), line.ShippingInfo);
            Assert.Equal((102, "Kim"), (line.ShippingInfo.ShippingInfoID, line.ShippingInfo.ConsigneeName));
            Assert.Equal((101, "Lee"), (readBack.SalesContacts.Single().SalesContactID, readBack.SalesContacts.Single().ContactPersonName));
            var attribute = readBack.SalesLineProcessAttributes.Single();
            // The attribute points at the very line object in the read-back order.
            Assert.Same(line, attribute.SalesLine);
            Assert.Equal((104, 9, "Label"), (attribute.SalesLineProcessAttributeID, attribute.WoodPattern.WoodPatternID, attribute.ChangeableLabelText));

            // What is read back is loaded: an edit marks it for update.
            line.Qty = 4;
            // An edit to a loaded line switches it to Update, which is what UpdateSalesOrder later
            // acts on.
            Assert.Equal(ListAction.Update, line.Action);
        }

        /// <summary>
        /// Cancels a plain order, then tries to cancel one the double marks as issued.
        /// </summary>
        [Fact]
        public void AnOrderIsCancelledUnlessItHasInventoryTransactions()
        {
            var salesOrderID = _service.AddSalesOrder(NewOrder(out var attributes), attributes, _user);
            var salesOrder = _service.GetSalesOrderByID(salesOrderID);

            Assert.Equal(QueryResult.Success, _service.CancelOrder(salesOrder, _user));
            // Reading back shows the status the double wrote, mapped through the sales status
            // codes.
            Assert.Equal("Cancelled", _service.GetSalesOrderByID(salesOrderID).SalesStatus.CodeName);

            var issuedOrderID = _service.AddSalesOrder(NewOrder(out attributes), attributes, _user);
            // The second order has ID 105, because the first order used IDs 100 to 104.
            _dal.OrdersWithInventTrans.Add(issuedOrderID);
            // The refusal is passed through as a result other than Success, not as an exception.
            Assert.NotEqual(QueryResult.Success, _service.CancelOrder(_service.GetSalesOrderByID(issuedOrderID), _user));
            // The refused order keeps its Open status.
            Assert.Equal("Open", _service.GetSalesOrderByID(issuedOrderID).SalesStatus.CodeName);
        }

        /// <summary>
        /// Loads a saved order, changes each kind of child in a different way, and checks which
        /// write each one gets.
        /// </summary>
        [Fact]
        public void AnUpdateWritesContactsShippingInfosLinesAndAttributesByTheirAction()
        {
            var salesOrderID = _service.AddSalesOrder(NewOrder(out var attributes), attributes, _user);
            var salesOrder = _service.GetSalesOrderByID(salesOrderID);
            // Cleared so the log holds only the update calls.
            _dal.Log.Clear();

            salesOrder.SalesContacts[0].ContactPersonName = "Park";
            // Deleting the shipping info also leaves the line that pointed to it without one, as
            // the logged empty shipping ID shows.
            salesOrder.ShippingInfos[0].Action = ListAction.Delete;
            var keptLine = salesOrder.SalesLines[0];
            // Changing quantity on a loaded line marks it for update.
            keptLine.Qty = 5;
            salesOrder.SalesLineProcessAttributes[0].SpecialNotes = "fragile";
            // A line without a shipping info, added to an already saved order.
            var newLine = new SalesLine
            {
                Action = ListAction.Add, Item = new Product { ProductID = 6 }, ItemType = _itemTypeCodes.ListOfCodes[0], UOM = _uomCodes.ListOfCodes[0],
                Qty = 2, UnitPrice = 50, Currency = _currencies.ListOfCurrencies[0]
            };
            salesOrder.SalesLines.Add(newLine);

            // The order's own attribute list is passed, so the service can remove entries from it.
            _service.UpdateSalesOrder(salesOrder, salesOrder.SalesLineProcessAttributes, _user);

            // The line of the deleted shipping info keeps none; the attribute of a kept line is updated.
            Assert.Equal(new[] { "UpdateSalesOrder 100", "UpdateSalesContact 101", "DeleteShippingInfo 102", "UpdateSalesLine 103 shipping ",
                "InsertSalesLine 105", "UpdateSalesLineProcessAttribute 104 Label" }, _dal.Log);
            Assert.Empty(salesOrder.ShippingInfos);
            // Totals are recomputed from the lines: 5 × 100 + 2 × 50 = 600, with the test
            // expecting tax of 60.
            Assert.Equal((600.0, 60.0), (salesOrder.TotalPrice, salesOrder.TotalTax));
            // A new line's back-order quantity starts at its full quantity of 2.
            Assert.Equal(2.0, newLine.BackOrderQty);

            // A deleted line takes its attribute along (the procedure deletes it), so the attribute is not written.
            _dal.Log.Clear();
            // Deleting the kept line while its attribute is marked Update checks that the line's
            // deletion wins over the attribute's update.
            keptLine.Action = ListAction.Delete;
            salesOrder.SalesLineProcessAttributes[0].Action = ListAction.Update;
            _service.UpdateSalesOrder(salesOrder, salesOrder.SalesLineProcessAttributes, _user);
            Assert.Equal(new[] { "UpdateSalesOrder 100", "DeleteSalesLine 103" }, _dal.Log);
            // Deleted lines are removed from the order after the write; only the line added
            // earlier remains.
            Assert.Equal(new[] { newLine }, salesOrder.SalesLines);
            Assert.Empty(salesOrder.SalesLineProcessAttributes);
        }

        /// <summary>
        /// Deletes only the selected orders, and stops at the first one the data layer refuses.
        /// </summary>
        [Fact]
        public void DeletingSelectedOrdersStopsAtAnOrderWithInventoryTransactions()
        {
            // First gets ID 100 and second 105, since each new order uses five IDs.
            var first = _service.AddSalesOrder(NewOrder(out var attributes), attributes, _user);
            var second = _service.AddSalesOrder(NewOrder(out attributes), attributes, _user);
            // The unselected order 999 doesn't exist in the double; it mustn't be sent at all, or
            // the log would show it.
            var orders = new ObservableCollection<SalesOrder>
            {
                new SalesOrder { SalesOrderID = first, IsSelected = true },
                new SalesOrder { SalesOrderID = 999 },
                new SalesOrder { SalesOrderID = second, IsSelected = true }
            };
            _dal.Log.Clear();

            // The count is how many orders were deleted.
            Assert.Equal(2, _service.DeleteSalesOrders(orders));
            Assert.Equal(new[] { "DeleteSalesOrder " + first, "DeleteSalesOrder " + second }, _dal.Log);

            _dal.Log.Clear();
            _dal.OrdersWithInventTrans.Add(first);
            // Once the first order is refused, the count is 0 and the second selected order isn't
            // attempted.
            Assert.Equal(0, _service.DeleteSalesOrders(orders));
            Assert.Equal(new[] { "DeleteSalesOrder " + first }, _dal.Log);
        }

        /// <summary>
        /// Checks how the paged list turns code filters into tables and maps rows, and that the
        /// lookup searches by text.
        /// </summary>
        [Fact]
        public void TheListSendsItsCodeFiltersAsCodesTablesAndTheLookupSearchesByText()
        {
            var salesOrderID = _service.AddSalesOrder(NewOrder(out var attributes), attributes, _user);
            uint total = 0, filtered = 0;

            // The type filter is given the first sales status and the status filter the other two;
            // the test checks only the tables' shape and IDs, not what the codes mean.
            var list = _service.GetSalesOrdersByFilter(1, 20, null, null, new ObservableCollection<Code>(_salesStatusCodes.ListOfCodes.Take(1)),
                new ObservableCollection<Code>(_salesStatusCodes.ListOfCodes.Skip(1)), null, null, true, null, null, null, null, ref total, ref filtered);

            // With one stored order the double reports 1 + 5 = 6 in total and 1 filtered.
            Assert.Equal((6u, 1u), (total, filtered));
            // A code filter is sent as a table with a single column named ID.
            Assert.Equal(new[] { "ID" }, _dal.SalesTypeFilter.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The rows hold the selected codes' IDs in list order: 1101 and 1102.
            Assert.Equal(_salesStatusCodes.ListOfCodes.Skip(1).Select(c => c.CodeID), _dal.SalesStatusFilter.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
            Assert.Equal((salesOrderID, "ACME", "Open"), (list[0].SalesOrderID, list[0].Customer.CustomerName, list[0].SalesStatus.CodeName));

            // The search goes through the same DAL; its paging values are passed on and not
            // checked here.
            var found = _service.GetEntitesBySearchText(1, 20, "SO", ref total, ref filtered);

            Assert.Equal("GetSalesOrdersBySearchText SO", _dal.Log.Last());
            // Both ref counts come from the search result's count table: 9 and the single stored
            // order.
            Assert.Equal((9u, 1u), (total, filtered));
            Assert.Equal(("SO-100", "ACME"), (found.Single().SalesOrderNumber, found.Single().Customer.CustomerName));
        }

        #region Picking list
        /// <summary>
        /// Logs picking-list writes with their key values and hands out IDs from 500; reads throw,
        /// because the test never reloads a picking list.
        /// </summary>
        private class PickingListDALDouble : IPickingListDAL
        {
            public readonly List<string> Log = new List<string>();
            private int _nextID = 500;

            /// <summary>
            /// The status and user are logged, so the test can check that a new list is saved as
            /// Requested by user 3.
            /// </summary>
            public int InsertPickingList(int salesOrderID, DateTime transactionDate, int statusID, int appUserID)
            {
                Log.Add($"InsertPickingList {salesOrderID} {statusID} {appUserID}");
                return _nextID++;
            }

            /// <summary>
            /// Each line logs the picking list it belongs to, so a line inserted before its list
            /// would show the wrong ID.
            /// </summary>
            public int InsertPickingListLine(int pickingListID, int salesLineID, double requestedQty, int appUserID)
            {
                Log.Add($"InsertPickingListLine {pickingListID} {salesLineID} {requestedQty}");
                return _nextID++;
            }

            public void UpdatePickingList(int pickingListID, DateTime transactionDate, int statusID, int appUserID) => Log.Add($"UpdatePickingList {pickingListID} {statusID}");
            public void UpdatePickingListLine(int pickingListLineID, double requestedQty, int appUserID) => Log.Add($"UpdatePickingListLine {pickingListLineID} {requestedQty}");
            public void DeletePickingListLine(int pickingListLineID, int appUserID) => Log.Add($"DeletePickingListLine {pickingListLineID}");
            public void DeletePickingList(int pickingListID, int appUserID) => throw new NotSupportedException();
            public DataSet GetLatestPickingList(int salesOrderID) => throw new NotSupportedException();
            public DataSet GetPickingLists(int salesOrderID) => throw new NotSupportedException();
            public DataSet GetPickingListLines(int pickingListID) => throw new NotSupportedException();
        }

        /// <summary>
        /// Saves a new picking list with two lines, then updates one line and deletes the other.
        /// </summary>
        [Fact]
        public void APickingListIsSavedAsRequestedAndItsLinesByTheirAction()
        {
            var dal = new PickingListDALDouble();
            var statuses = new PickingStatusCodes(_codeDAL);
            // PickingListService takes only the DAL and the picking status codes.
            var service = new PickingListService(dal, statuses);
            var salesOrder = new SalesOrder { SalesOrderID = 40 };
            var lines = new[] { new SalesLine { SalesLineID = 41 }, new SalesLine { SalesLineID = 42 } };
            var pickingList = new PickingList
            {
                Action = ListAction.New, SalesOrder = salesOrder, TransactionDate = DateTime.Today,
                ListOfPickingListLines = new ObservableCollection<PickingListLine>(lines.Select(l => new PickingListLine { Action = ListAction.New, SalesLine = l, RequestedQty = 2 }))
            };
            // Requested has ID 1301 here; looking it up by name keeps the test independent of that
            // value.
            var requested = statuses.ListOfCodes.Single(c => c.CodeName == "Requested").CodeID;

            // The service returns the list's new ID, 500, the first one the double hands out.
            Assert.Equal(500, service.AddPickingList(pickingList, _user));

            // The list is inserted before its lines so they can carry its ID 500; the requested
            // quantity of 2 is logged as written.
            Assert.Equal(new[] { $"InsertPickingList 40 {requested} 3", "InsertPickingListLine 500 41 2", "InsertPickingListLine 500 42 2" }, dal.Log);
            Assert.Equal(new[] { 501, 502 }, pickingList.ListOfPickingListLines.Select(l => l.PickingListLineID));
            // After saving, lines are reset to None, so a later update writes only what then
            // changes.
            Assert.All(pickingList.ListOfPickingListLines, l => Assert.Equal(ListAction.None, l.Action));

            // Saved lines are loaded: a changed quantity is updated, a deleted line deleted and dropped.
            dal.Log.Clear();
            pickingList.ListOfPickingListLines[0].RequestedQty = 1;
            // Deleting a saved line asks the DAL to delete it by its ID, 502.
            pickingList.ListOfPickingListLines[1].Action = ListAction.Delete;
            service.UpdatePickingList(pickingList, _user);

            // The list is written again with the Requested status, the changed line is updated to
            // 1, and the deleted line is removed by ID.
            Assert.Equal(new[] { $"UpdatePickingList 500 {requested}", "UpdatePickingListLine 501 1", "DeletePickingListLine 502" }, dal.Log);
            // The deleted line is dropped from the list once it is written.
            Assert.Equal(new[] { 501 }, pickingList.ListOfPickingListLines.Select(l => l.PickingListLineID));
        }
        #endregion

        #region Sales issue
        /// <summary>
        /// One object implements three interfaces, so a single log shows the order of
        /// inventory-transaction, sales-issue and inventory writes together; new IDs start at 700.
        /// </summary>
        private class SalesIssueDALDouble : ISalesIssueDAL, IInventTransDAL, IInventoryService
        {
            public readonly List<string> Log = new List<string>();
            private int _nextID = 700;

            /// <summary>
            /// Both link calls only log the pair of IDs they join.
            /// </summary>
            public void InsertSalesOrderToInventTrans(int salesOrderID, int inventTransID) => Log.Add($"InsertSalesOrderToInventTrans {salesOrderID} {inventTransID}");
            public void InsertSalesLineToInventTransLine(int salesLineID, int inventTransLineID) => Log.Add($"InsertSalesLineToInventTransLine {salesLineID} {inventTransLineID}");
            /// <summary>
            /// The delivered date is logged without its time.
            /// </summary>
            public void UpdateSalesOrderBySalesIssue(int salesOrderID, DateTime deliveredDate, ILoginUser loginUser) => Log.Add($"UpdateSalesOrderBySalesIssue {salesOrderID} {deliveredDate:yyyy-MM-dd}");
            public void UpdateSalesLineBySalesIssue(int salesLineID, double qty, ILoginUser loginUser) => Log.Add($"UpdateSalesLineBySalesIssue {salesLineID} {qty}");
            public DataSet GetSalesIssueBySalesOrderID(int salesOrderID) => throw new NotSupportedException();
            public DataTable GetSalesIssueRecord(int salesOrderID) => throw new NotSupportedException();
            public DataTable GetSalesIssueLineRecord(int inventTransId) => throw new NotSupportedException();

            public int InsertInventTrans(InventTrans inventTrans, ILoginUser loginUser)
            {
                // The reason's ID is logged with a null-conditional, so a missing reason shows as
                // empty text instead of throwing.
                Log.Add($"InsertInventTrans {inventTrans.TransactionType.CodeName} {inventTrans.Customer.CustomerID} {inventTrans.TransactionDate:yyyy-MM-dd} {inventTrans.InventReason?.CodeID}");
                return _nextID++;
            }

            public int InsertInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser)
            {
                // Logs product, source location, lot and quantity, which are the values the issue
                // test checks per stock row.
                Log.Add($"InsertInventTransLine {inventTransID} {inventTransLine.Product.ProductID} {inventTransLine.LocationFrom.LocationID} {inventTransLine.Lot.LotID} {inventTransLine.Qty}");
                return _nextID++;
            }

            /// <summary>
            /// Logs the quantity it was given; the issue test expects the negative of what was
            /// issued.
            /// </summary>
            public int UpdateInventory(Inventory inventory, ILoginUser loginUser)
            {
                Log.Add($"UpdateInventory {inventory.InventoryID} {inventory.Qty}");
                return 1;
            }

            /// <summary>
            /// Logs the transaction type name, date, customer, order and picking list of a
            /// packing-slip issue.
            /// </summary>
            public int InsertInventTransForSales(string transactionTypeName, DateTime transactionDate, int customerID, int salesOrderID, int? pickingListID, int transactionReasonID, int appUserID)
            {
                Log.Add($"InsertInventTransForSales {transactionTypeName} {transactionDate:yyyy-MM-dd} {customerID} {salesOrderID} {pickingListID}");
                return _nextID++;
            }

            /// <summary>
            /// Used for an inventory-controlled line: it carries location and lot, which the log
            /// keeps.
            /// </summary>
            public QueryResult InsertInventTransLineForSales(int inventTransID, int productID, int locationFromID, int locationToID, int? lotID, int salesLineID, int? pickingListLineID, double qty, int appUserID)
            {
                Log.Add($"InsertInventTransLineForSales {inventTransID} {productID} {locationFromID} {lotID} {salesLineID} {qty}");
                return QueryResult.Success;
            }

            /// <summary>
            /// Used for a line with no inventory control: no location or lot, only the picking-list
            /// line and quantity.
            /// </summary>
            public QueryResult InsertInventTransLineOnlyForSales(int inventTransID, int productID, int salesLineID, int? pickingListLineID, double qty, int appUserID)
            {
                Log.Add($"InsertInventTransLineOnlyForSales {inventTransID} {productID} {salesLineID} {pickingListLineID} {qty}");
                return QueryResult.Success;
            }

            /// <summary>
            /// Serial issue, other transaction kinds and every inventory query are outside these
            /// tests and throw if reached.
            /// </summary>
            public QueryResult InsertInventTransLineBySerialForSales(string serialNumber, int inventTransID, int appUserID) => throw new NotSupportedException();
            public DataTable GetInventTransLineByInventTransID(int inventTransID) => throw new NotSupportedException();
            public DataTable GetInventTransByID(int inventTransID) => throw new NotSupportedException();
            public int UpdateInventTrans(InventTrans inventTrans, ILoginUser loginUser) => throw new NotSupportedException();
            public int UpdateInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteInventTrans(int inventTransID) => throw new NotSupportedException();
            public void DeleteInventTransLine(int inventTransLineID) => throw new NotSupportedException();
            public DataSet GetInventoryReceiptsByFilter(uint pageNumber, uint pageRowCount, int transactionTypeID, string customerName, string vendorName, string locationFrom, string locationTo,
                DateTime transactionDateFrom, DateTime transactionDateTo, bool? descTransactionType, bool? descCustomerName, bool? descVendorName, bool? descTransactionDate, bool? descLocationFrom,
                bool? descLocationTo, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public DataSet GetInventTransProductByFiltersAndSortOrder(uint pageNumber, uint pageRowCount, int productID, string lotNumber, int transactionTypeID, string customerName, string vendorName,
                int locationFromID, int locationToID, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descLotNumber, bool? descTransactionType, bool? descTransactionDate,
                bool? descCustomerName, bool? descVendorName, bool? descLocationFrom, bool? descLocationTo, bool? descQty, bool? descReason, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public int PostInventTransForProduction(string transactionTypeName, DateTime transactionDate, int productionOrderID, int appUserID) => throw new NotSupportedException();
            public QueryResult PostInventTransLineForProduction(int inventTransID, int productID, int? locationFromID, int? locationToID, int? lotID, double qty, int appUserID, bool? productNegative) => throw new NotSupportedException();
            public DataSet GetInventTransListBySalesOrderID(int salesOrderID) => throw new NotSupportedException();
            public DataSet CreateLot(string lotNumber, int appUserID) => throw new NotSupportedException();

            public ObservableCollection<Inventory> GetInventoriesByFilter(uint pageNumber, uint pageRowCount, string productName, string productNumber, Code productType2, string locationName,
                string lotNumber, string standard, bool? descProductName, bool? descProductNumber, bool? descProductType2, bool? descLocationName, bool? descLotNumber, bool? descQty,
                bool? descStandard, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetInventoriesByProduct(Product product) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetInventoriesBySalesOrder(SalesOrder salesOrder) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetInventoriesByLocation(int locationID, string productNumber, string productName, string lotNumber) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public Inventory GetInventory(int productID, int? lotID, int? locationID) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetInventoriesByProductID(int productID, string lotNumber) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetInventoriesByLotNumber(int productID, string lotNumber) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetPossibleSalesIssueReturn(int salesOrderID, int productID, string lotNumber) => throw new NotSupportedException();
            public ObservableCollection<Inventory> GetInventoriesForIntermediateProduct(Product product) => throw new NotSupportedException();
        }

        /// <summary>
        /// Issues one order against two stock rows, only one of which has a quantity to issue.
        /// </summary>
        [Fact]
        public void ASalesIssueIsPostedAgainstTheChosenInventory()
        {
            var dal = new SalesIssueDALDouble();
            // The double is passed for three of the service's dependencies and the rest are null;
            // the test holds only if the issue path uses just those three.
            var service = new SalesIssueService(dal, dal, null, null, dal, null, null, null, null);
            var salesIssue = new SalesIssue
            {
                SalesOrderID = 40, Customer = new Customer { CustomerID = 7 }, TransactionDate = new DateTime(2026, 3, 5),
                TransactionType = new Code { CodeName = "SalesIssue" }, InventReason = new Code { CodeID = 12 }
            };
            // Stock 80 issues 4 of its 10; stock 81 has an issue quantity of 0, so nothing should
            // be written for it.
            var inventories = new ObservableCollection<Inventory>
            {
                new Inventory { InventoryID = 80, Product = new Product { ProductID = 5 }, Location = new Location { LocationID = 2 }, Lot = new Lot { LotID = 9 }, Qty = 10, IssueQty = 4, SalesLineID = 41 },
                new Inventory { InventoryID = 81, Product = new Product { ProductID = 5 }, Location = new Location { LocationID = 3 }, Lot = new Lot { LotID = 9 }, Qty = 6, IssueQty = 0, SalesLineID = 41 }
            };

            // The service returns the transaction ID 700, the first one the double hands out.
            Assert.Equal(700, service.InsertInventTrans(salesIssue, inventories, _user));

            // Stock left at 0 is not issued; the issued stock goes down by what is issued.
            Assert.Equal(new[]
            {
                "InsertInventTrans SalesIssue 7 2026-03-05 12", "InsertSalesOrderToInventTrans 40 700", "UpdateSalesOrderBySalesIssue 40 2026-03-05",
                "InsertInventTransLine 700 5 2 9 4", "InsertSalesLineToInventTransLine 41 701", "UpdateSalesLineBySalesIssue 41 4", "UpdateInventory 80 -4"
            }, dal.Log);
        }

        /// <summary>
        /// Issues one line outside inventory control and one controlled line through a packing
        /// slip, then completes the picking list.
        /// </summary>
        [Fact]
        public void APackingSlipIssuesALineOutsideInventoryControlWholeAndAControlledLineFromItsStock()
        {
            var dal = new SalesIssueDALDouble();
            var pickingListDAL = new PickingListDALDouble();
            var statuses = new PickingStatusCodes(_codeDAL);
            // InventTransService receives the same double as its transaction DAL, plus the
            // picking-list double, picking statuses and reason codes; every other dependency is
            // null.
            var service = new InventTransService(dal, pickingListDAL, null, null, statuses, new InventTransReasonCodes(_codeDAL), null, null, null, null, null, null, null, null, null, null);
            // The loose line's product has no inventory control, so it should be issued without a
            // location or lot.
            var loose = new SalesLine { SalesLineID = 41, Item = new Product { ProductID = 5 } };
            var controlled = new SalesLine { SalesLineID = 42, Item = new Product { ProductID = 6, InventoryControlled = true } };
            var store = new Location { LocationID = 2 };
            var lines = new ObservableCollection<PackingSlipLine>
            {
                new PackingSlipLine { SalesLine = loose, PickingListLine = new PickingListLine { PickingListLineID = 51 }, Qty = 3 },
                new PackingSlipLine { SalesLine = controlled, Qty = 4, ListOfInventTransLine =
                    { new InventTransLine { Product = controlled.Item, LocationFrom = store, LocationTo = store, Lot = new Lot { LotID = 9 }, SalesLine = controlled, Qty = 4 } } }
            };
            var inventTrans = new InventTrans
            {
                RefSalesOrder = new SalesOrder { SalesOrderID = 40, Customer = new Customer { CustomerID = 7 } },
                RefPickingList = new PickingList { PickingListID = 50 }, TransactionDate = new DateTime(2026, 3, 5)
            };
            // A by-ref error text the service may fill; this test checks only the returned ID and
            // the logs.
            var err = "";

            // The header is inserted first and takes ID 700, which both line writes then carry.
            Assert.Equal(700, service.IssueInventTransForSalePackingSlip(inventTrans, lines, _user, ref err));

            // The line outside inventory control is issued whole, the controlled one from the stock chosen for it; the picking list is completed.
            Assert.Equal(new[]
            {
                "InsertInventTransForSales SalesIssue 2026-03-05 7 40 50", "InsertInventTransLineOnlyForSales 700 5 41 51 3", "InsertInventTransLineForSales 700 6 2 9 42 4"
            }, dal.Log);
            // The picking list is updated to Completed, ID 1302 here, through the picking-list DAL
            // and not the transaction DAL.
            Assert.Equal(new[] { $"UpdatePickingList 50 {statuses.ListOfCodes.Single(c => c.CodeName == "Completed").CodeID}" }, pickingListDAL.Log);
        }
        #endregion
    }
}
