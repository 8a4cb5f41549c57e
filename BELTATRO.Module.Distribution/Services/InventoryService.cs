/*
 * Turns inventory result sets from the data layer into observable collections of Inventory
 * objects, each with its Product, Lot, Location and quantity filled in. Each query method makes
 * one data-layer call and then maps the rows it gets back. Some methods first load every lot and
 * location from the lot and location services and match rows against those lists. Others read
 * lookup tables from the same DataSet and match against them. Product type and unit codes are
 * resolved from the injected code lists, and the paged methods return their row counts through ref
 * parameters.
 */
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using BELTATRO.Core.Codes;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Each public method is independent. The only state the methods share is the set of injected
    /// dependencies, which never change after construction.
    /// </summary>
    public class InventoryService : ServiceBase,IInventoryService
    {
        /// <summary>
        /// Every query below goes through this data-layer object. The service never builds SQL
        /// itself. It only maps the DataTables and DataSets it receives.
        /// </summary>
        private IInventoryDAL _inventoryDAL;
        private IProductService _productService;
        private ILotService _lotService;
        private ILocationService _locationService;
        private IAppUserService _appUserService;

        /// <summary>
        /// These code lists turn an id column into a Code object. Each lookup calls
        /// ListOfCodes.ToList() and finds the first code whose CodeID equals the row value; if
        /// nothing matches, the result is null.
        /// </summary>
        private ProductType1Codes _productType1Codes;
        private ProductType2Codes _productType2Codes;
        private UOMCodes _uomCodes;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores each dependency exactly as given, without checking it. A null argument only shows
        /// up as a NullReferenceException when a method first uses that dependency.
        /// </summary>
        public InventoryService(
            IInventoryDAL inventoryDAL, 
            IProductService productService,
            ILocationService locationService,
            IAppUserService appUserService,
            ILotService lotService,
            ProductType1Codes productType1Codes,
            ProductType2Codes productType2Codes,
            UOMCodes uomCodes
            )
        {
            _inventoryDAL = inventoryDAL;
            _productService = productService;
            _locationService = locationService;
            _lotService = lotService;
            _appUserService = appUserService;
            _productType1Codes = productType1Codes;
            _productType2Codes = productType2Codes;
            _uomCodes = uomCodes;
        }

        /// <summary>
        /// Passes the filters, the sort flags and the paging values straight to the data layer. The
        /// ref counts go to the data layer first and are then overwritten from the count table, if
        /// that table is present.
        /// </summary>
        public ObservableCollection<Inventory> GetInventoriesByFilter(uint pageNumber, uint pageRowCount, string productName, string productNumber, BELTATRO.Core.Codes.Code productType2, string locationName, string lotNumber, string standard, bool? descProductName, bool? descProductNumber, bool? descProductType2, bool? descLocationName, bool? descLotNumber, bool? descQty, bool? descStandard, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            ObservableCollection<Lot> lots = new ObservableCollection<Lot>();
            ObservableCollection<Location> locations = new ObservableCollection<Location>();
            ObservableCollection<AppUser> users = new ObservableCollection<AppUser>();

            // 전체 목록 조회
            users = _appUserService.GetUsers("", true);
            locations = _locationService.GetLocations("", true);
            lots = _lotService.GetLots("");

            DataSet ds = _inventoryDAL.GetInventoriesByFilter(
                pageNumber,
                pageRowCount,
                productName,
                productNumber,
                productType2,
                locationName,
                lotNumber,
                standard,
                descProductName,
                descProductNumber,
                descProductType2,
                descLocationName,
                descLotNumber,
                descQty,
                descStandard,
                ref numberOfTotalRows,
                ref numberOfFilteredRows
            );

            // The DataSet must hold at least two tables: rows in table 0 and counts in table 1.
            // With fewer tables, the method returns an empty collection and the counts keep
            // whatever the data-layer call left in them.
            if (ds.Tables.Count > 1)
            {
                DataTable table = ds.Tables[0];

                foreach (DataRow row in table.Rows)
                {
                    Inventory i = new Inventory();
                    i.InventoryID = row.Field<int>("inventory_id");

                    Product p = new Product();
                    p.ProductID = row.Field<int>("product_id");
                    p.ProductName = row.Field<string>("product_name");
                    p.ProductNumber = row.Field<string>("product_number");
                    // The id is read as int?, so a null product_type2_id does not throw. It is
                    // compared to each CodeID the same way.
                    p.ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("product_type2_id"));
                    p.Standard = row.Field<string>("standard");
                    // Field<int> throws InvalidCastException on a database null. The null test
                    // comes first, so a row without a unit simply leaves UOM unset.
                    if (row.Field<int?>("uom_id") != null)
                    {
                        p.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));
                    }

                    i.Product = p;

                    // The lot and location reads are guarded the same way, so stock with no lot or
                    // no location keeps those properties unset instead of throwing.
                    if (row.Field<int?>("lot_id") != null)
                    {
                        i.Lot = lots.ToList().Find(c => c.LotID == row.Field<int>("lot_id"));
                    }

                    if (row.Field<int?>("location_id") != null)
                    {
                        i.Location = locations.ToList().Find(c => c.LocationID == row.Field<int>("location_id"));
                    }

                    // Qty goes through ToString and double.Parse, so any numeric column type
                    // works. Both steps use the current culture, so the text round-trips. A null
                    // qty makes the parse throw.
                    i.Qty = double.Parse(row["qty"].ToString());

                    inventories.Add(i);
                }

                // The count table must have at least one row. Its int values are cast to uint, so
                // in an unchecked context a value of -1 would become 4294967295.
                table = ds.Tables[1];
                DataRow dr = table.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }

            return inventories;
        }

        /// <summary>
        /// A single data-layer call returns four tables: inventory (0), products (1), locations (2)
        /// and lots (3). The three lookup lists are filled before table 0 is mapped. A null
        /// salesOrder throws when its id is read.
        /// </summary>
        public ObservableCollection<Inventory> GetInventoriesBySalesOrder(SalesOrder salesOrder)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            DataSet ds = _inventoryDAL.GetInventoryiesBySalesOrder(salesOrder.SalesOrderID);
            List<Product> products = new List<Product>();
            List<BELTATRO.Core.Distribution.Models.Lot> lots = new List<BELTATRO.Core.Distribution.Models.Lot>();
            List<Location> locations = new List<Location>();
            List<AppUser> users = new List<AppUser>();

            // 제품정보 가져오기
            DataTable table = ds.Tables[1];
            foreach (DataRow row in table.Rows)
            {
                // Products here carry only their id, number, name and description. Type codes and
                // units are not resolved in this method.
                products.Add(new Product
                {
                    ProductID = row.Field<int>("product_id"),
                    ProductNumber = row.Field<string>("product_number"),
                    ProductName = row.Field<string>("product_name"),
                    ProductDescription = row.Field<string>("product_description"),
                });
            }
            // 위치정보 가져오기
            table = ds.Tables[2];
            foreach (DataRow row in table.Rows)
            {
                // deleted_flag is read as a non-nullable bool, so a null in that column throws.
                locations.Add(new Location
                {
                    LocationID = row.Field<int>("location_id"),
                    LocationName = row.Field<string>("location_name"),
                    DeletedFlag = row.Field<bool>("deleted_flag")
                });
            }
            // Lot정보 가져오기
            table = ds.Tables[3];
            foreach (DataRow row in table.Rows)
            {
                lots.Add(new BELTATRO.Core.Distribution.Models.Lot
                {
                    LotID = row.Field<int>("lot_id"),
                    LotNumber = row.Field<string>("lot_number")
                });
            }
            
            
            // Inventory 조회
            table = ds.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                Inventory i = new Inventory();
                i.InventoryID = row.Field<int>("inventory_id");
                // Find returns null when table 0 refers to a product that table 1 does not
                // contain.
                i.Product = products.Find(c => c.ProductID == row.Field<int>("product_id"));
                // Stock without a lot (lot_id 0) matches no lot and keeps Lot null.
                i.Lot = lots.Find(c => c.LotID == row.Field<int>("lot_id"));
                // location_id is read as int, so a null location throws as soon as the locations
                // list has an entry to compare against.
                i.Location = locations.Find(c => c.LocationID == row.Field<int>("location_id"));
                
                i.Qty =  double.Parse(row["qty"].ToString());
                
                inventories.Add(i);
            }


            return inventories;
        }

        /// <summary>
        /// The data layer returns a single DataTable with no row counts. Lots and locations come
        /// from the full service lists, as in the filtered query.
        /// </summary>
        public ObservableCollection<Inventory> GetInventoriesByLocation(int locationID, string productNumber, string productName, string lotNumber)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            ObservableCollection<Lot> lots = new ObservableCollection<Lot>();
            ObservableCollection<Location> locations = new ObservableCollection<Location>();
            ObservableCollection<AppUser> users = new ObservableCollection<AppUser>();

            // 전체 목록 조회
            users = _appUserService.GetUsers("", true);
            locations = _locationService.GetLocations("", true);
            lots = _lotService.GetLots("");

            DataTable table = _inventoryDAL.GetInventoriesByLocation(locationID, productNumber, productName, lotNumber);

            foreach (DataRow row in table.Rows)
            {
                Product p = new Product();
                p.ProductID = row.Field<int>("product_id");
                p.ProductName = row.Field<string>("product_name");
                p.ProductNumber = row.Field<string>("product_number");
                p.ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("product_type2_id"));
                p.Standard = row.Field<string>("standard");
                if (row.Field<int?>("uom_id") != null)
                {
                    p.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));
                }

                Inventory i = new Inventory();
                i.InventoryID = row.Field<int>("inventory_id");
                i.Product = p;
                // lot_id is compared as int?, so a row without a lot gets a null Lot. location_id
                // on the next line is read as a plain int.
                i.Lot = lots.ToList().Find(c => c.LotID == row.Field<int?>("lot_id"));
                i.Location = locations.ToList().Find(c => c.LocationID == row.Field<int>("location_id"));
                i.Qty = double.Parse(row["qty"].ToString());

                inventories.Add(i);
            }

            return inventories;
        }

        /// <summary>
        /// Tables are inventory (0), locations (1) and lots (2); there is no product table. Every
        /// Inventory gets the caller's Product instance, so all returned items share one object.
        /// </summary>
        public ObservableCollection<Inventory> GetInventoriesByProduct(Product product)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            DataSet ds = _inventoryDAL.GetInventoryiesByProduct(product.ProductID);
            List<Product> products = new List<Product>();
            List<Lot> lots = new List<Lot>();
            List<Location> locations = new List<Location>();
            List<AppUser> users = new List<AppUser>();

            // Lot정보 가져오기
            DataTable table = ds.Tables[2];
            foreach (DataRow row in table.Rows)
            {
                lots.Add(new Lot
                {
                    LotID = row.Field<int>("lot_id"),
                    LotNumber = row.Field<string>("lot_number")
                });
            }
            // 위치정보 가져오기
            table = ds.Tables[1];
            foreach (DataRow row in table.Rows)
            {
                locations.Add(new Location
                {
                    LocationID = row.Field<int>("location_id"),
                    LocationName = row.Field<string>("location_name"),
                    DeletedFlag = row.Field<bool>("deleted_flag")
                });
            }

            // Inventory 조회
            table = ds.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                Inventory i = new Inventory();
                i.InventoryID = row.Field<int>("inventory_id");
                i.Product = product;
                // lot_id is compared as int?, so a row without a lot gets a null Lot. location_id
                // is read as int, so a null throws InvalidCastException once the list is non-empty.
                i.Lot = lots.Find(c => c.LotID == row.Field<int?>("lot_id"));
                i.Location = locations.Find(c => c.LocationID == row.Field<int>("location_id"));
                
                i.Qty = double.Parse(row["qty"].ToString());
                
                inventories.Add(i);
            }


            return inventories;
        }

        // 재고를 갱신한다.
        public int UpdateInventory(Inventory inventory, ILoginUser loginUser)
        {
            // Returns whatever int the data layer returns for this update, unchanged.
            return _inventoryDAL.UpdateInventory(inventory, loginUser);
        }

        // 검색된 재고 목록을 구한다.
        public ObservableCollection<Inventory> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            DataSet ds = _inventoryDAL.GetInventoriesBySearchText(pageNumber, pageRowCount, searchText, ref numberOfTotalRows, ref numberOfFilteredRows);
            List<Product> products = new List<Product>();
            List<Lot> lots = new List<Lot>();
            List<Location> locations = new List<Location>();
            List<AppUser> users = new List<AppUser>();

            // Lot정보 가져오기
            var table1 = ds.Tables[3];
            foreach (DataRow row in table1.Rows)
            {
                lots.Add(new Lot
                {
                    LotID = row.Field<int>("lot_id"),
                    LotNumber = row.Field<string>("lot_number")
                });
            }
            // 위치정보 가져오기
            var table2 = ds.Tables[2];
            foreach (DataRow row in table2.Rows)
            {
                locations.Add(new Location
                {
                    LocationID = row.Field<int>("location_id"),
                    LocationName = row.Field<string>("location_name"),
                    DeletedFlag = row.Field<bool>("deleted_flag")
                });
            }

            // 품목정보
            var table3 = ds.Tables[4];
            foreach (DataRow dr in table3.Rows)
            {
                products.Add(new Product
                {
                    ProductID = dr.Field<int>("product_id"),
                    ProductNumber = dr.Field<string>("product_number"),
                    ProductName = dr.Field<string>("product_name"),
                    ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                    ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                    ProductDescription = dr.Field<string>("product_description"),
                    UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                    UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"))
                });
            }


            // Inventory 조회
            var table = ds.Tables[0];

            if (ds.Tables.Count > 1)
            {
                foreach (DataRow row in table.Rows)
                {
                    Inventory i = new Inventory();
                    i.InventoryID = row.Field<int>("inventory_id");
                    // Products are matched against table 4, so a product missing from that table
                    // leaves Product null.
                    i.Product = products.Find(c => c.ProductID == row.Field<int>("product_id"));
                    // Lot and location are read only when the column is non-null. Otherwise they
                    // stay unset instead of causing a cast failure.
                    if (row.Field<int?>("lot_id") != null)
                    {
                        i.Lot = lots.Find(c => c.LotID == row.Field<int>("lot_id"));
                    }
                    if (row.Field<int?>("location_id") != null)
                    {
                        i.Location = locations.Find(c => c.LocationID == row.Field<int>("location_id"));
                    }
                    
                    i.Qty = double.Parse(row["qty"].ToString());

                    inventories.Add(i);
                }

                table = ds.Tables[1];
                DataRow dr = table.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }
            return inventories;
        }

        /// <summary>
        /// Always returns a new Inventory, even when there are no rows. In that case Product and
        /// Qty keep their defaults. Only Product and Qty are set, and Lot and Location are never
        /// filled.
        /// </summary>
        public Inventory GetInventory(int productID, int? lotID, int? locationID)
        {
            Inventory inventory = new Inventory();

            DataTable table = _inventoryDAL.GetInventory(productID, lotID, locationID);

            // When several rows come back, each one overwrites the last. For example, quantities 5
            // and 3 end with Qty 3 and the Product from the second row.
            foreach (DataRow row in table.Rows)
            {
                BELTATRO.Core.Distribution.Models.Product product = new BELTATRO.Core.Distribution.Models.Product();
                product.ProductID = row.Field<int>("product_id");
                product.ProductName = row.Field<string>("product_name");
                product.ProductNumber = row.Field<string>("product_number");

                inventory.Product = product;
                inventory.Qty = double.Parse(row["qty"].ToString());
            }

            return inventory;
        }

        /// <summary>
        /// Lots and locations come from the full service lists. The data layer is filtered by
        /// product id and lot number.
        /// </summary>
        public ObservableCollection<Inventory> GetInventoriesByProductID(int productID, string lotNumber)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            ObservableCollection<Location> locations = new ObservableCollection<Location>();
            ObservableCollection<Lot> lots = new ObservableCollection<Lot>();

            // 전체 목록 조회
            locations = _locationService.GetLocations("", true);
            lots = _lotService.GetLots("");
            DataTable table = _inventoryDAL.GetInventoriesByProductID(productID, lotNumber);

            foreach (DataRow row in table.Rows)
            {
                BELTATRO.Core.Distribution.Models.Product product = new BELTATRO.Core.Distribution.Models.Product();
                product.ProductID = row.Field<int>("product_id");
                product.ProductNumber = row.Field<string>("product_number");
                product.ProductName = row.Field<string>("product_name");
                // uom_id is read as plain int, so every returned row must have a unit.
                product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));

                Inventory i = new Inventory();
                i.InventoryID = row.Field<int>("inventory_id");
                i.Product = product;
                i.Lot = lots.ToList().Find(c => c.LotID == row.Field<int?>("lot_id"));
                i.Location = locations.ToList().Find(c => c.LocationID == row.Field<int>("location_id"));
                i.Qty = double.Parse(row["qty"].ToString());

                inventories.Add(i);
            }
            return inventories;
        }

        /// <summary>
        /// The mapping matches GetInventoriesByProductID, except that InventoryID is not assigned
        /// and keeps the default from the Inventory constructor.
        /// </summary>
        public ObservableCollection<Inventory> GetInventoriesByLotNumber(int productID, string lotNumber)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            ObservableCollection<Location> locations = new ObservableCollection<Location>();
            ObservableCollection<Lot> lots = new ObservableCollection<Lot>();

            // 전체 목록 조회
            locations = _locationService.GetLocations("", true);
            lots = _lotService.GetLots("");
            DataTable table = _inventoryDAL.GetInventoriesByLotNumber(productID, lotNumber);

            foreach (DataRow row in table.Rows)
            {
                BELTATRO.Core.Distribution.Models.Product product = new BELTATRO.Core.Distribution.Models.Product();
                product.ProductID = row.Field<int>("product_id");
                product.ProductNumber = row.Field<string>("product_number");
                product.ProductName = row.Field<string>("product_name");
                product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));

                Inventory i = new Inventory();
                i.Product = product;
                i.Lot = lots.ToList().Find(c => c.LotID == row.Field<int?>("lot_id"));
                i.Location = locations.ToList().Find(c => c.LocationID == row.Field<int>("location_id"));
                i.Qty = double.Parse(row["qty"].ToString());

                inventories.Add(i);
            }
            return inventories;
        }

        /// <summary>
        /// Asks the data layer for stock tied to the given sales order, product and lot number. The
        /// rows are mapped like the lot-number query, without an InventoryID.
        /// </summary>
        public ObservableCollection<Inventory> GetPossibleSalesIssueReturn(int salesOrderID, int productID, string lotNumber)
        {
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            ObservableCollection<Location> locations = new ObservableCollection<Location>();
            ObservableCollection<Lot> lots = new ObservableCollection<Lot>();

            // 전체 목록 조회
            locations = _locationService.GetLocations("", true);
            lots = _lotService.GetLots("");
            DataTable table = _inventoryDAL.GetPossibleSalesIssueReturn(salesOrderID, productID, lotNumber);

            foreach (DataRow row in table.Rows)
            {
                BELTATRO.Core.Distribution.Models.Product product = new BELTATRO.Core.Distribution.Models.Product();
                product.ProductID = row.Field<int>("product_id");
                product.ProductNumber = row.Field<string>("product_number");
                product.ProductName = row.Field<string>("product_name");
                product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));

                Inventory i = new Inventory();
                i.Product = product;
                i.Lot = lots.ToList().Find(c => c.LotID == row.Field<int?>("lot_id"));
                i.Location = locations.ToList().Find(c => c.LocationID == row.Field<int>("location_id"));
                i.Qty = double.Parse(row["qty"].ToString());

                inventories.Add(i);
            }
            return inventories;
        }
        /// <summary>
        /// 중간 생산이 필요한 제품의 재고를 보여준다.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public ObservableCollection<Inventory> GetInventoriesForIntermediateProduct(Product product)
        {
            // Only product.ProductID is used. Unlike GetInventoriesByProduct, the returned items
            // get Product objects built from table 1, not the caller's instance.
            ObservableCollection<Inventory> inventories = new ObservableCollection<Inventory>();
            List<Product> products = new List<Product>();
            List<Location> locations = new List<Location>();
            List<Lot> lots = new List<Lot>();

            // Tables are inventory (0), products (1), locations (2) and lots (3). All three lookup
            // lists are filled before table 0 is mapped.
            DataSet ds = _inventoryDAL.GetInventoriesForIntermediateProduct(product.ProductID);

            // 품목 조회
            var table = ds.Tables[1];
            foreach (DataRow dr in table.Rows)
            {
                products.Add(new Product
                {
                    ProductID = dr.Field<int>("product_id"),
                    ProductNumber = dr.Field<string>("product_number"),
                    ProductName = dr.Field<string>("product_name"),
                    ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                    ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                    ProductDescription = dr.Field<string>("product_description"),
                    UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                    UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id"))
                });
            }
            // 위치정보 가져오기
            table = ds.Tables[2];
            foreach (DataRow row in table.Rows)
            {
                locations.Add(new Location
                {
                    LocationID = row.Field<int>("location_id"),
                    LocationName = row.Field<string>("location_name"),
                    DeletedFlag = row.Field<bool>("deleted_flag")
                });
            }
            // Lot정보 가져오기
            table = ds.Tables[3];
            foreach (DataRow row in table.Rows)
            {
                lots.Add(new Lot
                {
                    LotID = row.Field<int>("lot_id"),
                    LotNumber = row.Field<string>("lot_number")
                });
            }

            // 재고 조회
            table = ds.Tables[0];

            foreach (DataRow dr in table.Rows)
            {
                // Each Find returns null when the id is absent from its lookup table. Location and
                // product ids are read as plain int, and lot_id as int?.
                inventories.Add(new Inventory()
                {
                    InventoryID = dr.Field<int>("inventory_id"),
                    Product = products.Find(p => p.ProductID == dr.Field<int>("product_id")),
                    Lot = lots.Find(c => c.LotID == dr.Field<int?>("lot_id")),
                    Location = locations.Find(c => c.LocationID == dr.Field<int>("location_id")),
                    Qty = double.Parse(dr["qty"].ToString())
                });
            }
            return inventories;
        }
    }
}
