/*
 * Turns inventory transaction rows from the data layer into InventTrans, InventTransLine and
 * InventTransProduct objects, and writes inventory transactions back through it. The read methods
 * fetch whole reference lists (locations, lots, customers, vendors) and the injected code lists,
 * then resolve each ID column by searching them in memory, so unmatched or null IDs come back as
 * null references. The insert and update methods write a header first and pass the ID it returns
 * to each line write. The sales issue path runs inside a TransactionScope and reports failure by
 * returning 0 with a message in err. InsertInventTrans also posts quantity changes to inventory
 * according to the transaction type.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Models;
using System.Dynamic;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Common.Exceptions;
using System.Transactions;


namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Fields are assigned only in the constructor, so the class carries no data from one call to
    /// the next and its public methods can be called in any order.
    /// </summary>
    public class InventTransService : IInventTransService 
    {
        /// <summary>
        /// Data-layer objects that return DataTable or DataSet results and run inserts, updates and
        /// deletes; the picking list one is used only to mark a picking list completed during a
        /// sales issue.
        /// </summary>
        private IInventTransDAL _inventTransDAL;
        private IPickingListDAL _pickingListDAL;

        /// <summary>
        /// Code lists searched by CodeID to turn ID columns into code objects, or by CodeName to
        /// find the ID of a named code such as NA or Completed.
        /// </summary>
        private InventTransTypeCodes _inventTransTypeCodes;
        private InventStatusCodes _inventStatusCodes;
        private PickingStatusCodes _pickingStatusCodes;
        private InventTransReasonCodes _inventTransReasonCodes;
        private UOMCodes _uomCodes;
        private ProductType2Codes _productType2Codes;
        /// <summary>
        /// Locations, lots, customers, vendors and users are fetched from these services as whole
        /// lists for ID lookups, and the inventory service receives the quantity changes made by
        /// InsertInventTrans.
        /// </summary>
        private IProductService _productService;
        private ILocationService _locationService;
        private ILotService _lotService;
        private ICustomerService _customerService;
        private IVendorService _vendorService;
        private IInventoryService _inventoryService;
        private IAppUserService _appUserService;

        public InventTransService(IInventTransDAL inventTransDAL, IPickingListDAL pickingListDAL, InventTransTypeCodes inventTransTypeCodes,
            InventStatusCodes inventStatusCodes, PickingStatusCodes pickingStatusCodes, InventTransReasonCodes inventTransReasonCodes, UOMCodes uomCodes, ProductType2Codes productType2Codes,
            LoginUser loginUser, IProductService productService, ILocationService locationService, ILotService lotService, ICustomerService customerService, IVendorService vendorService, IInventoryService inventoryService, IAppUserService appUserService)
        {
            this._inventTransDAL = inventTransDAL;
            this._pickingListDAL = pickingListDAL;

            this._inventTransTypeCodes = inventTransTypeCodes;
            this._inventStatusCodes = inventStatusCodes;
            this._pickingStatusCodes = pickingStatusCodes;
            this._inventTransReasonCodes = inventTransReasonCodes;
            this._uomCodes = uomCodes;
            this._productType2Codes = productType2Codes;
            this._productService = productService;
            this._locationService = locationService;
            this._lotService = lotService;
            this._customerService = customerService;
            this._vendorService = vendorService;
            this._inventoryService = inventoryService;
            this._appUserService = appUserService;
        }

        /// <summary>
        /// Builds a full transaction: header fields come from the first row of the header query,
        /// lines come from GetInventTransLineByInventTransID, and the reason comes from the first
        /// line. If the header query returns no rows, the result still carries the lines, but its
        /// header fields keep the values a new InventTrans has.
        /// </summary>
        public InventTrans GetInventTransByID(int inventTransID)
        {
            InventTrans inventTrans = new InventTrans();

            ObservableCollection<InventTransLine> ListOfInventTransLine = new ObservableCollection<InventTransLine>();
            ObservableCollection<Vendor> ListOfVendor = new ObservableCollection<Vendor>();
            ObservableCollection<Customer> ListOfCustomer = new ObservableCollection<Customer>();
            ObservableCollection<Location> ListOfLocation = new ObservableCollection<Location>();

            // Whole lists are loaded with an empty search text and a true flag, so that any ID
            // stored on the header can be matched in memory below.
            ListOfVendor = _vendorService.GetVendors("", true);
            ListOfCustomer = _customerService.GetCustomers("", true);
            ListOfLocation = _locationService.GetLocations("", true);

            // Lines are loaded before the header query runs, so they are filled even when no
            // header row exists.
            ListOfInventTransLine = GetInventTransLineByInventTransID(inventTransID);

            DataTable dt = _inventTransDAL.GetInventTransByID(inventTransID);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the first row is read, and Field throws if a column name differs from what
                // the query returns.
                inventTrans.InventTransID = dt.Rows[0].Field<int>("invent_trans_id");
                inventTrans.TransactionType = this._inventTransTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dt.Rows[0].Field<int>("transaction_type_id"));
                inventTrans.TransactionDate = dt.Rows[0].Field<DateTime>("transaction_date");
                // Nullable columns are compared as int?. A null column, or an ID that is not in
                // the list, makes Find return null, so LocationFrom, LocationTo, Customer and
                // Vendor can each end up null.
                inventTrans.LocationFrom = ListOfLocation.ToList().Find(c => c.LocationID == dt.Rows[0].Field<int?>("location_from"));
                inventTrans.LocationTo = ListOfLocation.ToList().Find(c => c.LocationID == dt.Rows[0].Field<int?>("location_to"));
                inventTrans.Customer = ListOfCustomer.ToList().Find(c => c.CustomerID == dt.Rows[0].Field<int?>("customer_id"));
                inventTrans.Vendor = ListOfVendor.ToList().Find(c => c.VendorID == dt.Rows[0].Field<int?>("vendor_id"));
            }

            inventTrans.ListOfInventTransLine = ListOfInventTransLine;
            if(ListOfInventTransLine.Count > 0)
            {
                // The reason is not read from the header row: the first line's reason stands for
                // the whole transaction, and with no lines InventReason is left unset.
                inventTrans.InventReason = ListOfInventTransLine[0].Reason;
            }
            


            return inventTrans;
        }

        /// <summary>
        /// Maps each line row to an InventTransLine whose Product is built from the row's own
        /// product columns, not fetched from a service. Locations and lots are fetched in full once
        /// per call and matched by ID, so a null or unknown location_from, location_to, lot_id or
        /// reason_id leaves that property null.
        /// </summary>
        public ObservableCollection<InventTransLine> GetInventTransLineByInventTransID(int inventTransID)
        {
            ObservableCollection<InventTransLine> ListOfInventTransLine = new ObservableCollection<InventTransLine>();
            ObservableCollection<Location> ListOfLocation = new ObservableCollection<Location>();
            ObservableCollection<Lot> ListOfLot = new ObservableCollection<Lot>();
            ListOfLocation = _locationService.GetLocations("", true);
            ListOfLot = _lotService.GetLots("");

            // Rows are added in the order the data layer returns them, and the collection keeps
            // that order.
            DataTable dt = this._inventTransDAL.GetInventTransLineByInventTransID(inventTransID);

            foreach (DataRow dr in dt.Rows)
            {
                Product product = new Product();
                product.ProductID = dr.Field<int>("product_id");
                product.ProductName = dr.Field<string>("product_name");
                product.ProductNumber = dr.Field<string>("product_number");
                product.Standard = dr.Field<string>("standard");
                // product_type2_id and uom_id are read as non-nullable int, so a null in either
                // column makes Field throw; an ID that is not in the code list gives a null code.
                product.ProductType2 = this._productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type2_id"));
                int UOMID = dr.Field<int>("uom_id");
                product.UOM = this._uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"));


                
                ListOfInventTransLine.Add(new InventTransLine()
                {
                    InventTransID = dr.Field<int>("invent_trans_id"),
                    InventTransLineID = dr.Field<int>("invent_trans_line_id"),
                    Product = product,
                    LocationFrom = ListOfLocation.ToList().Find(c => c.LocationID == dr.Field<int?>("location_from")),
                    LocationTo = ListOfLocation.ToList().Find(c => c.LocationID == dr.Field<int?>("location_to")),
                    Reason = this._inventTransReasonCodes.ListOfCodes.ToList().Find(itr => itr.CodeID == dr.Field<int?>("reason_id")),
                    Lot = ListOfLot.ToList().Find(c => c.LotID == dr.Field<int?>("lot_id")),
                    Qty = Double.Parse(dr["qty"].ToString()),
                    InventoryQtyFrom = Double.Parse(dr["inventory_qty_from"].ToString()),
                    InventoryQtyTo = Double.Parse(dr["inventory_qty_to"].ToString())
                });
            }

            return ListOfInventTransLine;
        }

        /// <summary>
        /// Posts a sales issue for a packing slip inside one TransactionScope, so the header, the
        /// picking list status change and every line either all commit or none do, and returns the
        /// new transaction ID on success. When a checked line insert reports anything other than
        /// QueryResult.Success, err gets a localized message naming the product number or serial,
        /// the scope is disposed without Complete so its work rolls back, and the method returns 0.
        /// Other exceptions are not caught and leave the method after the same rollback.
        /// </summary>
        public int IssueInventTransForSalePackingSlip(InventTrans inventTrans, ObservableCollection<PackingSlipLine> ListOfPackingSlipLine, ILoginUser loginUser, ref string err)
        {
            

            int inventTransID = 0;
            QueryResult queryResult;
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    // The header is always written with type SalesIssue and the reason code named
                    // NA, and Find must locate a code with exactly that name or reading CodeID
                    // throws. The customer comes from the referenced sales order, so RefSalesOrder
                    // and its Customer must be set. RefPickingList may be null, and its ID is then
                    // sent as null.
                    inventTransID = _inventTransDAL.InsertInventTransForSales("SalesIssue", inventTrans.TransactionDate,
                        inventTrans.RefSalesOrder.Customer.CustomerID,
                        inventTrans.RefSalesOrder.SalesOrderID,
                        inventTrans.RefPickingList?.PickingListID,
                            _inventTransReasonCodes.ListOfCodes.ToList().Find(itr => itr.CodeName.Equals("NA")).CodeID,
                        loginUser.AppUserID);

                    inventTrans.InventTransID = inventTransID;

                    // When there is a picking list, its status is set to the code named Completed
                    // and it keeps its own transaction date; without one this step is skipped.
                    if(inventTrans.RefPickingList != null)
                        _pickingListDAL.UpdatePickingList(inventTrans.RefPickingList.PickingListID,
                                inventTrans.RefPickingList.TransactionDate,
                                _pickingStatusCodes.ListOfCodes.ToList().Find(itt => itt.CodeName.Equals("Completed")).CodeID,
                                loginUser.AppUserID);

                    // Each packing slip line takes one of three paths, chosen by its item's flags:
                    // not inventory-controlled, inventory-controlled without serials, or
                    // serial-tracked.
                    foreach (PackingSlipLine packingSlipLine in ListOfPackingSlipLine)
                    {
                        if (!packingSlipLine.SalesLine.Item.InventoryControlled) // not item.InventoryControlled, 재고관리대상이 아니면.
                        {
                            // Writes one line per packing slip line with only the product, sales
                            // line, optional picking line and quantity. No location or lot is
                            // sent, and this path never sets err or returns 0.
                            queryResult = _inventTransDAL.InsertInventTransLineOnlyForSales(
                                inventTransID,
                                packingSlipLine.SalesLine.Item.ProductID,
                                packingSlipLine.SalesLine.SalesLineID,
                                packingSlipLine.PickingListLine?.PickingListLineID,
                                packingSlipLine.Qty,
                                loginUser.AppUserID);
                        }
                        else if (!packingSlipLine.SalesLine.Item.SerialTracked)// serialTracked가 아니면.
                        {
                            // One transaction line is written for each prepared InventTransLine,
                            // so a packing slip line split across two lots or locations yields two
                            // rows. LocationFrom and LocationTo must be non-null here, while Lot
                            // and PickingListLine may be null.
                            foreach (InventTransLine inventTransLine in packingSlipLine.ListOfInventTransLine)
                            {

                                queryResult = _inventTransDAL.InsertInventTransLineForSales(
    inventTransID,
    inventTransLine.Product.ProductID,
    inventTransLine.LocationFrom.LocationID,
    inventTransLine.LocationTo.LocationID,
    inventTransLine.Lot?.LotID,
    inventTransLine.SalesLine.SalesLineID,
    inventTransLine.PickingListLine?.PickingListLineID,
    inventTransLine.Qty,
    loginUser.AppUserID);


                                // A result other than success is read as missing stock: the
                                // message template from the application resources gets the product
                                // number, and the exception jumps straight to the catch below,
                                // skipping Complete.
                                if (queryResult != QueryResult.Success)
                                {
                                    err = string.Format((string)Application.Current.Resources["DataBase.NoInventoryForProduct"]
                                        , inventTransLine.Product.ProductNumber);
                                    throw new DataInconsistencyExceptioncs();
                                }

                            }
                        }
                        else
                        {
                            // Serial-tracked items are written one row per serial number, and only
                            // the serial, the header ID and the user are passed, not the product,
                            // location or quantity.
                            foreach (InventTransLine inventTransLine in packingSlipLine.ListOfInventTransLine)
                            {
                                foreach (InventTransSerial inventTransSerial in inventTransLine.ListOfInventTransSerial)
                                {
                                    queryResult = _inventTransDAL.InsertInventTransLineBySerialForSales(inventTransSerial.Serial_number, inventTransID, loginUser.AppUserID);
                                    if (queryResult != QueryResult.Success)
                                    {
                                        // Failure is handled as in the lot path, but the message
                                        // names the serial number that could not be issued.
                                        err = string.Format((string)Application.Current.Resources["DataBase.NoInventoryForSerial"]
                                            , inventTransSerial.Serial_number);
                                        throw new DataInconsistencyExceptioncs();
                                    }
                                }
                            }
                        }
                    }

                    // Marks the scope to commit when the using block disposes it; reaching this
                    // point means every checked line insert returned success.
                    transactionScope.Complete();
                }
            }
            catch (DataInconsistencyExceptioncs)
            {
                // inventTransID may already hold the ID of the rolled-back header, so 0 is
                // returned explicitly, and callers treat 0 as failure and read err.
                return 0;
            }

            return inventTransID;
        }
        





        /// <summary>
        /// Saves a transaction header, then for each line creates its lot if needed, saves the line
        /// and posts the quantity change to inventory according to the transaction type name. No
        /// TransactionScope is opened here, so each data-layer call stands on its own. With a type
        /// name other than the five handled below, the lines are saved but no inventory changes.
        /// </summary>
        public int InsertInventTrans(InventTrans inventTrans, ILoginUser loginUser)
        {

            //inventReceipt item 등록
            int inventTransID = _inventTransDAL.InsertInventTrans(inventTrans, loginUser);

            //inventReceiptLine item 등록
            foreach (InventTransLine inventTransLine in inventTrans.ListOfInventTransLine)
            {
                Lot lot = new Lot();
                // A lot with ID 0 is treated as new: a lot carrying only the entered number is
                // inserted, and its new ID is used. A null Lot makes this test false, so the line
                // keeps a null lot and inventory is posted without one.
                if(inventTransLine.Lot?.LotID == 0)
                {
                    
                    lot.LotNumber = inventTransLine.Lot.LotNumber;
                    lot.LotID = _lotService.InsertLot(lot, loginUser);
                }
                else
                {
                    lot = inventTransLine.Lot;
                }
                // The line gets the resolved lot before it is saved, so the stored line and the
                // inventory change refer to the same lot ID.
                inventTransLine.Lot = lot;
                _inventTransDAL.InsertInventTransLine(inventTransID, inventTransLine, loginUser);

                
                // One Inventory object is reused for the posting, and its Qty and Location are set
                // before each UpdateInventory call. Qty carries a sign: positive at LocationTo for
                // receipts, negative at LocationFrom for issues.
                Inventory inventory = new Inventory();
                inventory.Product = inventTransLine.Product;
                inventory.Lot = lot;
                if(inventTrans.TransactionType.CodeName == "InventoryReceipt" || inventTrans.TransactionType.CodeName == "PurchaseReceipt")
                {
                    inventory.Qty = inventTransLine.Qty;
                    inventory.Location = inventTransLine.LocationTo;
                    _inventoryService.UpdateInventory(inventory, loginUser);            
                }
                else if(inventTrans.TransactionType.CodeName == "InventoryIssue" || inventTrans.TransactionType.CodeName == "SalesIssue")
                {
                    inventory.Qty = inventTransLine.Qty * (-1);
                    inventory.Location = inventTransLine.LocationFrom;
                    _inventoryService.UpdateInventory(inventory, loginUser);
                }
                else if(inventTrans.TransactionType.CodeName == "InventoryMovement")
                {
                    // A movement posts twice with the same object. For Qty 5 from A to B, it posts
                    // -5 at A and then +5 at B.
                    inventory.Qty = inventTransLine.Qty * (-1);
                    inventory.Location = inventTransLine.LocationFrom;
                    _inventoryService.UpdateInventory(inventory, loginUser);
                    inventory.Qty = inventTransLine.Qty;
                    inventory.Location = inventTransLine.LocationTo;
                    _inventoryService.UpdateInventory(inventory, loginUser);
                }
                else if(inventTrans.TransactionType.CodeName == "InventoryAdjustment")
                {
                    // An adjustment sets on-hand at LocationTo to Qty, so the difference is posted.
                    inventory.Qty = inventTransLine.Qty - _inventoryService.GetInventory(inventTransLine.Product.ProductID, lot?.LotID, inventTransLine.LocationTo?.LocationID).Qty;
                    // For example, with 8 on hand and a counted Qty of 5, the posted change is 5 -
                    // 8 = -3. GetInventory may receive null lot and location IDs, and reading Qty
                    // requires it to return an object.
                    inventory.Location = inventTransLine.LocationTo;
                    _inventoryService.UpdateInventory(inventory, loginUser);
                }
            }
            


            return inventTransID;
        }


        /// <summary>
        /// Saves the header, then only the lines whose Action is INSERT or UPDATE; lines with any
        /// other Action are skipped, and removed lines go through DeleteInventTransLine. Unlike
        /// InsertInventTrans, this method creates no lot and posts no inventory quantity, and it
        /// writes lines with the ID returned by the header update.
        /// </summary>
        public int UpdateInventTrans(InventTrans inventTrans, ILoginUser loginUser)
        {

                //inventReceipt item 등록
                int inventTransID = _inventTransDAL.UpdateInventTrans(inventTrans, loginUser);

                //inventReceiptLine item 등록
                foreach (InventTransLine inventTransLine in inventTrans.ListOfInventTransLine)
                {
                    if (inventTransLine.Action == ListAction.INSERT)
                    {
                        _inventTransDAL.InsertInventTransLine(inventTransID, inventTransLine, loginUser);
                    }
                    else if (inventTransLine.Action == ListAction.UPDATE)
                    {
                        _inventTransDAL.UpdateInventTransLine(inventTransID, inventTransLine, loginUser);
                    }

                }



                return inventTransID;
            

            

        }

        /// <summary>
        /// Removes the whole transaction by its ID through the data layer, and this method makes no
        /// inventory change.
        /// </summary>
        public void DeleteInventTrans(int inventTransID)
        {
            _inventTransDAL.DeleteInventTrans(inventTransID);
        }

        /// <summary>
        /// Takes the line's own ID, not the transaction ID, and makes no inventory change.
        /// </summary>
        public void DeleteInventTransLine(int inventTransLineID)
        {
            _inventTransDAL.DeleteInventTransLine(inventTransLineID);
        }





        /// <summary>
        /// Returns one page of transaction headers for the given filters and sort flags. The
        /// DataSet's first table holds the page rows and its second holds a row of counts. When
        /// fewer than two tables come back, the list is empty and the ref counts keep the values
        /// left by the data-layer call.
        /// </summary>
        public ObservableCollection<InventTrans> GetInventoryReceiptsByFilter(uint pageNumber, uint pageRowCount,
            int transactionTypeID, string customerName, string vendorName, string locationFrom, string locationTo, DateTime transactionDateFrom, DateTime transactionDateTo,
            bool? descTransactionType, bool? descCustomerName, bool? descVendorName, bool? descTransactionDate, bool? descLocationFrom, bool? descLocationTo, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<InventTrans> inventTranssFiltered = new ObservableCollection<InventTrans>();

            ObservableCollection<Customer> ListOfCustomer = new ObservableCollection<Customer>();
            ObservableCollection<Location> ListOfLocation = new ObservableCollection<Location>();
            ObservableCollection<Vendor> ListOfVendor = new ObservableCollection<Vendor>();
            ObservableCollection<AppUser> ListOfAppUser = new ObservableCollection<AppUser>();

            ListOfCustomer = _customerService.GetCustomers("", true);
            ListOfVendor = _vendorService.GetVendors("", true);
            ListOfAppUser = _appUserService.GetUsers("", true);
            ListOfLocation = _locationService.GetLocations("", true);

            
            // The nullable desc flags are passed through unchanged, so the data layer decides what
            // null means compared with false.
            DataSet ds = _inventTransDAL.GetInventoryReceiptsByFilter(pageNumber, pageRowCount,
                transactionTypeID, customerName, vendorName, locationFrom, locationTo, transactionDateFrom, transactionDateTo,
                descTransactionType, descCustomerName, descVendorName, descTransactionDate, descLocationFrom, descLocationTo,
                ref numberOfTotalRows, ref numberOfFilteredRows);

            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow row in dt.Rows)
                {
                    // Each row becomes a header-only InventTrans with a product name and reason
                    // from the query. No lines are loaded, and unknown or null IDs give null
                    // references, as in GetInventTransByID.
                    inventTranssFiltered.Add(new InventTrans()
                    {
                        InventTransID = row.Field<int>("invent_trans_id"),
                        TransactionType = this._inventTransTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("transaction_type_id")),
                        Customer = ListOfCustomer.ToList().Find(c => c.CustomerID == row.Field<int?>("customer_id")),
                        Vendor = ListOfVendor.ToList().Find(c => c.VendorID == row.Field<int?>("vendor_id")),
                        ProductName = row.Field<string>("product_name"),
                        TransactionDate = row.Field<DateTime>("transaction_date"),
                        LocationFrom = ListOfLocation.ToList().Find(c => c.LocationID == row.Field<int?>("location_from")),
                        LocationTo = ListOfLocation.ToList().Find(c => c.LocationID == row.Field<int?>("location_to")),
                        InventReason = this._inventTransReasonCodes.ListOfCodes.ToList().Find(itr => itr.CodeID == row.Field<int?>("reason_id"))
                    });
                }

                dt = ds.Tables[1];
                DataRow dr = dt.Rows[0];
                // Counts arrive as int and are cast to uint, and the second table must have at
                // least one row.
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }
            

            return inventTranssFiltered;
        }

        /// <summary>
        /// Returns one page of transaction lines joined with their product, using the same
        /// two-table DataSet layout as GetInventoryReceiptsByFilter.
        /// </summary>
        public ObservableCollection<InventTransProduct> GetInventTransProductByFiltersAndSortOrder(uint pageNumber, uint pageRowCount, int productID,
            string lotNumber, Code transactionType, string customerName, string vendorName, Location locationFrom, Location locationTo
            , DateTime transactionDateFrom, DateTime transactionDateTo, 
            bool? descLotNumber, bool? descTransactionType, bool? descTransactionDate, bool? descCustomerName, bool? descVendorName, bool? descLocationFrom, bool? descLocationTo
            , bool? descQty, bool? descReason, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<InventTransProduct> inventTransProdutcsFiltered = new ObservableCollection<InventTransProduct>();
            ObservableCollection<Lot> ListOfLot = new ObservableCollection<Lot>();
            ObservableCollection<Customer> ListOfCustomer = new ObservableCollection<Customer>();
            ObservableCollection<Vendor> ListOfVendor = new ObservableCollection<Vendor>();
            ObservableCollection<AppUser> ListOfAppUser = new ObservableCollection<AppUser>();
            ObservableCollection<Location> ListOfLocation = new ObservableCollection<Location>();

            ListOfLot = _lotService.GetLots("");
            ListOfCustomer = _customerService.GetCustomers("", true);
            ListOfVendor = _vendorService.GetVendors("", true);
            ListOfAppUser = _appUserService.GetUsers("", true);
            ListOfLocation = _locationService.GetLocations("", true);


            // Object filters are reduced to IDs, and a null transaction type or location is sent
            // as 0.
            int transactionTypeID = 0, locationFromID = 0, locationToID = 0;

            if (transactionType != null) transactionTypeID = transactionType.CodeID;
            if (locationFrom != null) locationFromID = locationFrom.LocationID;
            if (locationTo != null) locationToID = locationTo.LocationID;


            DataSet ds = _inventTransDAL.GetInventTransProductByFiltersAndSortOrder(pageNumber, pageRowCount, productID,
             lotNumber, transactionTypeID, customerName, vendorName, locationFromID, locationToID, transactionDateFrom, transactionDateTo,
             descLotNumber, descTransactionType, descTransactionDate, descCustomerName, descVendorName, descLocationFrom, descLocationTo,
             descQty, descReason, ref numberOfTotalRows, ref numberOfFilteredRows);

            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow row in dt.Rows)
                {
                    Product product = new Product();
                    product.ProductID = row.Field<int>("product_id");
                    product.ProductName = row.Field<string>("product_name");
                    product.ProductNumber = row.Field<string>("product_number");
                    // Here uom_id and product_type2_id are read as int?, so null columns give null
                    // codes instead of throwing as they do in the line loader.
                    product.UOM = this._uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("uom_id"));
                    product.ProductType2 = this._productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("product_type2_id"));

                    inventTransProdutcsFiltered.Add(new InventTransProduct()
                    {
                        Product = product,
                        Lot = ListOfLot.ToList().Find(c => c.LotID == row.Field<int?>("lot_id")),
                        TransactionType = this._inventTransTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("transaction_type_id")),
                        Customer = ListOfCustomer.ToList().Find(c => c.CustomerID == row.Field<int?>("customer_id")),
                        Vendor = ListOfVendor.ToList().Find(c => c.VendorID == row.Field<int?>("vendor_id")),
                        TransactionDate = row.Field<DateTime>("transaction_date"),
                        LocationFrom = ListOfLocation.ToList().Find(c => c.LocationID == row.Field<int?>("location_from")),
                        LocationTo = ListOfLocation.ToList().Find(c => c.LocationID == row.Field<int?>("location_to")),
                        Qty = Double.Parse(row["qty"].ToString())
                        ,
                        InventReason = this._inventTransReasonCodes.ListOfCodes.ToList().Find(itr => itr.CodeID == row.Field<int?>("reason_id"))
                    });


                }

                // Total and filtered counts come from the first row of the second table and are
                // cast from int to uint.
                dt = ds.Tables[1];
                DataRow dr = dt.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }


            return inventTransProdutcsFiltered;
        }



        /// <summary>
        /// Lists the transactions of one sales order from a three-table DataSet: table 1 holds
        /// customers, table 2 holds users and table 0 holds the transactions. Table 0 is read last
        /// so that its customer IDs can be matched against the customers already built. Unlike the
        /// other readers, customers come from this result set rather than the customer service, and
        /// the DataSet must contain all three tables.
        /// </summary>
        public ObservableCollection<InventTrans> GetInventTransListBySalesOrder(SalesOrder salesOrder
            )
        {
            ObservableCollection<InventTrans> listOFInventTrans = new ObservableCollection<InventTrans>();

            ObservableCollection<Customer> ListOfCustomer = new ObservableCollection<Customer>();
            ObservableCollection<AppUser> ListOfAppUser = new ObservableCollection<AppUser>();

            DataSet ds = _inventTransDAL.GetInventTransListBySalesOrderID(salesOrder.SalesOrderID);

            DataTable dt = ds.Tables[1];
            foreach (DataRow row in dt.Rows)
            {
                ListOfCustomer.Add(new Customer()
                {
                    CustomerID = row.Field<int>("customer_id"),
                    CustomerName = row.Field<string>("customer_name"),
                    CustomerDescription = row.Field<string>("customer_description"),
                });

            }

            dt = ds.Tables[2];

            foreach (DataRow row in dt.Rows)
            {
                ListOfAppUser.Add(new AppUser()
                {
                    AppUserID = row.Field<int>("app_user_id"),
                    UserAccount = row.Field<string>("user_account"),
                    Name = row.Field<string>("Name")
                });

            }

            dt = ds.Tables[0];

            foreach (DataRow row in dt.Rows)
            {
                // Each transaction gets the caller's SalesOrder as RefSalesOrder, so all results
                // share that one instance; lines, locations and vendor are not filled.
                listOFInventTrans.Add(new InventTrans()
                {
                    InventTransID = row.Field<int>("invent_trans_id"),
                    TransactionType = this._inventTransTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("transaction_type_id")),
                    Customer = ListOfCustomer.ToList().Find(c => c.CustomerID == row.Field<int?>("customer_id")),
                    RefSalesOrder = salesOrder,
                    TransactionDate = row.Field<DateTime>("transaction_date"),
                });


            }

            return listOFInventTrans;
        }




    }
}
