/*
 * Maps purchase orders between the data layer's DataSets and the domain models, and writes an
 * order together with its lines and contacts. Reads turn each DataTable row into a model and
 * resolve foreign-key ids against the injected code lists, currencies and vendors; because Find is
 * used, an unmatched id leaves that property null. Writes run inside a TransactionScope. The
 * header is saved first so its id is known, then each line and contact is handled according to its
 * Action flag. A zero result from a line write returns early without Complete, so the whole scope
 * rolls back. After a successful save, the in-memory lists are brought in line with the database
 * by clearing Add flags and removing deleted items.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    public class PurchaseOrderService : IPurchaseOrderService
    {
        /// <summary>
        /// Static, so a single DAL is shared by every instance of the service, and each constructor
        /// call replaces it for all of them.
        /// </summary>
        static IPurchaseOrderDAL _purchaseOrderDAL;
        private PurchaseTypeCodes _purchaseTypeCodes;
        private PurchaseStatusCodes _purchaseStatusCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;
        private IVendorService _vendorService;
        private IProductService _productService;
        private Currencies _currencies;
        private UOMCodes _uomCodes;
        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors
        /// <summary>
        /// Only stores the dependencies and loads nothing. The code lists and currencies are read
        /// at lookup time through ListOfCodes and ListOfCurrencies.
        /// </summary>
        public PurchaseOrderService(IPurchaseOrderDAL purchaseOrderDAL, PurchaseTypeCodes purchaseTypeCodes, PurchaseStatusCodes purchaseStatusCodes, PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes, Currencies currencies, IVendorService vendorService, IProductService productService, UOMCodes uomCodes)
        {
            _purchaseOrderDAL = purchaseOrderDAL;
            _purchaseTypeCodes = purchaseTypeCodes;
            _purchaseStatusCodes = purchaseStatusCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _paymentMethodCodes = paymentMethodCodes;
            _currencies = currencies;
            _vendorService = vendorService;
            _productService = productService;
            _uomCodes = uomCodes;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 구매주문을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        public PurchaseOrder GetPurchaseOrderByID(int purchaseOrderID)
        {
            PurchaseOrder purchaseOrder = null;
            ObservableCollection<Vendor> _vendorList = new ObservableCollection<Vendor>();

            // The whole vendor list is fetched so the header's vendor_id can be resolved to a
            // Vendor object; an id with no match leaves Vendor null.
            _vendorList = _vendorService.GetVendors("", false);

            // The DataSet is read by position: table 0 holds the header, table 1 the lines and
            // table 2 the contacts.
            DataSet ds = _purchaseOrderDAL.GetPurchaseOrderByID(purchaseOrderID);

            DataTable dt = ds.Tables[0];
            // One header row is expected. With several rows the last one wins. With none,
            // purchaseOrder stays null, and any line or contact row then fails at its Add below.
            foreach (DataRow row in dt.Rows)
            {
                // Payment terms and method are read as int? so a DBNull column does not throw
                // inside Field; the other ids use Field<int>, which throws InvalidCastException on
                // DBNull. Money columns go through ToString and double.Parse in the current
                // culture, so a DBNull value, whose string is empty, throws FormatException.
                // TotalPrice is the sum of the two stored totals: for example, 1000 supply plus
                // 100 VAT gives 1100.
                purchaseOrder = new PurchaseOrder()
                {
                    PurchaseOrderID = row.Field<int>("purchase_order_id"),
                    PurchaseOrderNumber = row.Field<string>("purchase_order_number"),
                    Vendor = _vendorList.ToList().Find(c => c.VendorID == row.Field<int>("vendor_id")),
                    PurchaseType = _purchaseTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("purchase_type_id")),
                    OrderedDate = row.Field<DateTime>("ordered_date"),
                    PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("payment_terms_id")),
                    PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("payment_method_id")),
                    BankName = row.Field<string>("bank_name"),
                    Depositor = row.Field<string>("depositor"),
                    BankAccount = row.Field<string>("bank_account"),
                    Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id")),
                    TotalSupplyPrice = double.Parse(row["total_supply_price"].ToString()),
                    TotalVat = double.Parse(row["total_vat"].ToString()),
                    TotalPrice = double.Parse(row["total_supply_price"].ToString()) + double.Parse(row["total_vat"].ToString()),
                    PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("purchase_status_id"))
                };
            }

            // Each line row becomes a PurchaseOrderLine carrying its own Product, which is built
            // from product columns in the same row.
            dt = ds.Tables[1];
            foreach (DataRow row in dt.Rows)
            {
                Product product = new Product();
                product.ProductID = row.Field<int>("product_id");
                product.ProductName = row.Field<string>("product_name");
                product.ProductNumber = row.Field<string>("product_number");
                product.Standard = row.Field<string>("standard");
                // Guarded because Field<int> inside the lambda would throw on a DBNull uom_id, so
                // a line without a unit would fail to load. In that case Product.UOM is simply
                // left unset.
                if (row.Field<int?>("uom_id") != null)
                {
                    product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));
                }

                // The line's own UOM is read with Field<int?>, so it needs no guard; an unmatched
                // id leaves it null.
                var purchaseOrderLine = new PurchaseOrderLine()
                {
                    PurchaseOrderLineID = row.Field<int>("purchase_order_line_id"),
                    PurchaseOrderID = row.Field<int>("purchase_order_id"),
                    Product = product,
                    Qty = double.Parse(row["qty"].ToString()),
                    UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("uom_id")),
                    UnitPrice = double.Parse(row["unit_price"].ToString()),
                    Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id")),
                    SupplyPrice = double.Parse(row["supply_price"].ToString()),
                    Vat = double.Parse(row["vat"].ToString()),
                    PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("purchase_status_id")),
                    IsInitialized = true
                };

                purchaseOrder.PurchaseOrderLine.Add(purchaseOrderLine);
            }

            // Every contact column is a string, so a DBNull value maps to null through
            // Field<string> instead of throwing.
            dt = ds.Tables[2];
            foreach (DataRow row in dt.Rows)
            {
                var purchaseContact = new PurchaseContact()
                {
                    PurchaseContactID = row.Field<int>("purchase_contact_id"),
                    PurchaseOrderID = row.Field<int>("purchase_order_id"),
                    ContactPersonName = row.Field<string>("contact_person_name"),
                    Title = row.Field<string>("title"),
                    PhoneNumber = row.Field<string>("phone_number"),
                    MobileNumber = row.Field<string>("mobile_number"),
                    FaxNumber = row.Field<string>("fax_number"),
                    Email = row.Field<string>("email"),
                    IsInitialized = true
                };
                purchaseOrder.PurchaseContacts.Add(purchaseContact);
            }
            return purchaseOrder;
        }

        /// <summary>
        /// 구매주문을 저장합니다.
        /// </summary>
        /// <param name="purchaseOrder"></param>
        /// <param name="loginUser"></param>
        /// <returns></returns>
        public int InsertPurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser)
        {
            // Everything below shares one ambient transaction. Returning before Complete disposes
            // the scope without committing, which rolls back the header insert as well as any
            // lines already written.
            using (TransactionScope ts = new TransactionScope())
            {
                // Purchase Order Number 생성
                purchaseOrder.PurchaseOrderNumber = _purchaseOrderDAL.GeneratePurchaseOrderNumber();

                // 처음 등록시 상태값은 활성
                purchaseOrder.PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeName == "OpenPurchaseOrder");
                // The header status comes from Find, so if no code is named OpenPurchaseOrder the
                // header is saved with a null status instead of failing.
                var purchaseOrderID = _purchaseOrderDAL.InsertPurchaseOrder(purchaseOrder, loginUser);
                // The new id is copied onto the model before lines and contacts are saved, because
                // InsertPurchaseOrderLine and SavePurchaseContacts both take it from
                // purchaseOrder.PurchaseOrderID.
                purchaseOrder.PurchaseOrderID = purchaseOrderID;

                if (purchaseOrder.PurchaseOrderLine != null && purchaseOrder.PurchaseOrderLine.Count > 0)
                {
                    foreach (var purchaseOrderLine in purchaseOrder.PurchaseOrderLine)
                    {
                        if (purchaseOrderLine.Action == ListAction.Add)
                        {
                            // Unlike the header's Find, First throws InvalidOperationException
                            // when no OpenPurchaseOrder code exists, and that abandons the whole
                            // transaction.
                            purchaseOrderLine.PurchaseStatus = _purchaseStatusCodes.ListOfCodes.First(s => s.CodeName.Equals("OpenPurchaseOrder"));

                            var resultCode = _purchaseOrderDAL.InsertPurchaseOrderLine(purchaseOrder.PurchaseOrderID, purchaseOrderLine, loginUser);
                            // The DAL returning 0 counts as failure. Returning here skips
                            // Complete, so nothing from this call is committed and the line flags
                            // stay untouched. The model's PurchaseOrderNumber and PurchaseOrderID,
                            // however, already hold the uncommitted values.
                            if (resultCode == 0)
                                return 0;
                        }
                        else if (purchaseOrderLine.Action == ListAction.Update)
                        {
                            var resultCode = _purchaseOrderDAL.UpdatePurchaseOrderLine(purchaseOrderLine, loginUser);

                            if (resultCode == 0)
                                return 0;
                        }
                        else if (purchaseOrderLine.Action == ListAction.Delete)
                        {
                            // The delete result is not checked, so a delete never stops the save.
                            _purchaseOrderDAL.DeletePurchaseOrderLine(purchaseOrderLine.PurchaseOrderLineID);
                        }
                    }

                    // Iterates a ToList copy because removing from the collection being enumerated
                    // would throw. Added lines become None so a later save does not insert them
                    // again. Update flags are left as they are, and deleted lines are taken off
                    // the list.
                    foreach (var item in purchaseOrder.PurchaseOrderLine.ToList())
                    {
                        if (item.Action == ListAction.Add)
                            item.Action = ListAction.None;
                        else if (item.Action == ListAction.Delete)
                            purchaseOrder.PurchaseOrderLine.Remove(item);
                    }
                }

                // Contacts are written after the lines and inside the same scope, so an exception
                // from a contact write also rolls back the order and its lines.
                SavePurchaseContacts(purchaseOrder, loginUser);
                ts.Complete();
                return purchaseOrderID;
            }
        }

        /// <summary>
        /// Follows InsertPurchaseOrder but keeps the existing number and status, and sets no status
        /// on added lines. Lines are inserted under purchaseOrder.PurchaseOrderID, not under the
        /// DAL's return value; that return value is what this method returns. It returns 0, with
        /// the scope rolled back, when any line insert or update returns 0.
        /// </summary>
        public int UpdatePurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser)
        {
            int purchaseOrderID;
            using (TransactionScope ts = new TransactionScope())
            {
                purchaseOrderID = _purchaseOrderDAL.UpdatePurchaseOrder(purchaseOrder, loginUser);

                if (purchaseOrder.PurchaseOrderLine != null && purchaseOrder.PurchaseOrderLine.Count > 0)
                {
                    foreach (var purchaseOrderLine in purchaseOrder.PurchaseOrderLine)
                    {
                        if (purchaseOrderLine.Action == ListAction.Add)
                        {
                            var result = _purchaseOrderDAL.InsertPurchaseOrderLine(purchaseOrder.PurchaseOrderID, purchaseOrderLine, loginUser);
                            if (result == 0)
                                return 0;
                        }
                        else if (purchaseOrderLine.Action == ListAction.Update)
                        {
                            var result = _purchaseOrderDAL.UpdatePurchaseOrderLine(purchaseOrderLine, loginUser);
                            if (result == 0)
                                return 0;
                        }
                        else if (purchaseOrderLine.Action == ListAction.Delete)
                        {
                            _purchaseOrderDAL.DeletePurchaseOrderLine(purchaseOrderLine.PurchaseOrderLineID);
                        }
                    }

                    // Same list cleanup as in InsertPurchaseOrder, reached only after every line
                    // insert and update has returned non-zero.
                    foreach (var item in purchaseOrder.PurchaseOrderLine.ToList())
                    {
                        if (item.Action == ListAction.Add)
                            item.Action = ListAction.None;
                        else if (item.Action == ListAction.Delete)
                            purchaseOrder.PurchaseOrderLine.Remove(item);
                    }
                }
                SavePurchaseContacts(purchaseOrder, loginUser);
                ts.Complete();
            }

            return purchaseOrderID;
        }

        /// <summary>
        /// Writes each contact by its Action under the order's ID (inside the caller's transaction):
        /// added ones are inserted, changed ones updated, deleted ones deleted and taken off the list.
        /// </summary>
        private void SavePurchaseContacts(PurchaseOrder purchaseOrder, ILoginUser loginUser)
        {
            // Enumerates a copy so that deleted contacts can be removed from the live collection
            // during the loop.
            foreach (var contact in purchaseOrder.PurchaseContacts.ToList())
            {
                if (contact.Action == ListAction.Add)
                    contact.PurchaseContactID = _purchaseOrderDAL.InsertPurchaseContact(purchaseOrder.PurchaseOrderID, contact, loginUser);
                else if (contact.Action == ListAction.Update)
                    _purchaseOrderDAL.UpdatePurchaseContact(contact, loginUser);
                else if (contact.Action == ListAction.Delete)
                {
                    _purchaseOrderDAL.DeletePurchaseContact(contact.PurchaseContactID);
                    purchaseOrder.PurchaseContacts.Remove(contact);
                }
                // Runs for every contact, including any just removed. For added contacts it keeps
                // a second save from inserting them again. Unlike lines, updated contacts are
                // reset to None as well.
                contact.Action = ListAction.None;
            }
        }

        /// <summary>
        /// Deletes directly through the DAL and opens no TransactionScope of its own, so it only
        /// takes part in a transaction the caller already has open.
        /// </summary>
        public void DeletePurchaseOrderLine(int purchaseOrderLineID)
        {
            _purchaseOrderDAL.DeletePurchaseOrderLine(purchaseOrderLineID);
        }

        /// <summary>
        /// 구매주문을 삭제합니다.
        /// </summary>
        /// <param name="purchaseOrders"></param>
        /// <returns></returns>
        public int DeletePurchaseOrder(ObservableCollection<PurchaseOrder> purchaseOrders)
        {
            // All selected orders are deleted inside one scope. The first zero result returns 0
            // and rolls back the deletes already made in this call; orders that are not selected
            // are skipped.
            using (TransactionScope ts = new TransactionScope())
            {
                foreach (var item in purchaseOrders)
                {
                    if (item.IsSelected)
                    {
                        var resultCode = _purchaseOrderDAL.DeletePurchaseOrder(item.PurchaseOrderID);
                        if (resultCode == 0)
                        {
                            return 0;
                        }
                    }
                }
                ts.Complete();
            }
            // 1 means every selected order was deleted. It is also returned when no order was
            // selected at all.
            return 1;
        }

        /// <summary>
        /// 필터에 따른 구매주문 목록을 가져옵니다.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageRowCount"></param>
        /// <param name="purchaseOrderNumber"></param>
        /// <param name="vendorName"></param>
        /// <param name="purchaseType"></param>
        /// <param name="purchaseStatus"></param>
        /// <param name="orderedDateFrom"></param>
        /// <param name="orderedDateTo"></param>
        /// <param name="sortByDescPurchaseOrderNumber"></param>
        /// <param name="sortByDescVendorName"></param>
        /// <param name="sortByDescPurchaseType"></param>
        /// <param name="sortByDescPurchaseStatus"></param>
        /// <param name="sortByDescOrderedDate"></param>
        /// <param name="numberOfTotalRows"></param>
        /// <param name="numberOfFilteredRows"></param>
        /// <returns></returns>
        public ObservableCollection<PurchaseOrder> GetPurchaseOrdersByFilter(uint pageNumber, uint pageRowCount, string purchaseOrderNumber, string vendorName, ObservableCollection<Code> purchaseType, ObservableCollection<Code> purchaseStatus, DateTime? orderedDateFrom, DateTime? orderedDateTo, bool? sortByDescPurchaseOrderNumber, bool? sortByDescVendorName, bool? sortByDescPurchaseType, bool? sortByDescPurchaseStatus, bool? sortByDescOrderedDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<PurchaseOrder> purchaseOrders = new ObservableCollection<PurchaseOrder>();
            List<Vendor> vendors = new List<Vendor>();

            // The chosen type and status codes are passed as single-column tables of CodeID values
            // under the column name ID. An empty collection gives an empty table, and a null
            // collection throws at the foreach.
            DataTable dtPurchaseTypes = new DataTable();
            dtPurchaseTypes.Columns.Add(new DataColumn("ID", typeof(System.Int32)));
            foreach (var code in purchaseType)
                dtPurchaseTypes.Rows.Add(new object[] { code.CodeID });

            DataTable dtPurchaseStatuses = new DataTable();
            dtPurchaseStatuses.Columns.Add(new DataColumn("ID", typeof(System.Int32)));
            foreach (var code in purchaseStatus)
                dtPurchaseStatuses.Rows.Add(new object[] { code.CodeID });

            // Provider에서 Dataset 호출
            DataSet ds = _purchaseOrderDAL.GetPurchaseOrdersByFilter(pageNumber, pageRowCount, purchaseOrderNumber, vendorName, dtPurchaseTypes, dtPurchaseStatuses, orderedDateFrom, orderedDateTo, sortByDescPurchaseOrderNumber, sortByDescVendorName, sortByDescPurchaseType, sortByDescPurchaseStatus, sortByDescOrderedDate, ref numberOfTotalRows, ref numberOfFilteredRows);

            // Table 0 holds vendor rows. They are used only to resolve each order's vendor_id
            // below, and an id not found among them leaves Vendor null.
            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    vendors.Add(new Vendor()
                    {
                        VendorID = row.Field<int>("vendor_id"),
                        VendorName = row.Field<string>("vendor_name"),
                        VendorDescription = row.Field<string>("vendor_description"),
                    });
                }
            }

            if (ds.Tables.Count > 2)
            {
                DataTable dt = ds.Tables[1];

                foreach (DataRow row in dt.Rows)
                {
                    // Only list-level fields are filled: no lines, contacts or bank details.
                    // TotalPrice is not computed here the way it is in GetPurchaseOrderByID.
                    purchaseOrders.Add(new PurchaseOrder()
                    {
                        PurchaseOrderID = row.Field<int>("purchase_order_id"),
                        PurchaseOrderNumber = row.Field<string>("purchase_order_number"),
                        Vendor = vendors.Find(c => c.VendorID == row.Field<int>("vendor_id")),
                        OrderedDate = row.Field<DateTime>("ordered_date"),
                        PurchaseType = _purchaseTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("purchase_type_id")),
                        PurchaseStatus = _purchaseStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("purchase_status_id")),
                        PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("payment_terms_id")),
                        PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("payment_method_id")),
                        TotalSupplyPrice = double.Parse(row["total_supply_price"].ToString()),
                        TotalVat = double.Parse(row["total_vat"].ToString()),
                        Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id")),
                        ModifiedDate = row.Field<DateTime>("modified_date"),
                    });
                }
            }

            // 전체건수, 필터링된 건수 구하기
            if (ds.Tables.Count > 1)
            {
                // The counts come from the first row of table 2 and overwrite whatever the DAL
                // wrote through the ref parameters; each int value is cast to uint. Reading
                // Rows[0] requires that table to contain at least one row.
                DataTable dt = ds.Tables[2];
                DataRow row = dt.Rows[0];

                numberOfTotalRows = (uint)row.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)row.Field<int>("filtered_row_count");
            }
            return purchaseOrders;
        }
        #endregion
    }
}
