/*
 * Exercises the purchase order, purchase receipt, inventory list and inventory transaction
 * services with xUnit, building each service over hand-written DAL doubles. The doubles record the
 * headers, lines and call texts written to them, and answer reads with fixed tables built by the
 * Table and Set helpers. One shared code double feeds every code list, so services resolve
 * statuses and transaction types by name. InventoryDAL keeps on-hand quantities in a dictionary
 * keyed by product, lot and location. InventTransService posts through an InventoryService over
 * that DAL, so tests read quantities back after posting.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Models;
using BELTATRO.Module.Distribution.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Xunit;
using static BELTATRO.Tests.TestSupport;

// Several services (LocationService, LotService, PurchaseOrderService, ...) keep their DAL in a static
// field, so test classes giving them different DAL doubles must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BELTATRO.Tests
{
    /// <summary>
    /// Purchase orders, purchase receipts, the inventory list and the inventory transactions, each
    /// through its service over in-test DAL doubles answering like the procedures in database/.
    /// </summary>
    public class PurchasingInventoryTests
    {
        #region Doubles
        /// <summary>USP_Infra_GetAllCodes: the code names of each type, numbered from 1.</summary>
        private static readonly Dictionary<string, string[]> CodeNames = new Dictionary<string, string[]>
        {
            ["InventTransType"] = new[] { "InventoryReceipt", "InventoryIssue", "InventoryMovement", "InventoryAdjustment", "PurchaseReceipt", "SalesIssue" },
            ["PurchaseStatus"] = new[] { "NA", "OpenPurchaseOrder", "Receipt", "Cancelled" },
        };

        /// <summary>
        /// Answers each code type with one row per name: the ID is the position plus one, and the
        /// name fills the other three columns. For example, PurchaseReceipt is ID 5 of
        /// InventTransType and Receipt is ID 3 of PurchaseStatus. Types missing from CodeNames,
        /// such as lot type or UOM, get an empty list.
        /// </summary>
        private static readonly CodeDALDouble Codes = new CodeDALDouble(type =>
            (CodeNames.TryGetValue(type, out string[] names) ? names : new string[0]).Select((n, i) => new object[] { i + 1, n, n, n }).ToArray());
        /// <summary>
        /// Passed to every write as the login user; no test asserts on its ID.
        /// </summary>
        private static readonly LoginUser User = new LoginUser(null) { AppUserID = 7 };
        /// <summary>
        /// IDs 1 and 2 match the rows of LocationDAL.GetLocations. They are also the location part
        /// of the on-hand keys, so inventory[5, null, 1] reads Board at Store without a lot.
        /// </summary>
        private static readonly Location Store = new Location { LocationID = 1, LocationName = "Store" };
        private static readonly Location Shop = new Location { LocationID = 2, LocationName = "Shop" };
        /// <summary>
        /// ProductID 5 is the first part of every on-hand key and matches product_id 5 in the
        /// inventory rows.
        /// </summary>
        private static readonly Product Board = new Product { ProductID = 5, ProductNumber = "P-5", ProductName = "Board" };

        /// <summary>The purchase order procedures: each write is recorded and gets the next ID (0 when told to fail).</summary>
        private class PurchaseOrderDAL : IPurchaseOrderDAL
        {
            /// <summary>
            /// Every write as text, carrying the IDs and names that matter. Tests compare the whole
            /// list in order, so call order is part of what is checked.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// The last header passed to insert or update, so a test can see what the service
            /// filled in before writing.
            /// </summary>
            public PurchaseOrder Order;
            /// <summary>
            /// When set, InsertPurchaseOrderLine returns 0 without recording a call or using up an
            /// ID.
            /// </summary>
            public bool FailLines;
            /// <summary>
            /// Starts at 100, so the first Next gives 101. The first test expects that as the new
            /// order ID and as the order ID on its line and contact writes.
            /// </summary>
            private int _id = 100;

            private int Next(string call) { Calls.Add(call); return ++_id; }
            /// <summary>
            /// A call to any member that throws NotSupportedException fails the test that made it.
            /// These stubs therefore also mark DAL calls a scenario must not reach.
            /// </summary>
            public DataSet GetPurchaseOrdersByFilter(uint pageNumber, uint pageRowCount, string purchaseOrderNumber, string vendorName, DataTable tPTF, DataTable tPSF, DateTime? orderedDateFrom, DateTime? orderedDateTo, bool? sortByDescPurchaseOrderNumber, bool? sortByDescVendorName, bool? sortByDescPurchaseType, bool? sortByDescPurchaseStatus, bool? sortByDescOrderedDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public DataSet GetPurchaseOrderByID(int purchaseOrderID) => throw new NotSupportedException();
            /// <summary>
            /// Fixed number that the first test expects the service to put on a new order.
            /// </summary>
            public string GeneratePurchaseOrderNumber() => "PO-0001";
            public int InsertPurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser) { Order = purchaseOrder; return Next("InsertPurchaseOrder"); }
            /// <summary>
            /// Returns the order's own ID without advancing the counter, which is why the update
            /// test gets 8 back.
            /// </summary>
            public int UpdatePurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser) { Order = purchaseOrder; Calls.Add("UpdatePurchaseOrder"); return purchaseOrder.PurchaseOrderID; }
            public int InsertPurchaseContact(int purchaseOrderID, PurchaseContact purchaseContact, ILoginUser loginUser) => Next("InsertPurchaseContact " + purchaseOrderID + " " + purchaseContact.ContactPersonName);
            public int UpdatePurchaseContact(PurchaseContact purchaseContact, ILoginUser loginUser) => Next("UpdatePurchaseContact " + purchaseContact.PurchaseContactID);
            public void DeletePurchaseContact(int purchaseContactID) => Calls.Add("DeletePurchaseContact " + purchaseContactID);
            /// <summary>
            /// The call text includes the product ID and the status name, so both must be set on
            /// every added line. This lets the first test check that the service marked the line
            /// OpenPurchaseOrder.
            /// </summary>
            public int InsertPurchaseOrderLine(int purchaseOrderID, PurchaseOrderLine purchaseOrderLine, ILoginUser loginUser)
                => FailLines ? 0 : Next("InsertPurchaseOrderLine " + purchaseOrderID + " " + purchaseOrderLine.Product.ProductID + " " + purchaseOrderLine.PurchaseStatus.CodeName);
            public int UpdatePurchaseOrderLine(PurchaseOrderLine purchaseOrderLine, ILoginUser loginUser) => Next("UpdatePurchaseOrderLine " + purchaseOrderLine.PurchaseOrderLineID);
            public void DeletePurchaseOrderLine(int purchaseOrderLineID) => Calls.Add("DeletePurchaseOrderLine " + purchaseOrderLineID);
            public int DeletePurchaseOrder(int salesOrderID) => throw new NotSupportedException();
        }

        /// <summary>USP_Distribution_GetLots and InsertLot.</summary>
        private class LotDAL : ILotDAL
        {
            /// <summary>
            /// Lot numbers in insert order. InsertLot returns 40 plus the count, so the first new
            /// lot of a test gets ID 41 and the second 42.
            /// </summary>
            public readonly List<string> Inserted = new List<string>();
            /// <summary>
            /// Whatever name is asked for, returns one lot with ID 3 and number "L-3". The
            /// inventory list test uses this to map lot_id 3 to "L-3".
            /// </summary>
            public DataSet GetLots(string lotName) => Set(Table("lot_id,lot_number,lot_type_id,lot_description,modified_by,name", new object[] { 3, "L-3", 0, null, 0, null }));
            public int InsertLot(Lot lot, ILoginUser loginUser) { Inserted.Add(lot.LotNumber); return 40 + Inserted.Count; }
            public DataSet GetLotByID(int lotID) => throw new NotSupportedException();
            public DataTable GetLotByNumber(string lotNumber) => throw new NotSupportedException();
            public int UpdateLot(Lot lot, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteLot(int lotID) => throw new NotSupportedException();
        }

        /// <summary>USP_Distribution_GetLocations.</summary>
        private class LocationDAL : ILocationDAL
        {
            /// <summary>
            /// Returns the same two locations for any filter; the inventory list maps location_id 2
            /// to "Shop" through this list.
            /// </summary>
            public DataSet GetLocations(string locationName, bool chkDelete) => Set(Table("location_id,location_name,deleted_flag", new object[] { 1, "Store", false }, new object[] { 2, "Shop", false }));
            public DataSet GetLocationByID(int locationID) => throw new NotSupportedException();
            public int InsertLocation(Location location, ILoginUser loginUser) => throw new NotSupportedException();
            public int UpdateLocation(Location location, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteLocation(int locationID, int appUserID) => throw new NotSupportedException();
        }

        /// <summary>
        /// Returns an empty user list for any search; InventoryService is given it as a dependency.
        /// </summary>
        private class AppUserService : IAppUserService
        {
            public ObservableCollection<AppUser> GetUsers(string searchText, bool chkDelete) => new ObservableCollection<AppUser>();
            public AppUser GetUserByID(int userID) => throw new NotSupportedException();
            public int AddUser(AppUser user, ILoginUser LoginUser) => throw new NotSupportedException();
            public void UpdateUser(AppUser user, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteUser(int userID, ILoginUser loginUser) => throw new NotSupportedException();
            public void ChangePassword(AppUser user, ILoginUser loginUser) => throw new NotSupportedException();
        }

        /// <summary>
        /// The inventory procedures: UpdateInventory adds the quantity to the row of its product, lot
        /// and location (USP_Distribution_UpdateInventory), GetInventory reads it back.
        /// </summary>
        private class InventoryDAL : IInventoryDAL
        {
            /// <summary>
            /// On-hand quantity per product ID, lot ID and location ID. A null lot or location is a
            /// key of its own, separate from any ID.
            /// </summary>
            public readonly Dictionary<(int, int?, int?), double> OnHand = new Dictionary<(int, int?, int?), double>();
            /// <summary>
            /// Captures a fixed subset of the filter arguments in order, and of the sort flags only
            /// descQty, for the list test to compare.
            /// </summary>
            public object[] FilterArguments;

            /// <summary>
            /// Reads 0 for any combination never posted, so a test can read a location before
            /// anything arrives there.
            /// </summary>
            public double this[int productID, int? lotID, int? locationID] => OnHand.TryGetValue((productID, lotID, locationID), out double qty) ? qty : 0;

            /// <summary>
            /// Adds the posted quantity to what is already held. An outflow only shows as a
            /// decrease if the service posts a negative quantity, for example 10 plus -3 gives 7.
            /// </summary>
            public int UpdateInventory(Inventory inventory, ILoginUser loginUser)
            {
                // Product must be set; a missing lot or location becomes null in the key.
                var key = (inventory.Product.ProductID, inventory.Lot?.LotID, inventory.Location?.LocationID);
                OnHand[key] = this[key.Item1, key.Item2, key.Item3] + inventory.Qty;
                return 1;
            }

            /// <summary>
            /// Returns the held quantity as a decimal row when the key has been posted. Otherwise
            /// it returns an empty table with the same columns, not a zero row.
            /// </summary>
            public DataTable GetInventory(int productID, int? lotID, int? locationID) => OnHand.ContainsKey((productID, lotID, locationID))
                ? Table("product_id,product_name,product_number,qty", new object[] { productID, "Board", "P-5", (decimal)this[productID, lotID, locationID] })
                : Table("product_id,product_name,product_number,qty");

            public DataSet GetInventoriesByFilter(uint pageNumber, uint pageRowCount, string productName, string productNumber, Code productType2, string locationName, string lotNumber, string standard, bool? descProductName, bool? descProductNumber, bool? descProductType2, bool? descLoactionName, bool? descLotNumber, bool? descQty, bool? descStandard, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
            {
                FilterArguments = new object[] { pageNumber, pageRowCount, productName, productNumber, productType2, locationName, lotNumber, standard, descQty };
                // One inventory row plus a count table. product_type2_id and uom_id are null;
                // lot_id 3 and location_id 2 are resolved by name through LotDAL and LocationDAL.
                // The second table gives 30 total and 1 filtered rows, which the service returns
                // through its ref parameters.
                return Set(Table("inventory_id,product_id,product_name,product_number,product_type2_id,standard,uom_id,lot_id,location_id,qty",
                                 new object[] { 9, 5, "Board", "P-5", null, "10x20", null, 3, 2, 12.5m }),
                           Table("total_row_count,filtered_row_count", new object[] { 30, 1 }));
            }

            public DataSet GetInventoryiesBySalesOrder(int salesOrderID) => throw new NotSupportedException();
            public DataSet GetInventoryiesByProduct(int productID) => throw new NotSupportedException();
            public DataTable GetInventoriesByLocation(int locationID, string productNumber, string productName, string lotNumber) => throw new NotSupportedException();
            public DataSet GetInventoriesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public DataTable GetInventoriesByProductID(int productID, string lotNumber) => throw new NotSupportedException();
            public DataTable GetInventoriesByLotNumber(int productID, string lotNumber) => throw new NotSupportedException();
            public DataTable GetPossibleSalesIssueReturn(int salesOrderID, int productID, string lotNumber) => throw new NotSupportedException();
            public DataSet GetInventoriesForIntermediateProduct(int productID) => throw new NotSupportedException();
        }

        /// <summary>The inventory transaction procedures: headers and lines are recorded (InsertInventTransLine posts nothing).</summary>
        private class InventTransDAL : IInventTransDAL
        {
            /// <summary>
            /// Every line passed in, in order. Lines are only recorded here, so the on-hand changes
            /// tests observe come from InventoryService over InventoryDAL.
            /// </summary>
            public readonly List<InventTransLine> Lines = new List<InventTransLine>();
            public InventTrans Header;

            /// <summary>
            /// The fixed header ID 60 is what InsertInventTrans returns in the lot test.
            /// </summary>
            public int InsertInventTrans(InventTrans inventTrans, ILoginUser loginUser) { Header = inventTrans; return 60; }
            /// <summary>
            /// Returns the running line count as the new line ID.
            /// </summary>
            public int InsertInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser) { Lines.Add(inventTransLine); return Lines.Count; }
            public int InsertInventTransForSales(string transactionTypeName, DateTime transactionDate, int customerID, int salesOrderID, int? pickingListID, int transactionReasonID, int appUserID) => throw new NotSupportedException();
            public QueryResult InsertInventTransLineForSales(int inventTransID, int productID, int locationFromID, int locationToID, int? lotID, int salesLineID, int? pickingListLineID, double qty, int appUserID) => throw new NotSupportedException();
            public QueryResult InsertInventTransLineBySerialForSales(string serialNumber, int inventTransID, int appUserID) => throw new NotSupportedException();
            public QueryResult InsertInventTransLineOnlyForSales(int inventTransID, int productID, int salesLineID, int? pickingListLineID, double qty, int appUserID) => throw new NotSupportedException();
            public DataTable GetInventTransLineByInventTransID(int inventTransID) => throw new NotSupportedException();
            public DataTable GetInventTransByID(int inventTransID) => throw new NotSupportedException();
            public int UpdateInventTrans(InventTrans inventTrans, ILoginUser loginUser) => throw new NotSupportedException();
            public int UpdateInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteInventTrans(int inventTransID) => throw new NotSupportedException();
            public void DeleteInventTransLine(int inventTransLineID) => throw new NotSupportedException();
            public DataSet GetInventoryReceiptsByFilter(uint pageNumber, uint pageRowCount, int transactionTypeID, string customerName, string vendorName, string locationFrom, string locationTo, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descTransactionType, bool? descCustomerName, bool? descVendorName, bool? descTransactionDate, bool? descLocationFrom, bool? descLocationTo, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public DataSet GetInventTransProductByFiltersAndSortOrder(uint pageNumber, uint pageRowCount, int productID, string lotNumber, int transactionTypeID, string customerName, string vendorName, int locationFromID, int locationToID, DateTime transactionDateFrom, DateTime transactionDateTo, bool? descLotNumber, bool? descTransactionType, bool? descTransactionDate, bool? descCustomerName, bool? descVendorName, bool? descLocationFrom, bool? descLocationTo, bool? descQty, bool? descReason, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public int PostInventTransForProduction(string transactionTypeName, DateTime transactionDate, int productionOrderID, int appUserID) => throw new NotSupportedException();
            public QueryResult PostInventTransLineForProduction(int inventTransID, int productID, int? locationFromID, int? locationToID, int? lotID, double qty, int appUserID, bool? productNegative) => throw new NotSupportedException();
            public DataSet GetInventTransListBySalesOrderID(int salesOrderID) => throw new NotSupportedException();
            public DataSet CreateLot(string lotNumber, int appUserID) => throw new NotSupportedException();
        }

        /// <summary>The purchase receipt procedures: headers (PostInventTrans) and lines (PostInventTransLine) are recorded.</summary>
        private class PurchaseReceiptDAL : IPurchaseReceiptDAL
        {
            public PurchaseReceipt Header;
            public readonly List<PurchaseReceiptLine> Lines = new List<PurchaseReceiptLine>();

            /// <summary>
            /// The fixed header ID 70 is returned by the receipt service and expected as the
            /// InventTransID on each posted line.
            /// </summary>
            public int InsertPurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser) { Header = purchaseReceipt; return 70; }
            /// <summary>
            /// Always returns 0. The receipt test still expects 70 from the service, so a 0 here
            /// does not make the receipt fail.
            /// </summary>
            public int InsertPurchaseReceiptLine(PurchaseReceiptLine purchaseReceiptLine, ILoginUser loginUser) { Lines.Add(purchaseReceiptLine); return 0; }
            public DataSet GetPurchaseReceiptByPurchaseOrderID(int purchaseOrderID) => throw new NotSupportedException();
            public DataTable GetPurchaseReceiptRecord(int purchaseOrderID) => throw new NotSupportedException();
            public DataTable GetPurchaseReceiptLineRecord(int purchaseOrderID) => throw new NotSupportedException();
            /// <summary>
            /// Returns 70 so the status test can run through UpdatePurchaseReceipt.
            /// </summary>
            public int UpdatePurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser) => 70;
            public int UpdatePurchaseReceiptLine(PurchaseReceiptLine purchaseReceiptLine, ILoginUser loginUser) => throw new NotSupportedException();
            public DataTable GetPurchaseReceiptLineByLineID(int purchaseReceiptLineiD) => throw new NotSupportedException();
        }

        /// <summary>The order a receipt belongs to: read by ID, and the updated one kept.</summary>
        private class PurchaseOrders : IPurchaseOrderService
        {
            /// <summary>
            /// The last order passed to UpdatePurchaseOrder; the status test reads its
            /// PurchaseStatus.
            /// </summary>
            public PurchaseOrder Updated;
            /// <summary>
            /// A fresh order holding only its ID, so any status found on Updated was set by the
            /// receipt service.
            /// </summary>
            public PurchaseOrder GetPurchaseOrderByID(int purchaseOrderID) => new PurchaseOrder { PurchaseOrderID = purchaseOrderID };
            public int UpdatePurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginuser) { Updated = purchaseOrder; return purchaseOrder.PurchaseOrderID; }
            public ObservableCollection<PurchaseOrder> GetPurchaseOrdersByFilter(uint pageNumber, uint pageRowCount, string purchaseOrderNumber, string vendorName, ObservableCollection<Code> purchaseType, ObservableCollection<Code> purchaseStatus, DateTime? orderedDateFrom, DateTime? orderedDateTo, bool? sortByDescPurchaseOrderNumber, bool? sortByDescVendorName, bool? sortByDescPurchaseType, bool? sortByDescPurchaseStatus, bool? sortByDescOrderedDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public int InsertPurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeletePurchaseOrderLine(int purchaseOrderLineID) => throw new NotSupportedException();
            public int DeletePurchaseOrder(ObservableCollection<PurchaseOrder> purchaseOrders) => throw new NotSupportedException();
        }

        /// <summary>
        /// Statuses come from the shared code double: NA is ID 1, OpenPurchaseOrder 2, Receipt 3,
        /// Cancelled 4.
        /// </summary>
        private static PurchaseOrderService NewPurchaseOrderService(PurchaseOrderDAL dal)
            => new PurchaseOrderService(dal, null, new PurchaseStatusCodes(Codes), null, null, null, null, null, null);

        // LotService keeps its DAL in a static field, so every service of a test shares one LotDAL.
        private static InventoryService NewInventoryService(InventoryDAL dal, LotDAL lotDAL)
            => new InventoryService(dal, null, new LocationService(new LocationDAL()), new AppUserService(), new LotService(lotDAL, new LotTypeCodes(Codes)),
                                    null, new ProductType2Codes(Codes), new UOMCodes(Codes));

        /// <summary>
        /// Gives the service a LotService over the test's LotDAL and an InventoryService over its
        /// InventoryDAL, so postings land in that dictionary. Lot inserts show up in the same
        /// LotDAL the test holds.
        /// </summary>
        private static InventTransService NewInventTransService(InventTransDAL dal, InventoryDAL inventoryDAL, LotDAL lotDAL)
            => new InventTransService(dal, null, new InventTransTypeCodes(Codes), null, null, new InventTransReasonCodes(Codes), new UOMCodes(Codes), new ProductType2Codes(Codes),
                                      User, null, null, new LotService(lotDAL, new LotTypeCodes(Codes)), null, null, NewInventoryService(inventoryDAL, lotDAL), null);

        /// <summary>
        /// Resolves the transaction type by name through the shared code double. Single throws if
        /// the name is missing or appears twice. The lines are copied into a new observable
        /// collection.
        /// </summary>
        private static InventTrans Trans(string type, params InventTransLine[] lines)
            => new InventTrans { TransactionType = new InventTransTypeCodes(Codes).ListOfCodes.Single(c => c.CodeName == type), ListOfInventTransLine = new ObservableCollection<InventTransLine>(lines) };
        #endregion

        [Fact]
        public void APurchaseOrderIsSavedOpenWithItsNumberLinesAndContacts()
        {
            var dal = new PurchaseOrderDAL();
            // Sets no order number and no status, so both must come from the service.
            var order = new PurchaseOrder { Vendor = new Vendor { VendorID = 2 }, OrderedDate = DateTime.Today };
            order.PurchaseOrderLine.Add(new PurchaseOrderLine { Action = ListAction.Add, Product = Board, Qty = 3, UnitPrice = 1000 });
            order.PurchaseContacts.Add(new PurchaseContact { Action = ListAction.Add, ContactPersonName = "Kim" });

            // The service returns the ID from the header insert: 101, the first value of the
            // double's counter.
            int id = NewPurchaseOrderService(dal).InsertPurchaseOrder(order, User);

            Assert.Equal(101, id);
            // The number comes from GeneratePurchaseOrderNumber and the status is
            // OpenPurchaseOrder, although the order set neither.
            Assert.Equal(("PO-0001", "OpenPurchaseOrder"), (dal.Order.PurchaseOrderNumber, dal.Order.PurchaseStatus.CodeName));
            // The header is written first so its ID can go on the line and the contact. Lines are
            // written before contacts, and the line carries product 5 and the open status.
            Assert.Equal(new[] { "InsertPurchaseOrder", "InsertPurchaseOrderLine 101 5 OpenPurchaseOrder", "InsertPurchaseContact 101 Kim" }, dal.Calls);
            // After saving, every added line and contact has its Action reset to None.
            Assert.All(order.PurchaseOrderLine.Cast<DomainObject>().Concat(order.PurchaseContacts), o => Assert.Equal(ListAction.None, o.Action));
        }

        [Fact]
        public void UpdatingAPurchaseOrderWritesEachLineAndContactByItsActionAndStopsAtAFailedLine()
        {
            var dal = new PurchaseOrderDAL();
            var order = new PurchaseOrder { PurchaseOrderID = 8, PurchaseStatus = new Code { CodeName = "NA" } };
            order.PurchaseOrderLine.Add(new PurchaseOrderLine { PurchaseOrderLineID = 1, Action = ListAction.Update });
            order.PurchaseOrderLine.Add(new PurchaseOrderLine { PurchaseOrderLineID = 2, Action = ListAction.Delete });
            // This line has no Action set, and the test expects it to produce no call and to stay
            // in the list.
            order.PurchaseOrderLine.Add(new PurchaseOrderLine { PurchaseOrderLineID = 3 });
            order.PurchaseContacts.Add(new PurchaseContact { PurchaseContactID = 4, Action = ListAction.Update });
            order.PurchaseContacts.Add(new PurchaseContact { PurchaseContactID = 5, Action = ListAction.Delete });

            // The result is the order's own ID, 8, as returned by the double's
            // UpdatePurchaseOrder.
            Assert.Equal(8, NewPurchaseOrderService(dal).UpdatePurchaseOrder(order, User));
            // Header first, then lines in list order, then contacts, each by its Action. The line
            // without an Action gives no call.
            Assert.Equal(new[] { "UpdatePurchaseOrder", "UpdatePurchaseOrderLine 1", "DeletePurchaseOrderLine 2", "UpdatePurchaseContact 4", "DeletePurchaseContact 5" }, dal.Calls);
            Assert.Equal(new[] { 1, 3 }, order.PurchaseOrderLine.Select(l => l.PurchaseOrderLineID));
            // The deleted contact 5 is removed as well.
            Assert.Equal(new[] { 4 }, order.PurchaseContacts.Select(c => c.PurchaseContactID));

            // With FailLines set, inserting a line returns 0.
            var failing = new PurchaseOrderDAL { FailLines = true };
            var added = new PurchaseOrder { PurchaseOrderID = 8, PurchaseStatus = new Code() };
            // Product and PurchaseStatus are set because the double formats both into its call
            // text.
            added.PurchaseOrderLine.Add(new PurchaseOrderLine { Action = ListAction.Add, Product = Board, PurchaseStatus = new Code() });
            added.PurchaseContacts.Add(new PurchaseContact { Action = ListAction.Add });
            // The failed line makes the whole update return 0, and the service writes no contact
            // after it.
            Assert.Equal(0, NewPurchaseOrderService(failing).UpdatePurchaseOrder(added, User));
            Assert.DoesNotContain(failing.Calls, c => c.StartsWith("InsertPurchaseContact"));
        }

        [Fact]
        public void APurchaseReceiptPostsItsReceivedRowsAsAPurchaseReceiptThatRaisesOnHand()
        {
            var dal = new PurchaseReceiptDAL();
            var lots = new LotDAL();
            var receipt = new PurchaseReceipt { PurchaseOrderID = 8, Vendor = new Vendor { VendorID = 2 }, TransactionDate = DateTime.Today };
            // Two order lines, ordering 10 and 5 of Board.
            receipt.PurchaseReceiptLine.Add(new PurchaseReceiptLine { PurchaseOrderLineID = 11, Product = Board, OrderQty = 10 });
            receipt.PurchaseReceiptLine.Add(new PurchaseReceiptLine { PurchaseOrderLineID = 12, Product = Board, OrderQty = 5 });
            // Received rows are tied to order lines by PurchaseOrderLineID. The second row
            // receives nothing, and the first carries a lot with no ID yet.
            var received = new ObservableCollection<Inventory>
            {
                new Inventory { PurchaseOrderLineID = 11, ReceiptQty = 4, Location = Store, Lot = new Lot { LotNumber = "NEW-1" } },
                new Inventory { PurchaseOrderLineID = 12, ReceiptQty = 0, Location = Store },
            };
            // The lot service wraps the test's LotDAL so the new lot insert can be checked.
            var service = new PurchaseReceiptService(dal, null, null, null, new LotService(lots, new LotTypeCodes(Codes)), null, null, null, null, new InventTransTypeCodes(Codes), null);

            // Returns the header ID 70 from the double.
            Assert.Equal(70, service.InsertPurchaseReceipt(receipt, received, User));

            // The service gives the header the PurchaseReceipt transaction type.
            Assert.Equal("PurchaseReceipt", dal.Header.TransactionType.CodeName);
            // Only one line is posted: the row with ReceiptQty 0 writes nothing.
            var line = Assert.Single(dal.Lines);
            Assert.Equal((70, 11, 4.0, Store, 41), (line.InventTransID, line.PurchaseOrderLineID, line.ReceiptQty, line.LocationTo, line.Lot.LotID));
            // Only the lot with no ID is inserted, by its number.
            Assert.Equal(new[] { "NEW-1" }, lots.Inserted);

            // The same type posted as an inventory transaction raises on-hand where it arrives.
            var inventory = new InventoryDAL();
            // Uses a separate InventTransService over fresh doubles, so this part does not depend
            // on the receipt above.
            NewInventTransService(new InventTransDAL(), inventory, new LotDAL())
                .InsertInventTrans(Trans("PurchaseReceipt", new InventTransLine { Product = Board, LocationTo = Store, Qty = 4 }), User);
            // The 4 posted as a PurchaseReceipt lands under Board, no lot, Store.
            Assert.Equal(4, inventory[5, null, 1]);
        }

        [Fact]
        public void AfterAReceiptTheOrderIsReceivedOnlyWhenEveryLineIsReceivedInFull()
        {
            // Builds a fresh receipt on each call: the first line is fully received, and the
            // second orders 5 and receives the given quantity.
            string StatusAfter(double received)
            {
                var orders = new PurchaseOrders();
                var receipt = new PurchaseReceipt { PurchaseOrderID = 8 };
                receipt.PurchaseReceiptLine.Add(new PurchaseReceiptLine { OrderQty = 10, ReceiptQty = 10 });
                receipt.PurchaseReceiptLine.Add(new PurchaseReceiptLine { OrderQty = 5, ReceiptQty = received });
                // PurchaseOrders supplies the order by ID and keeps the updated one for the check
                // below.
                new PurchaseReceiptService(new PurchaseReceiptDAL(), null, null, null, null, null, orders, null, null, new InventTransTypeCodes(Codes), new PurchaseStatusCodes(Codes))
                    .UpdatePurchaseReceipt(receipt, User);
                return orders.Updated.PurchaseStatus.CodeName;
            }

            // Both lines received in full (10 of 10, 5 of 5) set the order to Receipt.
            Assert.Equal("Receipt", StatusAfter(5));
            // With only 3 of 5 on the second line, the order gets NA instead.
            Assert.Equal("NA", StatusAfter(3));
        }

        [Fact]
        public void TheInventoryListPassesItsFiltersAndMapsEachRowWithItsLotAndLocation()
        {
            var dal = new InventoryDAL();
            uint total = 0, filtered = 0;

            // Page 2 of 20 rows, with filters for name, number, location, lot and standard, no
            // product type, and only the qty sort flag set (descending).
            var rows = NewInventoryService(dal, new LotDAL()).GetInventoriesByFilter(2, 20, "Bo", "P-", null, "Sh", "L-", "10", null, null, null, null, null, true, null, ref total, ref filtered);

            // The service passes every captured argument through unchanged.
            Assert.Equal(new object[] { 2u, 20u, "Bo", "P-", null, "Sh", "L-", "10", true }, dal.FilterArguments);
            var row = Assert.Single(rows);
            // Lot "L-3" comes from lot_id 3 through LotDAL and "Shop" from location_id 2 through
            // LocationDAL. The decimal 12.5 becomes the double Qty.
            Assert.Equal((9, "P-5", "10x20", "L-3", "Shop", 12.5), (row.InventoryID, row.Product.ProductNumber, row.Product.Standard, row.Lot.LotNumber, row.Location.LocationName, row.Qty));
            // The counts come from the second table of the result set.
            Assert.Equal((30u, 1u), (total, filtered));
        }

        [Fact]
        public void EachInventoryTransactionChangesOnHandAsItsTypeSays()
        {
            var inventory = new InventoryDAL();
            var service = NewInventTransService(new InventTransDAL(), inventory, new LotDAL());
            // Builds one Board line between two locations; null stands for no source or no target.
            InventTransLine Line(Location from, Location to, double qty) => new InventTransLine { Product = Board, LocationFrom = from, LocationTo = to, Qty = qty };

            // A receipt adds 10 at Store.
            service.InsertInventTrans(Trans("InventoryReceipt", Line(null, Store, 10)), User);
            Assert.Equal(10, inventory[5, null, 1]);

            // An issue from Store lowers it from 10 to 7. Because the double only adds, the
            // service must post -3.
            service.InsertInventTrans(Trans("InventoryIssue", Line(Store, null, 3)), User);
            Assert.Equal(7, inventory[5, null, 1]);

            // A movement takes 2 from Store (7 to 5) and adds 2 at Shop.
            service.InsertInventTrans(Trans("InventoryMovement", Line(Store, Shop, 2)), User);
            Assert.Equal((5.0, 2.0), (inventory[5, null, 1], inventory[5, null, 2]));

            // An adjustment sets Store to 9 instead of adding to it: from 5, the double must
            // receive +4.
            service.InsertInventTrans(Trans("InventoryAdjustment", Line(null, Store, 9)), User);
            Assert.Equal(9, inventory[5, null, 1]);
            // An adjustment to 0 clears Shop from 2 to 0 rather than leaving it unchanged.
            service.InsertInventTrans(Trans("InventoryAdjustment", Line(null, Shop, 0)), User);
            Assert.Equal(0, inventory[5, null, 2]);
        }

        [Fact]
        public void ATransactionLineWithANewLotCreatesTheLotFirstAndPostsUnderIt()
        {
            var dal = new InventTransDAL();
            var inventory = new InventoryDAL();
            var lots = new LotDAL();

            // The first line carries a lot with no ID; the second carries the existing lot 3.
            int id = NewInventTransService(dal, inventory, lots).InsertInventTrans(
                Trans("InventoryReceipt", new InventTransLine { Product = Board, LocationTo = Shop, Qty = 6, Lot = new Lot { LotNumber = "NEW-2" } },
                                          new InventTransLine { Product = Board, LocationTo = Shop, Qty = 1, Lot = new Lot { LotID = 3, LotNumber = "L-3" } }), User);

            // The service returns the header ID 60 from the double.
            Assert.Equal(60, id);
            // Only the lot without an ID is inserted; the existing lot 3 is not.
            Assert.Equal(new[] { "NEW-2" }, lots.Inserted);
            // The new lot's ID, 41, is written into its line before the line is posted; the second
            // line keeps lot 3.
            Assert.Equal(new int?[] { 41, 3 }, dal.Lines.Select(l => l.Lot?.LotID));
            // Each quantity is held at Shop under its own lot, so the two lots do not add
            // together.
            Assert.Equal((6.0, 1.0), (inventory[5, 41, 2], inventory[5, 3, 2]));
        }
    }
}
