/*
 * Maps product records between the data layer and the product model. Reads come back from
 * IProductDAL as DataSets whose rows become Product, attribute-set and file objects. Writes go out
 * as flat parameter lists. Stored code IDs are turned back into Code objects by searching the code
 * lists injected in the constructor, so an ID missing from its list resolves to null. Adding and
 * updating run inside a TransactionScope, and a ListAction on each attribute entry and attribute
 * set decides whether it is inserted, updated, deleted or left alone. After saving, inserted
 * entries are reset to NoAction and deleted ones are dropped from the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Windows.Data;
using BELTATRO.Core.Codes;
using System.ComponentModel;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Models;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Infra.Model;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// All fields are assigned only in the constructor and are read afterwards, so repeated calls
    /// on one instance see the same data access object and the same code lists. The service itself
    /// keeps no per-call state between methods; every method works only from its arguments and what
    /// the DAL returns.
    /// </summary>
    public class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// Every read and write in the class goes through this object, and no connection is opened
        /// here. The TransactionScope blocks below therefore cover only the work the DAL does
        /// inside the ambient transaction they create.
        /// </summary>
        IProductDAL _productDAL;
        /// <summary>
        /// These code lists serve the product row's own fields: type 1 and 2, unit of measure, and
        /// categories 1 and 2. A row stores only a code ID, and each read finds the matching Code
        /// by searching the list's ListOfCodes. The constructor does not call GetAllCodes on these
        /// lists, so they are read as they were passed in.
        /// </summary>
        ProductType1Codes _productType1Codes;
        ProductType2Codes _productType2Codes;
        UOMCodes _uomCodes;
        ProductCategory1Codes _productCategory1Codes;
        ProductCategory2Codes _productCategory2Codes;

        /// <summary>
        /// In SaveProductImage, the file attach type list supplies the ProductImage code that picks
        /// the target folder. GetProductImageListByProductID also looks attach types up in it by
        /// ID. GetProductByID does not use it; there each attach type is built from the row's own
        /// columns.
        /// </summary>
        FileAttachTypeCodes _fileAttachTypeCodes;
        /// <summary>
        /// Barcode types resolve both the barcode and the manufacturer barcode type IDs stored on
        /// the product row. Currencies are searched by CurrencyID rather than CodeID.
        /// </summary>
        BarcodeTypeCodes _barcodeTypeCodes;
        Currencies _currencies;
        /// <summary>
        /// These lists resolve the IDs stored in the material and process attribute sets. The
        /// backsheet and adhesive lists also resolve product categories 3 and 4, and the material
        /// list also resolves category 2. Each of these lists is loaded under a code-type name in
        /// the constructor.
        /// </summary>
        MaterialTypeCodes _materialTypeCodes;
        BackSheetTypeCodes _backsheetTypeCodes;
        AdhesiveTypeCodes _adhesiveTypeCodes;
        CoatingTypeCodes _coatingTypeCodes;
        IsPartialAdhesiveCodes _isPartialAdhesiveCodes;
        PaperTubeTypeCodes _paperTubeTypeCodes;
        FoilTypeCodes _foilTypeCodes;
        EquipmentTypeCodes _equipmentTypeCodes;
        RollTypeCodes _rollTypeCodes;
        CuttingTypeCodes _cuttingTypeCodes;
        EngravingTypeCodes _engravingTypeCodes;
        PrintingResolutionCodes _printingResolutionCodes;
        DotDensityCodes _dotDensityCodes;
        /// <summary>
        /// This is the source of the value list bound to each stored attribute row in
        /// GetProductByID. Every attribute row gets its own view over this one list. It is not
        /// loaded by name in the constructor.
        /// </summary>
        ProductAttributeCodes _productAttributeCodes;

        /// <summary>
        /// The file service uploads and deletes attached files. AppConfig supplies the product
        /// image and print image folders, which are appended to the WebdavUrl app setting to build
        /// a file's stored path.
        /// </summary>
        IFileService _fileService;
        AppConfig _appConfig;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores every dependency and calls GetAllCodes with a code-type name on each of the
        /// thirteen attribute code lists, from material type through dot density. The product type,
        /// unit, category, barcode, currency, file attach type and product attribute lists get no
        /// such call and are used as passed in.
        /// </summary>
        public ProductService(IProductDAL productDAL,
                              ProductType1Codes productType1Codes,
                              ProductType2Codes productType2Codes,
                              UOMCodes uomCodes,
                              ProductCategory1Codes productCategory1Codes,
                              ProductCategory2Codes productCategory2Codes,
                              BarcodeTypeCodes barcodeTypeCodes,
                              Currencies currencies,
                              FileAttachTypeCodes fileAttachTypeCodes,
                              MaterialTypeCodes materialCodes,
                              BackSheetTypeCodes backsheetCodes,
                              AdhesiveTypeCodes adhesiveCodes,
                              CoatingTypeCodes coatingTypeCodes,
                              IsPartialAdhesiveCodes isPartialAdhesiveTypeCodes,
                              PaperTubeTypeCodes paperTubeTypeCodes,
                              FoilTypeCodes foilTypeCodes,
                              EquipmentTypeCodes equipmentTypeCodes,
                              RollTypeCodes rollTypeCodes,
                              CuttingTypeCodes cuttingTypeCodes,
                              EngravingTypeCodes engravingTypeCodes,
                              PrintingResolutionCodes printingResolutionCodes,
                              DotDensityCodes dotDensityCodes,
                              ProductAttributeCodes productAttributeCodes,
                              IFileService fileService,
                              AppConfig appConfig)
        {
            _productDAL = productDAL;
            _productType1Codes = productType1Codes;
            _productType2Codes = productType2Codes;
            _uomCodes = uomCodes;
            _productCategory1Codes = productCategory1Codes;
            _productCategory2Codes = productCategory2Codes;
            _barcodeTypeCodes = barcodeTypeCodes;
            _currencies = currencies;
            _fileAttachTypeCodes = fileAttachTypeCodes;
            _productAttributeCodes = productAttributeCodes;

            // Each attribute list is first assigned and then given its code-type name through
            // GetAllCodes. The later lookups in this class read ListOfCodes of these same objects,
            // so the name passed here is what ties a list to its codes.
            _materialTypeCodes = materialCodes;
            _materialTypeCodes.GetAllCodes("MaterialType");

            _backsheetTypeCodes = backsheetCodes;
            _backsheetTypeCodes.GetAllCodes("BacksheetType");

            _adhesiveTypeCodes = adhesiveCodes;
            _adhesiveTypeCodes.GetAllCodes("AdhesiveType");

            _coatingTypeCodes = coatingTypeCodes;
            _coatingTypeCodes.GetAllCodes("CoatingType");

            _isPartialAdhesiveCodes = isPartialAdhesiveTypeCodes;
            _isPartialAdhesiveCodes.GetAllCodes("IsPartialAdhesive");

            _paperTubeTypeCodes = paperTubeTypeCodes;
            _paperTubeTypeCodes.GetAllCodes("PaperTubeType");

            _foilTypeCodes = foilTypeCodes;
            _foilTypeCodes.GetAllCodes("FoilType");

            _equipmentTypeCodes = equipmentTypeCodes;
            _equipmentTypeCodes.GetAllCodes("EquipmentType");

            _rollTypeCodes = rollTypeCodes;
            _rollTypeCodes.GetAllCodes("RollType");

            _cuttingTypeCodes = cuttingTypeCodes;
            _cuttingTypeCodes.GetAllCodes("CuttingType");

            _engravingTypeCodes = engravingTypeCodes;
            _engravingTypeCodes.GetAllCodes("EngravingType");

            _printingResolutionCodes = printingResolutionCodes;
            _printingResolutionCodes.GetAllCodes("PrintingResolution");

            _dotDensityCodes = dotDensityCodes;
            _dotDensityCodes.GetAllCodes("DotDensity");

            _fileService = fileService;
            _appConfig = appConfig;
        }

        /// <summary>
        /// Returns the products matching the search text, passing chkDelete to the DAL unchanged.
        /// Each row becomes a Product carrying only the list columns: number, name, both types,
        /// standard, description, decimal places and unit. Prices, flags, dates and links are left
        /// at their defaults.
        /// </summary>
        public ObservableCollection<Product> GetProducts(string searchText, bool chkDelete)
        {
            ObservableCollection<Product> productList = new ObservableCollection<Product>();
            // An empty DataSet gives an empty list, because the loop body below never runs.
            DataSet ds = _productDAL.GetProducts(searchText, chkDelete);

            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // product_type1_id and uom_id are read as int, so a NULL in either throws.
                    // product_type2_id is read as int?, and a NULL there simply matches no code
                    // and leaves ProductType2 null. Each lookup copies the code list with ToList
                    // and then searches it linearly.
                    productList.Add(new Product { ProductID = dr.Field<int>("product_id"),
                                                  ProductNumber = dr.Field<string>("product_number"),
                                                  ProductName = dr.Field<string>("product_name"),
                                                  ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                                                  ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                                                  Standard = dr.Field<string>("standard"),
                                                  ProductDescription = dr.Field<string>("product_description"),
                                                  UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                                                  UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id")),});
                }
                // The loop stops after the first table, so any further tables in the DataSet are
                // never turned into products.
                break;
            }          

            return productList;
        }

        /// <summary>
        /// Forwards to the full overload with null for the customer, vendor and location filters,
        /// their three sort flags and the search text. The ref counters are passed straight
        /// through, so the caller gets whatever the full overload sets, or keeps its own values
        /// when no count table comes back.
        /// </summary>
        public ObservableCollection<Product> GetProductsByFilter(uint pageNumber, uint pageRowCount, 
                                                                string productNumberFilter, 
                                                                string productNameFilter, 
                                                                ObservableCollection<Code> productType1Filter, 
                                                                ObservableCollection<Code> productType2Filter,
                                                                string productDescriptionFilter, 
                                                                string standardFilter, 
                                                                bool? descOrderProductNumber, 
                                                                bool? descOrderProductName, 
                                                                bool? descOrderProductType1, 
                                                                bool? descOrderProductType2, 
                                                                bool? descOrderProductDescription, 
                                                                bool? descOrderStandard, 
                                                                bool chkDelete,
                                                                ref uint numberOfTotalRows, 
                                                                ref uint numberOfFilteredRows)
        {
            return GetProductsByFilter(pageNumber, pageRowCount, productNumberFilter, productNameFilter, productType1Filter, productType2Filter,
                                       productDescriptionFilter, standardFilter, null, null, null,
                                       descOrderProductNumber, descOrderProductName, descOrderProductType1, descOrderProductType2, descOrderProductDescription, descOrderStandard,
                                       null, null, null, null, chkDelete, ref numberOfTotalRows, ref numberOfFilteredRows);
        }

        /// <summary>
        /// The SYBEVAN list's form, which the standard form calls without the customer, vendor and
        /// location filters, their sort flags and the search text. Each row carries its customer
        /// (SoldTo) and vendor (BoughtFrom) by ID and name.
        /// </summary>
        public ObservableCollection<Product> GetProductsByFilter(uint pageNumber, uint pageRowCount,
            string productNumberFilter, string productNameFilter,
            ObservableCollection<Code> productType1Filter, ObservableCollection<Code> productType2Filter,
            string productDescriptionFilter, string standardFilter,
            string productCustomerFilter, string productVendorFilter, string productLocationFilter,
            bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard,
            bool? descOrderProductCustomer, bool? descOrderProductVendor, bool? descOrderProductLocation,
            string searchText, bool chkDelete,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // Filled only when the DataSet holds a count table besides the product rows; otherwise
            // it is returned empty.
            ObservableCollection<Product> productList = new ObservableCollection<Product>();

            // Each type filter travels as a one-column table named ID, with one row per selected
            // code. For example, codes 3 and 7 give a two-row table. An empty selection gives an
            // empty table, and a null collection throws in the foreach.
            DataTable dtProductType1 = new DataTable();
            dtProductType1.Columns.Add(new DataColumn("ID", typeof(int)));
            foreach (Code code in productType1Filter)
                dtProductType1.Rows.Add(new object[] { code.CodeID });

            DataTable dtProductType2 = new DataTable();
            dtProductType2.Columns.Add(new DataColumn("ID", typeof(int)));
            foreach (Code code in productType2Filter)
                dtProductType2.Rows.Add(new object[] { code.CodeID });

            // Page number, page size, the text filters and the nullable sort flags are passed on
            // as given. The DAL receives the ref counters as well, and the count table read below
            // overrides whatever it sets in them.
            DataSet ds = _productDAL.GetProductsByFilter(pageNumber, pageRowCount, productNumberFilter, productNameFilter, dtProductType1, dtProductType2,
                                                        productDescriptionFilter, standardFilter, productCustomerFilter, productVendorFilter, productLocationFilter,
                                                        descOrderProductNumber, descOrderProductName, descOrderProductType1,
                                                        descOrderProductType2, descOrderProductDescription, descOrderStandard,
                                                        descOrderProductCustomer, descOrderProductVendor, descOrderProductLocation, searchText, chkDelete,
                                                        ref numberOfTotalRows, ref numberOfFilteredRows);

            // Product rows are mapped only when a second table exists. A DataSet holding only the
            // product table yields an empty list even when that table has rows.
            if (ds.Tables.Count > 1)
            {
                foreach (DataTable dt in ds.Tables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Same mapping as GetProducts, plus SoldTo and BoughtFrom. These are built
                        // from the row's customer and vendor ID and name columns and left null
                        // when the ID column is NULL. customer_name and vendor_name are read as
                        // string, so a NULL name stays null.
                        productList.Add(new Product { ProductID = dr.Field<int>("product_id"),
                                                       ProductNumber = dr.Field<string>("product_number"),
                                                       ProductName = dr.Field<string>("product_name"),
                                                       ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                                                       ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                                                       Standard = dr.Field<string>("standard"),
                                                       ProductDescription = dr.Field<string>("product_description"),
                                                       UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                                                       UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id")),
                                                       SoldTo = dr.IsNull("customer_id") ? null : new Customer { CustomerID = dr.Field<int>("customer_id"), CustomerName = dr.Field<string>("customer_name") },
                                                       BoughtFrom = dr.IsNull("vendor_id") ? null : new Vendor { VendorID = dr.Field<int>("vendor_id"), VendorName = dr.Field<string>("vendor_name") }});
                    }
                    // Only the first table holds products. The break keeps the count table from
                    // being read as product rows by this loop.
                    break;
                }
            }

            // The first row of table 1 carries total_row_count and filtered_row_count, and both
            // replace the ref values. The int-to-uint cast wraps a negative value in the default
            // unchecked context, so -1 would become 4294967295. An empty count table throws on
            // Rows[0].
            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[1];

                DataRow dr = dt.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }

            return productList;
        }


        /// <summary>
        /// Loads one product from a multi-table DataSet. Table 0 is the product, 1 the last
        /// modifying user, 2 the customer, 3 the attached files, 4 the material attributes, 5 the
        /// process attributes, 6 the vendors, 7 the intermediate products and 8 the attribute
        /// rows. Everything after table 0 is attached to the product built from table 0's first row.
        /// </summary>
        public Product GetProductByID(int productID)
        {
            // After the early return below, product is always built from table 0's first row.
            // Every later table writes into that object.
            Product product = null;

            AppUser appUser = null;
            Customer customer = null;
            ObservableCollection<FileAttach> productImageSet = null;
            // Vendors from table 6 are collected before the product is built, because BoughtFrom
            // and both material vendors are matched against this list by ID. A vendor ID that
            // table 6 does not contain resolves to null. When there is no table 6 the list stays
            // empty, and every vendor link is null.
            List<Vendor> vendorList = new List<Vendor>();

            DataSet ds = _productDAL.GetProductByID(productID);
            // No product row: there is nothing to attach the other tables to.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            // Always true once the early return has passed. Tables 1 to 3 are read inside this
            // block and tables 4, 5, 7 and 8 after it. Each read is guarded by its own table-count
            // check, so a shorter DataSet just leaves those parts unset.
            if (ds.Tables.Count > 0)
            {
                if(ds.Tables.Count > 6)
                {
                    if (ds.Tables[6].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[6].Rows)
                        {
                            vendorList.Add(new Vendor() { VendorID = dr.Field<int>("vendor_id"),
                                                            VendorName = dr["vendor_name"].ToString(),
                                                            VendorDescription = dr["vendor_description"].ToString() });
                        }                        
                    }
                }

                // Always true after the early return. Only the first product row is used, even if
                // table 0 holds more.
                if(ds.Tables[0].Rows.Count > 0)
                {
                    DataRow drProduct = ds.Tables[0].Rows[0];
                    product = new Product();

                    // product_id is parsed from its string form. The Field<int>, Field<bool> and
                    // Field<DateTime> reads that follow throw if their column is NULL. ID columns
                    // read as int? never throw; a NULL or unknown ID only yields a null Code.
                    product.ProductID = int.Parse(drProduct["product_id"].ToString());
                    product.ProductNumber = drProduct.Field<string>("product_number");
                    product.ProductName = drProduct.Field<string>("product_name");
                    product.ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int>("product_type1_id"));
                    product.ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("product_type2_id"));
                    product.ProductDescription = drProduct.Field<string>("product_description");
                    product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int>("uom_id"));
                    product.UnitDecimalPoint = drProduct.Field<int>("unit_decimal_point");
                    product.Standard = drProduct.Field<string>("standard");
                    product.InventoryControlled = drProduct.Field<bool>("inventory_controlled");
                    product.SerialTracked = drProduct.Field<bool>("serial_tracked");
                    // Prices go through ToString and double.Parse, which follows the current
                    // culture. A NULL column becomes an empty string through DBNull's ToString,
                    // and double.Parse throws on it, so list_price and current_cost must hold a
                    // value.
                    product.ListPrice = double.Parse(drProduct["list_price"].ToString());
                    product.CurrentCost = double.Parse(drProduct["current_cost"].ToString());
                    // Currency is matched by CurrencyID in ListOfCurrencies, and currency_id is
                    // read as a non-nullable int. An ID not in the list leaves Currency null.
                    product.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == drProduct.Field<int>("currency_id"));
                    product.Taxable = drProduct.Field<bool>("taxable");
                    // Category 1 may be NULL in the row, since it is read as int?. It then stays
                    // null, just as an ID unknown to the list does.
                    product.ProductCategory1 = _productCategory1Codes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("product_category1_id"));
                    // Categories 3 and 4 are resolved against the backsheet and adhesive type
                    // lists. Category 2 is a material type on the standard screens and a
                    // ProductCategory2 code on the SYBEVAN screens, so both lists are searched.
                    product.ProductCategory2 = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("product_category2_id"))
                                               ?? _productCategory2Codes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("product_category2_id"));
                    product.ProductCategory3 = _backsheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("product_category3_id"));
                    product.ProductCategory4 = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("product_category4_id"));
                    // Dimensions follow the same ToString and double.Parse path as the prices. A
                    // stored 12.5 becomes the text "12.5" and, under a culture using a dot as
                    // decimal separator, 12.5 again. A NULL dimension throws.
                    product.Height = double.Parse(drProduct["height"].ToString());
                    product.Width = double.Parse(drProduct["width"].ToString());
                    product.Depth = double.Parse(drProduct["depth"].ToString());
                    product.Weight = double.Parse(drProduct["weight"].ToString());                  
                    product.Barcode = drProduct.Field<string>("barcode");
                    // A NULL barcode type is turned into ID 0 before the lookup. BarcodeType then
                    // becomes whatever code carries ID 0 in the list, or null if none does. The
                    // manufacturer barcode type below takes the int? path instead, where a NULL
                    // gives null directly.
                    int barcodTypeID = 0;
                    if (!Convert.IsDBNull(drProduct["barcode_type_id"]))
                        barcodTypeID = drProduct.Field<int>("barcode_type_id");
                    product.BarcodeType = _barcodeTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == barcodTypeID);
                    product.ManufacturerBarcode = drProduct.Field<string>("manufacturer_barcode");
                    product.ManufacturerBarcodeType = _barcodeTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == drProduct.Field<int?>("manufacturer_barcode_type_id"));
                    // The end product is carried by its ID, which is all UpdateProduct writes back.
                    product.EndProduct = drProduct.IsNull("end_product_id") ? null : new Product { ProductID = drProduct.Field<int>("end_product_id") };
                    // BoughtFrom is found in the table 6 vendor list, not built from product
                    // columns. A NULL vendor_id never equals a vendor's ID, so it gives null.
                    product.BoughtFrom = vendorList.Find(v => v.VendorID == drProduct.Field<int?>("vendor_id"));
                    // The serial barcode sizes, lot_managed and both dates are non-nullable reads
                    // and throw on NULL.
                    product.SerialBarcodeSizeFrom = drProduct.Field<int>("serial_barcode_size_from");
                    product.SerialBarcodeSizeTo = drProduct.Field<int>("serial_barcode_size_to");
                    product.LotManaged = drProduct.Field<bool>("lot_managed");
                    product.CreatedDate = drProduct.Field<DateTime>("created_date");
                    product.ModifiedDate = drProduct.Field<DateTime>("modified_date");
                }

                // Table 1 holds the user who last modified the product, and only its first row is
                // used. ModifiedBy points to the new AppUser before its fields are filled; since
                // the same object is then filled in place, the product sees the final values.
                if (ds.Tables.Count > 1)
                {
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        appUser = new AppUser();
                        product.ModifiedBy = appUser;
                        DataRow dr = ds.Tables[1].Rows[0];
                        appUser.AppUserID = int.Parse(dr["app_user_id"].ToString());
                        appUser.Name = dr["name"].ToString();
                    }
                }

                // Table 2 holds the customer, and only its first row is used. A NULL customer_id
                // leaves CustomerID at its default. The name and description go through ToString,
                // so a NULL becomes an empty string, while product_prefix is read as string and
                // stays null.
                if (ds.Tables.Count > 2)
                {
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        customer = new Customer();
                        product.SoldTo = customer;
                        DataRow dr = ds.Tables[2].Rows[0];
                        if (dr.Field<int?>("customer_id").HasValue)
                        {
                            customer.CustomerID = dr.Field<int>("customer_id");
                        }
                        customer.CustomerName = dr["customer_name"].ToString();
                        customer.CustomerDescription = dr["customer_description"].ToString();
                        // ProductPrefix is what AddProduct checks to decide whether a new
                        // product's number comes from the customer.
                        customer.ProductPrefix = dr.Field<string>("product_prefix");
                    }
                }


                // Table 3 holds the attached files. Each attach type is built from the row's own
                // code columns rather than looked up in the file attach type list, so every file
                // gets its own new Code object. FileAttachList is replaced only when there is at
                // least one row.
                if (ds.Tables.Count > 3)
                {
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        productImageSet = new ObservableCollection<FileAttach>();

                        foreach (DataRow dr in ds.Tables[3].Rows)
                        {
                            Code fileAttachType = new Code();
                            fileAttachType.CodeID = dr.Field<int>("file_attach_type_id");
                            fileAttachType.CodeName = dr.Field<string>("code_name");
                            fileAttachType.CodeDescription = dr.Field<string>("code_description");

                            // ReferenceID comes from the product_id column here, whereas
                            // GetProductImageListByProductID reads reference_id. FileSize goes
                            // through double.Parse and throws on NULL.
                            productImageSet.Add(new FileAttach()  { FileAttachID = dr.Field<int>("file_attach_id"),
                                                                    ReferenceTable = dr.Field<string>("reference_table"), 
                                                                    ReferenceID = dr.Field<int>("product_id"), 
                                                                    FileAttachType = fileAttachType,
                                                                    FilePath = dr.Field<string>("file_path"),
                                                                    FileName = dr.Field<string>("file_name"),
                                                                    FileSize = double.Parse(dr["file_size"].ToString()),
                                                                    Extension = dr.Field<string>("extension")});
                        }

                        product.FileAttachList = productImageSet;
                    }
                }

            }
            // Table 4 holds the material attribute set, and only its first row is used. This check
            // sits outside the block above but after the early return, so product is never null
            // here.
            if (ds.Tables.Count > 4)
            {
                if (ds.Tables[4].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[4].Rows[0];
                    // Both material vendors come from the table 6 list, and every nullable code ID
                    // gives null when NULL or unknown. The two CMYK flags are non-nullable reads
                    // and throw on NULL. Widths, heights and material widths go through getDouble,
                    // and the colour columns are read as plain strings.
                    product.ProductProductAttribute = new ProductProductAttribute
                    {
                        ProductProductAttributeID = dr.Field<int>("product_product_attribute_id"),
                        ProductID = product.ProductID,
                        SalesLineID = dr.Field<int?>("sales_line_id"),
                        Material1Type = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material1_type_id")),
                        Material1BacksheetType = _backsheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material1_backsheet_type_id")),
                        Material1AdhesiveType = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material1_adhesive_type_id")),
                        Material1Vendor = vendorList.Find(v => v.VendorID == dr.Field<int?>("material1_vendor_id")),
                        Material1Width = getDouble(dr["material1_width"]),
                        Material1Height = getDouble(dr["material1_height"]),
                        Material1NumberOfColors = dr.Field<int?>("material1_number_of_colors"),
                        Material1MaterialWidth = getDouble(dr["material1_material_width"]),
                        Material1ColorCMYK = dr.Field<bool>("material1_cmyk"),
                        Material1Color1 = dr.Field<string>("material1_color1"),
                        Material1Color2 = dr.Field<string>("material1_color2"),
                        Material1Color3 = dr.Field<string>("material1_color3"),
                        Material1Color4 = dr.Field<string>("material1_color4"),
                        Material1Color5 = dr.Field<string>("material1_color5"),
                        Material1Color6 = dr.Field<string>("material1_color6"),
                        Material1Color7 = dr.Field<string>("material1_color7"),
                        Material1Color8 = dr.Field<string>("material1_color8"),
                        Material1Color9 = dr.Field<string>("material1_color9"),
                        Material1Color10 = dr.Field<string>("material1_color10"),
                        Material2Type = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material2_type_id")),
                        Material2BacksheetType = _backsheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material2_backsheet_type_id")),
                        Material2AdhesiveType = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material2_adhesive_type_id")),
                        Material2Vendor = vendorList.Find(v => v.VendorID == dr.Field<int?>("material2_vendor_id")),
                        Material2Width = getDouble(dr["material2_width"]),
                        Material2Height = getDouble(dr["material2_height"]),
                        Material2NumberOfColors = dr.Field<int?>("material2_number_of_colors"),
                        Material2MaterialWidth = getDouble(dr["material2_material_width"]),
                        Material2ColorCMYK = dr.Field<bool>("material2_cmyk"),
                        Material2Color1 = dr.Field<string>("material2_color1"),
                        Material2Color2 = dr.Field<string>("material2_color2"),
                        Material2Color3 = dr.Field<string>("material2_color3"),
                        Material2Color4 = dr.Field<string>("material2_color4"),
                        Material2Color5 = dr.Field<string>("material2_color5"),
                        Material2Color6 = dr.Field<string>("material2_color6"),
                        Material2Color7 = dr.Field<string>("material2_color7"),
                        Material2Color8 = dr.Field<string>("material2_color8"),
                        Material2Color9 = dr.Field<string>("material2_color9"),
                        Material2Color10 = dr.Field<string>("material2_color10"),
                        CoatingType = _coatingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("coating_type_id")),
                        CoatingOthers = dr.Field<string>("coating_others"),
                        PartialAdhesiveStandard = dr.Field<string>("partial_adhesive_standard"),
                        PaperTubeType = _paperTubeTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("paper_tube_type_id")),
                        FoilStandard = dr.Field<string>("foil_standard"),
                        NumberOfFoil = dr.Field<int?>("number_of_foil")
                    };
                }
            }
            // Table 5 holds the process attribute set, and only its first row is used. It is
            // mapped the same way as in GetProductProcessAttributeByProductID, with every code ID
            // read as int?.
            if (ds.Tables.Count > 5)
            {
                if (ds.Tables[5].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[5].Rows[0];
                    // Cylinder sizes, scale, print width and spacing go through getDouble.
                    // SheetPerSet may be NULL. The roll, cutting, engraving, resolution and dot
                    // density codes each come from their own list.
                    product.ProductProcessAttribute = new ProductProcessAttribute
                    {
                        ProductProcessAttributeID = dr.Field<int>("product_process_attribute_id"),
                        ProductID = product.ProductID,
                        SalesLineID = dr.Field<int?>("sales_line_id"),
                        EquipmentType = _equipmentTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("equipment_type_id")),
                        CylinderPhi = getDouble(dr["cylinder_phi"]),
                        CylinderSize1 = getDouble(dr["cylinder_size1"]),
                        CylinderSize2 = getDouble(dr["cylinder_size2"]),
                        CylinderSize3 = getDouble(dr["cylinder_size3"]),
                        ScaleDownRate = getDouble(dr["scale_down_rate"]),
                        PrintWidth = getDouble(dr["print_width"]),
                        SpaceVertical = getDouble(dr["space_vertical"]),
                        SpaceHorizental = getDouble(dr["space_horizontal"]),
                        RollType = _rollTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("roll_type_id")),
                        CuttingType = _cuttingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("cutting_type_id")),
                        SheetPerSet = dr.Field<int?>("sheet_per_set"),
                        Arrangement = dr.Field<string>("arrangement"),
                        BacksheetNumbering = dr.Field<string>("backsheet_numbering"),
                        EngravingType = _engravingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("engraving_type_id")),
                        PrintingResolution = _printingResolutionCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("printing_resolution_id")),
                        DotDensity = _dotDensityCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("dot_density_id")),
                    };
                }
            }

            // Table 8 holds the stored attribute rows, built as the SYBEVAN screens build a new
            // row: the sub code type and a view over its value codes, the stored value current.
            if (ds.Tables.Count > 8)
            {
                // Each row becomes one ProductAttribute, appended to ProductAttributeList in table
                // order after whatever the list already holds.
                foreach (DataRow dr in ds.Tables[8].Rows)
                {
                    // The numeric value arrives as decimal? and is cast to double?, so NULL stays
                    // null and 1.25 stays 1.25. ProductAttributeValues is a new view over the
                    // shared product attribute code list, so each row has its own filter and
                    // current item while the Code objects themselves are shared.
                    ProductAttribute productAttribute = new ProductAttribute
                    {
                        ProductAttributeID = dr.Field<int>("product_attribute_id"),
                        SubCodeType = new CodeType { CodeTypeID = dr.Field<int>("extra_attribute_id"), CodeTypeName = dr.Field<string>("code_type_name"), CodeTypeDescription = dr.Field<string>("code_type_description") },
                        ProductAttributeTextValue = dr.Field<string>("product_attribute_text_value"),
                        ProductAttributeNumericValue = (double?)dr.Field<decimal?>("product_attribute_numeric_value"),
                        ProductAttributeValues = new CollectionViewSource() { Source = _productAttributeCodes.ListOfCodes }.View
                    };
                    // The filter is set before MoveCurrentTo, so the view already holds only the
                    // codes that the attribute's Filter accepts. A stored value outside that set
                    // cannot become the current item.
                    productAttribute.ProductAttributeValues.Filter = productAttribute.Filter;
                    // Makes the stored value code the current item. AttributeValueID reads
                    // CurrentItem back when the product is saved, so this current item is what
                    // round-trips as the value ID. The code is found with FirstOrDefault against
                    // the int? column.
                    productAttribute.ProductAttributeValues.MoveCurrentTo(_productAttributeCodes.ListOfCodes.FirstOrDefault(c => c.CodeID == dr.Field<int?>("product_attribute_value_id")));
                    product.ProductAttributeList.Add(productAttribute);
                }
            }

            // have intermediate product
            product.HasIntermediateProduct = false;
            // Table 7 only signals whether intermediate products exist. Its rows are not mapped,
            // and the loop stops at the first one; GetIntermediateProduct maps the product itself.
            if (ds.Tables.Count > 7)
            {
                DataTable dt = ds.Tables[7];
                foreach (DataRow dr in dt.Rows)
                {
                    product.HasIntermediateProduct = true;
                    break;
                }
            }

            // Never null when reached, since the only null path is the early return.
            return product;
        }

        /// <summary>
        /// True when another product has the same name and specification (standard); the product
        /// itself, by its ID, does not count.
        /// </summary>
        public bool ChkProduct(Product product, ILoginUser loginUser)
        {
            // Only the ID, name and standard are sent to the DAL, and its answer is returned as
            // is.
            return _productDAL.ChkProduct(product.ProductID, product.ProductName, product.Standard);
        }

        /// <summary>
        /// Model의 Product 정보를 이용하여 신규 Product(관련 하부 정보 포함)를 추가
        /// </summary>
        /// <param name="product" type="Product">
        ///     <para>
        /// 신규 Product 정보
        ///     </para>
        /// </param>
        /// <param name="loginUser" type="ILoginUser">
        ///     <para>
        /// 로그인 사용자로 App_User Table의 사용자 PK
        ///     </para>
        /// </param>
        /// <returns name="newProductID" type="int">
        ///     <para>
        /// 입력된 Product 정보의 PK 반환
        ///     </para>
        /// </returns>
        public int AddProduct(Product product, ILoginUser loginUser)
        {
            // Assigned from the insert inside the scope and returned after the scope has been
            // disposed.
            int newProductID;
            // Number generation, the product insert, attribute inserts and deletes, and both
            // attribute sets run in one scope. An exception before Complete leaves the scope
            // uncommitted, and disposing it rolls back the ambient transaction.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // Product Number generate
                if (product.SoldTo?.ProductPrefix != null && product.SoldTo?.ProductPrefix != "")
                {
                    // A customer whose ProductPrefix is neither null nor empty gets a number from
                    // the customer-based generator. When SoldTo or its prefix is null, or the
                    // prefix is empty, control falls through to the type-based branches.
                    product.ProductNumber = _productDAL.GenerateProductNumberByCustomer(product.SoldTo.CustomerID);
                }
                else if (product.ProductType2.CodeName.Equals("Material")) { }
                else
                {
                    // Material products keep whatever ProductNumber the caller set. For Product,
                    // SubsidiaryMaterials and IntermediateProduct the prefix is the type's
                    // CodeName, and any other name gives "Cost". A type named IntermediateProduct
                    // therefore passes "IntermediateProduct" to GenerateProductNumber.
                    // ProductType2 must be set on these paths, since its CodeName is read.
                    string prefix;
                        switch(product.ProductType2.CodeName){
                        case "Product":
                            prefix = product.ProductType2.CodeName;
                            break;
                        case "SubsidiaryMaterials":
                            prefix = product.ProductType2.CodeName;
                            break;
                        case "IntermediateProduct":
                            prefix = product.ProductType2.CodeName;
                            break;
                        default:
                            prefix = "Cost";
                            break;
                    }
                    product.ProductNumber = _productDAL.GenerateProductNumber(prefix);
                }

                // Optional references go as null through the ?. operator, while decimal places,
                // prices, flags and dimensions go as held on the model. The end product is sent
                // only by its ID, and the acting user comes from loginUser.
                newProductID = _productDAL.InsertProduct(
                  product.ProductNumber,
                  product.ProductName,
                  product.ProductType1?.CodeID,
                  product.ProductType2?.CodeID,
                  product.ProductDescription,
                  product.UOM?.CodeID,    // nullable
                  product.UnitDecimalPoint,
                  product.Standard,
                  product.InventoryControlled,
                  product.SerialTracked,
                  product.ListPrice,
                  product.CurrentCost,
                  product.Taxable,
                  product.Barcode,
                  product.BarcodeType?.CodeID,    // nullable
                  product.ManufacturerBarcode,
                  product.ManufacturerBarcodeType?.CodeID,    // nullable
                  product.SoldTo?.CustomerID, // nullable
                  product.BoughtFrom?.VendorID,   // nullable
                  product.ProductCategory1?.CodeID,   // nullable
                  product.ProductCategory2?.CodeID,   // nullable
                  product.ProductCategory3?.CodeID,   // nullable
                  product.ProductCategory4?.CodeID,   // nullable
                  product.Height,
                  product.Width,
                  product.Depth,
                  product.Weight,
                  product.EndProduct?.ProductID,
                  loginUser.AppUserID
                  );

                // The new ID is stored on the model at once, because the attribute inserts and
                // both link calls below need it.
                product.ProductID = newProductID;

                // attribute checking and add
                if (product.ProductAttributeList != null)
                {
                    // An empty or null attribute list skips both passes.
                    if (product.ProductAttributeList.Count > 0)
                    {
                        // insert or delete
                        foreach (ProductAttribute productAttribute in product.ProductAttributeList)
                        {
                            // When adding, only Insert and Delete are acted on. An entry marked
                            // Update is neither written nor reset. If the insert returns 0, the
                            // entry keeps the ProductAttributeID it already had.
                            if (productAttribute.Action == ListAction.Insert)
                            {
                                // AttributeID and AttributeValueID pick between the extra
                                // attribute fields and the sub code type and its current code, so
                                // rows from either kind of screen are stored the same way.
                                int productAttributeID = _productDAL.InsertProductAttribute(product.ProductID, AttributeID(productAttribute),
                                                                                            AttributeValueID(productAttribute), //nullable
                                                                                            productAttribute.ProductAttributeTextValue,
                                                                                            productAttribute.ProductAttributeNumericValue,
                                                                                            loginUser.AppUserID);
                                if (productAttributeID != 0)
                                    productAttribute.ProductAttributeID = productAttributeID;
                            }
                            else if (productAttribute.Action == ListAction.Delete)
                            {
                                // Delete works from the ProductAttributeID already held by the
                                // entry.
                                _productDAL.DeleteProductAttribute(productAttribute.ProductAttributeID, loginUser.AppUserID);
                            }
                        }

                        // erase deleted data in productAttributeList
                        foreach (ProductAttribute productAttribute in product.ProductAttributeList.ToList())
                        {
                            // This pass walks a ToList copy, because removing from the collection
                            // being enumerated would throw. Inserted entries become NoAction so a
                            // later save does not insert them again, and deleted entries leave the
                            // list.
                            if (productAttribute.Action == ListAction.Insert)
                                productAttribute.Action = ListAction.NoAction;
                            else if (productAttribute.Action == ListAction.Delete)
                                product.ProductAttributeList.Remove(productAttribute);
                        }
                    }
                }

                // The material set is written only when at least one of the tested fields is set.
                // SalesLineID and the two CMYK flags are not part of this test, so a set whose
                // only value is a CMYK flag is not stored.
                if (product.ProductProductAttribute != null && (product.ProductProductAttribute.Material1Type != null ||
                        product.ProductProductAttribute.Material1BacksheetType != null || product.ProductProductAttribute.Material1AdhesiveType != null ||
                        product.ProductProductAttribute.Material1Vendor != null || product.ProductProductAttribute.Material1Width.HasValue ||
                        product.ProductProductAttribute.Material1Height.HasValue || product.ProductProductAttribute.Material1NumberOfColors.HasValue ||
                        product.ProductProductAttribute.Material1MaterialWidth.HasValue || product.ProductProductAttribute.Material1Color1 != null ||
                        product.ProductProductAttribute.Material1Color2 != null || product.ProductProductAttribute.Material1Color3 != null ||
                        product.ProductProductAttribute.Material1Color4 != null || product.ProductProductAttribute.Material1Color5 != null ||
                        product.ProductProductAttribute.Material1Color6 != null || product.ProductProductAttribute.Material1Color7 != null ||
                        product.ProductProductAttribute.Material1Color8 != null || product.ProductProductAttribute.Material1Color9 != null ||
                        product.ProductProductAttribute.Material1Color10 != null ||

                        product.ProductProductAttribute.Material2Type != null || product.ProductProductAttribute.Material2BacksheetType != null ||
                        product.ProductProductAttribute.Material2AdhesiveType != null || product.ProductProductAttribute.Material2Vendor != null ||
                        product.ProductProductAttribute.Material2Width.HasValue || product.ProductProductAttribute.Material2Height.HasValue ||
                        product.ProductProductAttribute.Material2NumberOfColors.HasValue || product.ProductProductAttribute.Material2MaterialWidth.HasValue ||
                        product.ProductProductAttribute.Material2Color1 != null || product.ProductProductAttribute.Material2Color2 != null ||
                        product.ProductProductAttribute.Material2Color3 != null || product.ProductProductAttribute.Material2Color4 != null ||
                        product.ProductProductAttribute.Material2Color5 != null || product.ProductProductAttribute.Material2Color6 != null ||
                        product.ProductProductAttribute.Material2Color7 != null || product.ProductProductAttribute.Material2Color8 != null ||
                        product.ProductProductAttribute.Material2Color9 != null || product.ProductProductAttribute.Material2Color10 != null ||

                        product.ProductProductAttribute.PartialAdhesiveStandard != null || product.ProductProductAttribute.CoatingType != null ||
                        product.ProductProductAttribute.CoatingOthers != null || product.ProductProductAttribute.PaperTubeType != null ||
                        product.ProductProductAttribute.FoilStandard != null || product.ProductProductAttribute?.NumberOfFoil != null))

                {
                    // Inserts the set under the new product ID, then passes the returned set ID
                    // back with the product ID. For example, product 120 with a returned set ID of
                    // 45 leads to UpdateProductForProductProductAttribute(120, 45, user).
                    int productPrductAttrID = _productDAL.InsertProductProductAttribute(
                        product.ProductID,
                        null,  // 신규로 제품이 생성되는 경우 하부 속성 PK는 존재하지 않기에 항상 null
                        product.ProductProductAttribute.Material1Type?.CodeID, // nullable
                        product.ProductProductAttribute.Material1BacksheetType?.CodeID, // nullable
                        product.ProductProductAttribute.Material1AdhesiveType?.CodeID, // nullable
                        product.ProductProductAttribute.Material1Vendor?.VendorID,  // nullable
                        product.ProductProductAttribute.Material1Width,
                        product.ProductProductAttribute.Material1Height,
                        product.ProductProductAttribute.Material1NumberOfColors,
                        product.ProductProductAttribute.Material1MaterialWidth,
                        product.ProductProductAttribute.Material1ColorCMYK,
                        product.ProductProductAttribute.Material1Color1,
                        product.ProductProductAttribute.Material1Color2,
                        product.ProductProductAttribute.Material1Color3,
                        product.ProductProductAttribute.Material1Color4,
                        product.ProductProductAttribute.Material1Color5,
                        product.ProductProductAttribute.Material1Color6,
                        product.ProductProductAttribute.Material1Color7,
                        product.ProductProductAttribute.Material1Color8,
                        product.ProductProductAttribute.Material1Color9,
                        product.ProductProductAttribute.Material1Color10,
                        product.ProductProductAttribute.Material2Type?.CodeID,  // nullable
                        product.ProductProductAttribute.Material2BacksheetType?.CodeID, // nullable
                        product.ProductProductAttribute.Material2AdhesiveType?.CodeID, // nullable
                        product.ProductProductAttribute.Material2Vendor?.VendorID, // nullable
                        product.ProductProductAttribute.Material2Width,
                        product.ProductProductAttribute.Material2Height,
                        product.ProductProductAttribute.Material2NumberOfColors,
                        product.ProductProductAttribute.Material2MaterialWidth,
                        product.ProductProductAttribute.Material2ColorCMYK,
                        product.ProductProductAttribute.Material2Color1,
                        product.ProductProductAttribute.Material2Color2,
                        product.ProductProductAttribute.Material2Color3,
                        product.ProductProductAttribute.Material2Color4,
                        product.ProductProductAttribute.Material2Color5,
                        product.ProductProductAttribute.Material2Color6,
                        product.ProductProductAttribute.Material2Color7,
                        product.ProductProductAttribute.Material2Color8,
                        product.ProductProductAttribute.Material2Color9,
                        product.ProductProductAttribute.Material2Color10,
                        product.ProductProductAttribute.PartialAdhesiveStandard,
                        product.ProductProductAttribute.CoatingType?.CodeID, // nullable
                        product.ProductProductAttribute.CoatingOthers,
                        product.ProductProductAttribute.PaperTubeType?.CodeID, // nullable
                        product.ProductProductAttribute.FoilStandard,
                        product.ProductProductAttribute?.NumberOfFoil,
                        loginUser.AppUserID
                        );

                    // Only ProductID is copied onto the model's set here; the returned set ID goes
                    // only to the link call below.
                    product.ProductProductAttribute.ProductID = product.ProductID;

                    _productDAL.UpdateProductForProductProductAttribute(product.ProductID, productPrductAttrID, loginUser.AppUserID);
                }

                // The process set is written only when one of the tested fields is set. Engraving
                // type, printing resolution and dot density are sent to the insert but do not, on
                // their own, trigger it.
                if (product.ProductProcessAttribute != null && (product.ProductProcessAttribute.EquipmentType != null ||
                      product.ProductProcessAttribute.CylinderPhi.HasValue || product.ProductProcessAttribute.CylinderSize1.HasValue ||
                      product.ProductProcessAttribute.CylinderSize2.HasValue || product.ProductProcessAttribute.CylinderSize3.HasValue ||
                      product.ProductProcessAttribute.ScaleDownRate.HasValue || product.ProductProcessAttribute.SpaceVertical.HasValue ||
                      product.ProductProcessAttribute.SpaceHorizental.HasValue || product.ProductProcessAttribute.RollType != null ||
                      product.ProductProcessAttribute.CuttingType != null || product.ProductProcessAttribute.PrintWidth.HasValue ||
                      product.ProductProcessAttribute.SheetPerSet.HasValue || product.ProductProcessAttribute.Arrangement != null ||
                      product.ProductProcessAttribute.BacksheetNumbering != null))
                {
                    // Uses the same insert-then-link order as the material set, passing the
                    // process set's returned ID to UpdateProductForProductProcessAttribute.
                    int productPrductAttrID = _productDAL.InsertProductProcessAttribute(
                        product.ProductID,
                        null, // 신규로 제품이 생성되는 경우 하부 실행 정보 PK는 존재하지 않기에 항상 null 
                        product.ProductProcessAttribute.EquipmentType?.CodeID,
                        product.ProductProcessAttribute.CylinderPhi,
                        product.ProductProcessAttribute.CylinderSize1,
                        product.ProductProcessAttribute.CylinderSize2,
                        product.ProductProcessAttribute.CylinderSize3,
                        product.ProductProcessAttribute.ScaleDownRate,
                        product.ProductProcessAttribute.SpaceVertical,
                        product.ProductProcessAttribute.SpaceHorizental,
                        product.ProductProcessAttribute.RollType?.CodeID,
                        product.ProductProcessAttribute.CuttingType?.CodeID,
                        product.ProductProcessAttribute.PrintWidth,
                        product.ProductProcessAttribute.SheetPerSet,
                        product.ProductProcessAttribute.Arrangement,
                        product.ProductProcessAttribute.BacksheetNumbering,
                        product.ProductProcessAttribute.EngravingType?.CodeID,
                        product.ProductProcessAttribute.PrintingResolution?.CodeID,
                        product.ProductProcessAttribute.DotDensity?.CodeID,
                        loginUser.AppUserID        
                        );

                    product.ProductProcessAttribute.ProductID = product.ProductID;
                    _productDAL.UpdateProductForProductProcessAttribute(product.ProductID, productPrductAttrID, loginUser.AppUserID);
                }
                // Reached only when every call above returned without throwing. From here the
                // writes commit when the scope is disposed.
                transactionScope.Complete();
            }

            // This is the same value already stored in product.ProductID.
            return newProductID;
        }

        /// <summary>
        /// Model의 Product 정보를 이용하여 Product(관련 하부 정보 포함)를 갱신
        /// </summary>
        /// <param name="product" type="Product">
        ///     <para>
        /// 갱신할 Product 정보
        ///     </para>
        /// </param>
        /// <param name="loginUser" type="ILoginUser">
        ///     <para>
        /// 로그인 사용자로 App_User Table의 사용자 PK
        ///     </para>
        /// </param>
        public void UpdateProduct(Product product, ILoginUser loginUser)
        {
            // Unlike AddProduct, this never regenerates the product number. The current
            // ProductNumber is written as it is.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // The product row itself is written only when the product is marked Update. The
                // attribute list and both sets below are processed whatever the product's own
                // Action is, so a change confined to attributes is still saved.
                if (product.Action == ListAction.Update)
                {
                    _productDAL.UpdateProduct(
                      product.ProductID,
                      product.ProductNumber,
                      product.ProductName,
                      product.ProductType1?.CodeID,
                      product.ProductType2?.CodeID,
                      product.ProductDescription,
                      product.UOM?.CodeID,    // nullable
                      product.UnitDecimalPoint,
                      product.Standard,
                      product.InventoryControlled,
                      product.SerialTracked,
                      product.ListPrice,
                      product.CurrentCost,
                      product.Taxable,
                      product.Barcode,
                      product.BarcodeType?.CodeID,    // nullable
                      product.ManufacturerBarcode,
                      product.ManufacturerBarcodeType?.CodeID,    // nullable
                      product.SoldTo?.CustomerID, // nullable
                      product.BoughtFrom?.VendorID,   // nullable
                      product.ProductCategory1?.CodeID,   // nullable
                      product.ProductCategory2?.CodeID,   // nullable
                      product.ProductCategory3?.CodeID,   // nullable
                      product.ProductCategory4?.CodeID,   // nullable
                      product.Height,
                      product.Width,
                      product.Depth,
                      product.Weight,
                      product.EndProduct?.ProductID,
                      loginUser.AppUserID
                      );
                }


                // attribute checking and add
                if (product.ProductAttributeList != null)
                {
                    // An empty or null attribute list skips both passes.
                    if (product.ProductAttributeList.Count > 0)
                    {
                        // add or update or delete
                        foreach (ProductAttribute productAttribute in product.ProductAttributeList)
                        {
                            // Insert and Update are tested in two separate ifs. An inserted entry
                            // still has Action Insert at the second test, so it is not also
                            // updated in the same pass.
                            if (productAttribute.Action == ListAction.Insert)
                            {
                                int productAttributeID = _productDAL.InsertProductAttribute(product.ProductID, AttributeID(productAttribute),
                                                                                            AttributeValueID(productAttribute), //nullable
                                                                                            productAttribute.ProductAttributeTextValue,
                                                                                            productAttribute.ProductAttributeNumericValue,
                                                                                            loginUser.AppUserID);
                                // If the insert returns 0, the entry keeps the ID it already had.
                                if (productAttributeID != 0)
                                    productAttribute.ProductAttributeID = productAttributeID;
                            }

                            if (productAttribute.Action == ListAction.Update)
                            {
                                // Rewrites the stored row by its ProductAttributeID, using the
                                // current attribute and value IDs from AttributeID and
                                // AttributeValueID and the text and numeric values as held on the
                                // entry.
                                _productDAL.UpdateProductAttribute(productAttribute.ProductAttributeID, product.ProductID, 
                                                                    AttributeID(productAttribute),
                                                                    AttributeValueID(productAttribute), //nullable
                                                                    productAttribute.ProductAttributeTextValue,
                                                                    productAttribute.ProductAttributeNumericValue,
                                                                    loginUser.AppUserID);
                            }
                            else if (productAttribute.Action == ListAction.Delete)
                            {
                                _productDAL.DeleteProductAttribute(productAttribute.ProductAttributeID, loginUser.AppUserID);
                            }

                        }

                        // erase deleted data in productAttributeList
                        foreach (ProductAttribute productAttribute in product.ProductAttributeList.ToList())
                        {
                            // Entries marked Update keep that mark after saving. Only Insert is
                            // reset and Delete removed, and the ToList copy again allows removal
                            // while walking.
                            if (productAttribute.Action == ListAction.Insert)
                                productAttribute.Action = ListAction.NoAction;
                            else if (productAttribute.Action == ListAction.Delete)
                                product.ProductAttributeList.Remove(productAttribute);
                        }
                    }
                }

                // Same emptiness test as in AddProduct. When it fails, nothing is done to a stored
                // set, whatever its Action.
                if (product.ProductProductAttribute != null && (product.ProductProductAttribute.Material1Type != null ||
                        product.ProductProductAttribute.Material1BacksheetType != null || product.ProductProductAttribute.Material1AdhesiveType != null ||
                        product.ProductProductAttribute.Material1Vendor != null || product.ProductProductAttribute.Material1Width.HasValue ||
                        product.ProductProductAttribute.Material1Height.HasValue || product.ProductProductAttribute.Material1NumberOfColors.HasValue ||
                        product.ProductProductAttribute.Material1MaterialWidth.HasValue || product.ProductProductAttribute.Material1Color1 != null ||
                        product.ProductProductAttribute.Material1Color2 != null || product.ProductProductAttribute.Material1Color3 != null ||
                        product.ProductProductAttribute.Material1Color4 != null || product.ProductProductAttribute.Material1Color5 != null ||
                        product.ProductProductAttribute.Material1Color6 != null || product.ProductProductAttribute.Material1Color7 != null ||
                        product.ProductProductAttribute.Material1Color8 != null || product.ProductProductAttribute.Material1Color9 != null ||
                        product.ProductProductAttribute.Material1Color10 != null ||

                        product.ProductProductAttribute.Material2Type != null || product.ProductProductAttribute.Material2BacksheetType != null ||
                        product.ProductProductAttribute.Material2AdhesiveType != null || product.ProductProductAttribute.Material2Vendor != null ||
                        product.ProductProductAttribute.Material2Width.HasValue || product.ProductProductAttribute.Material2Height.HasValue ||
                        product.ProductProductAttribute.Material2NumberOfColors.HasValue || product.ProductProductAttribute.Material2MaterialWidth.HasValue ||
                        product.ProductProductAttribute.Material2Color1 != null || product.ProductProductAttribute.Material2Color2 != null ||
                        product.ProductProductAttribute.Material2Color3 != null || product.ProductProductAttribute.Material2Color4 != null ||
                        product.ProductProductAttribute.Material2Color5 != null || product.ProductProductAttribute.Material2Color6 != null ||
                        product.ProductProductAttribute.Material2Color7 != null || product.ProductProductAttribute.Material2Color8 != null ||
                        product.ProductProductAttribute.Material2Color9 != null || product.ProductProductAttribute.Material2Color10 != null ||

                        product.ProductProductAttribute.PartialAdhesiveStandard != null || product.ProductProductAttribute.CoatingType != null ||
                        product.ProductProductAttribute.CoatingOthers != null || product.ProductProductAttribute.PaperTubeType != null ||
                        product.ProductProductAttribute.FoilStandard != null || product.ProductProductAttribute?.NumberOfFoil != null))
                {
                    // Action chooses between inserting a new set and linking it to the product, or
                    // updating the stored set by its ProductProductAttributeID. Any other Action
                    // writes nothing.
                    if (product.ProductProductAttribute.Action == ListAction.Insert)
                    {
                        int productPrductAttrID = _productDAL.InsertProductProductAttribute(
                            product.ProductID,
                            null,  // 신규로 제품이 생성되는 경우 하부 속성 PK는 존재하지 않기에 항상 null
                            product.ProductProductAttribute.Material1Type?.CodeID, // nullable
                            product.ProductProductAttribute.Material1BacksheetType?.CodeID, // nullable
                            product.ProductProductAttribute.Material1AdhesiveType?.CodeID, // nullable
                            product.ProductProductAttribute.Material1Vendor?.VendorID,  // nullable
                            product.ProductProductAttribute.Material1Width,
                            product.ProductProductAttribute.Material1Height,
                            product.ProductProductAttribute.Material1NumberOfColors,
                            product.ProductProductAttribute.Material1MaterialWidth,
                            product.ProductProductAttribute.Material1ColorCMYK,
                            product.ProductProductAttribute.Material1Color1,
                            product.ProductProductAttribute.Material1Color2,
                            product.ProductProductAttribute.Material1Color3,
                            product.ProductProductAttribute.Material1Color4,
                            product.ProductProductAttribute.Material1Color5,
                            product.ProductProductAttribute.Material1Color6,
                            product.ProductProductAttribute.Material1Color7,
                            product.ProductProductAttribute.Material1Color8,
                            product.ProductProductAttribute.Material1Color9,
                            product.ProductProductAttribute.Material1Color10,
                            product.ProductProductAttribute.Material2Type?.CodeID,  // nullable
                            product.ProductProductAttribute.Material2BacksheetType?.CodeID, // nullable
                            product.ProductProductAttribute.Material2AdhesiveType?.CodeID, // nullable
                            product.ProductProductAttribute.Material2Vendor?.VendorID, // nullable
                            product.ProductProductAttribute.Material2Width,
                            product.ProductProductAttribute.Material2Height,
                            product.ProductProductAttribute.Material2NumberOfColors,
                            product.ProductProductAttribute.Material2MaterialWidth,
                            product.ProductProductAttribute.Material2ColorCMYK,
                            product.ProductProductAttribute.Material2Color1,
                            product.ProductProductAttribute.Material2Color2,
                            product.ProductProductAttribute.Material2Color3,
                            product.ProductProductAttribute.Material2Color4,
                            product.ProductProductAttribute.Material2Color5,
                            product.ProductProductAttribute.Material2Color6,
                            product.ProductProductAttribute.Material2Color7,
                            product.ProductProductAttribute.Material2Color8,
                            product.ProductProductAttribute.Material2Color9,
                            product.ProductProductAttribute.Material2Color10,
                            product.ProductProductAttribute.PartialAdhesiveStandard,
                            product.ProductProductAttribute.CoatingType?.CodeID, // nullable
                            product.ProductProductAttribute.CoatingOthers,
                            product.ProductProductAttribute.PaperTubeType?.CodeID, // nullable
                            product.ProductProductAttribute.FoilStandard,
                            product.ProductProductAttribute?.NumberOfFoil,
                            loginUser.AppUserID
                            );

                        // As in AddProduct, only ProductID is copied to the model's set, and the
                        // returned set ID is passed to the link call.
                        product.ProductProductAttribute.ProductID = product.ProductID;
                        _productDAL.UpdateProductForProductProductAttribute(product.ProductID, productPrductAttrID, loginUser.AppUserID);
                    }
                    else if (product.ProductProductAttribute.Action == ListAction.Update)
                    {
                        // The set is found by its ProductProductAttributeID, and the third
                        // argument is passed as null here too, just as on insert.
                        _productDAL.UpdateProductProductAttribute( 
                            product.ProductProductAttribute.ProductProductAttributeID,
                            product.ProductID,
                            null,
                            product.ProductProductAttribute.Material1Type?.CodeID, // nullable
                            product.ProductProductAttribute.Material1BacksheetType?.CodeID, // nullable
                            product.ProductProductAttribute.Material1AdhesiveType?.CodeID, // nullable
                            product.ProductProductAttribute.Material1Vendor?.VendorID,  // nullable
                            product.ProductProductAttribute.Material1Width,
                            product.ProductProductAttribute.Material1Height,
                            product.ProductProductAttribute.Material1NumberOfColors,
                            product.ProductProductAttribute.Material1MaterialWidth,
                            product.ProductProductAttribute.Material1ColorCMYK,
                            product.ProductProductAttribute.Material1Color1,
                            product.ProductProductAttribute.Material1Color2,
                            product.ProductProductAttribute.Material1Color3,
                            product.ProductProductAttribute.Material1Color4,
                            product.ProductProductAttribute.Material1Color5,
                            product.ProductProductAttribute.Material1Color6,
                            product.ProductProductAttribute.Material1Color7,
                            product.ProductProductAttribute.Material1Color8,
                            product.ProductProductAttribute.Material1Color9,
                            product.ProductProductAttribute.Material1Color10,
                            product.ProductProductAttribute.Material2Type?.CodeID,  // nullable
                            product.ProductProductAttribute.Material2BacksheetType?.CodeID, // nullable
                            product.ProductProductAttribute.Material2AdhesiveType?.CodeID, // nullable
                            product.ProductProductAttribute.Material2Vendor?.VendorID, // nullable
                            product.ProductProductAttribute.Material2Width,
                            product.ProductProductAttribute.Material2Height,
                            product.ProductProductAttribute.Material2NumberOfColors,
                            product.ProductProductAttribute.Material2MaterialWidth,
                            product.ProductProductAttribute.Material2ColorCMYK,
                            product.ProductProductAttribute.Material2Color1,
                            product.ProductProductAttribute.Material2Color2,
                            product.ProductProductAttribute.Material2Color3,
                            product.ProductProductAttribute.Material2Color4,
                            product.ProductProductAttribute.Material2Color5,
                            product.ProductProductAttribute.Material2Color6,
                            product.ProductProductAttribute.Material2Color7,
                            product.ProductProductAttribute.Material2Color8,
                            product.ProductProductAttribute.Material2Color9,
                            product.ProductProductAttribute.Material2Color10,
                            product.ProductProductAttribute.PartialAdhesiveStandard,
                            product.ProductProductAttribute.CoatingType?.CodeID, // nullable
                            product.ProductProductAttribute.CoatingOthers,
                            product.ProductProductAttribute.PaperTubeType?.CodeID, // nullable
                            product.ProductProductAttribute.FoilStandard,
                            product.ProductProductAttribute?.NumberOfFoil,
                            loginUser.AppUserID
                            );
                    }
                }

                // Same emptiness test as in AddProduct. When it fails, a stored process set is
                // left untouched.
                if (product.ProductProcessAttribute != null && (product.ProductProcessAttribute.EquipmentType != null ||
                      product.ProductProcessAttribute.CylinderPhi.HasValue || product.ProductProcessAttribute.CylinderSize1.HasValue ||
                      product.ProductProcessAttribute.CylinderSize2.HasValue || product.ProductProcessAttribute.CylinderSize3.HasValue ||
                      product.ProductProcessAttribute.ScaleDownRate.HasValue || product.ProductProcessAttribute.SpaceVertical.HasValue ||
                      product.ProductProcessAttribute.SpaceHorizental.HasValue || product.ProductProcessAttribute.RollType != null ||
                      product.ProductProcessAttribute.CuttingType != null || product.ProductProcessAttribute.PrintWidth.HasValue ||
                      product.ProductProcessAttribute.SheetPerSet.HasValue || product.ProductProcessAttribute.Arrangement != null ||
                      product.ProductProcessAttribute.BacksheetNumbering != null))
                {
                    // Insert adds and links a new process set, and Update rewrites the stored one
                    // by its ProductProcessAttributeID. Any other Action writes nothing.
                    if (product.ProductProcessAttribute.Action == ListAction.Insert)
                    {
                        int productPrductAttrID = _productDAL.InsertProductProcessAttribute(
                            product.ProductID,
                            null, // 신규로 제품이 생성되는 경우 하부 실행 정보 PK는 존재하지 않기에 항상 null 
                            product.ProductProcessAttribute.EquipmentType?.CodeID,
                            product.ProductProcessAttribute.CylinderPhi,
                            product.ProductProcessAttribute.CylinderSize1,
                            product.ProductProcessAttribute.CylinderSize2,
                            product.ProductProcessAttribute.CylinderSize3,
                            product.ProductProcessAttribute.ScaleDownRate,
                            product.ProductProcessAttribute.SpaceVertical,
                            product.ProductProcessAttribute.SpaceHorizental,
                            product.ProductProcessAttribute.RollType?.CodeID,
                            product.ProductProcessAttribute.CuttingType?.CodeID,
                            product.ProductProcessAttribute.PrintWidth,
                            product.ProductProcessAttribute.SheetPerSet,
                            product.ProductProcessAttribute.Arrangement,
                            product.ProductProcessAttribute.BacksheetNumbering,
                            product.ProductProcessAttribute.EngravingType?.CodeID,
                            product.ProductProcessAttribute.PrintingResolution?.CodeID,
                            product.ProductProcessAttribute.DotDensity?.CodeID,
                            loginUser.AppUserID
                            );

                        product.ProductProcessAttribute.ProductID = product.ProductID;
                        _productDAL.UpdateProductForProductProcessAttribute(product.ProductID, productPrductAttrID, loginUser.AppUserID);
                    }
                    else if (product.ProductProcessAttribute.Action == ListAction.Update)
                    {
                        _productDAL.UpdateProductProcessAttribute(
                            product.ProductProcessAttribute.ProductProcessAttributeID,
                            product.ProductID,
                            null,
                            product.ProductProcessAttribute.EquipmentType?.CodeID,
                            product.ProductProcessAttribute.CylinderPhi,
                            product.ProductProcessAttribute.CylinderSize1,
                            product.ProductProcessAttribute.CylinderSize2,
                            product.ProductProcessAttribute.CylinderSize3,
                            product.ProductProcessAttribute.ScaleDownRate,
                            product.ProductProcessAttribute.SpaceVertical,
                            product.ProductProcessAttribute.SpaceHorizental,
                            product.ProductProcessAttribute.RollType?.CodeID,
                            product.ProductProcessAttribute.CuttingType?.CodeID,
                            product.ProductProcessAttribute.PrintWidth,
                            product.ProductProcessAttribute.SheetPerSet,
                            product.ProductProcessAttribute.Arrangement,
                            product.ProductProcessAttribute.BacksheetNumbering,
                            product.ProductProcessAttribute.EngravingType?.CodeID,
                            product.ProductProcessAttribute.PrintingResolution?.CodeID,
                            product.ProductProcessAttribute.DotDensity?.CodeID,
                            loginUser.AppUserID
                            );
                    }
                }

                // Reached only if no call above threw, so the product row, the attribute changes
                // and both sets commit together.
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Sends only the product ID and the acting user to the DAL. No transaction scope is opened
        /// here.
        /// </summary>
        public void DeleteProduct(Product product, ILoginUser loginUser)
        {
            _productDAL.DeleteProduct(product.ProductID, loginUser.AppUserID);
        }

        /// <summary>
        /// Returns one page of products whose search text and type-2 code match, as the DAL
        /// decides. Unlike the other list methods, each row also carries the inventory, serial,
        /// price, taxable and modified-date columns.
        /// </summary>
        public ObservableCollection<Product> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, string productType2Code, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Product> products = new ObservableCollection<Product>();

            // The DAL receives no ref counters here. Both counts come only from the count table
            // read below.
            DataSet ds = _productDAL.GetProductsBySearchText(pageNumber, pageRowCount, searchText, productType2Code);
            // Rows are mapped only when a count table follows. With a single table, the page is
            // returned empty.
            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // The prices use the same ToString and double.Parse path as GetProductByID, so
                    // a NULL price throws. The flags and modified_date are non-nullable reads.
                    products.Add(new Product
                    {
                        ProductID = dr.Field<int>("product_id"),
                        ProductNumber = dr.Field<string>("product_number"),
                        ProductName = dr.Field<string>("product_name"),
                        ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                        ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                        ProductDescription = dr.Field<string>("product_description"),
                        Standard = dr.Field<string>("standard"),
                        UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id")),
                        UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                        InventoryControlled = dr.Field<bool>("inventory_controlled"),
                        SerialTracked = dr.Field<bool>("serial_tracked"),
                        ListPrice = double.Parse(dr["list_price"].ToString()),
                        CurrentCost = double.Parse(dr["current_cost"].ToString()),
                        Taxable = dr.Field<bool>("taxable"),
                        ModifiedDate = dr.Field<DateTime>("modified_date")
                    });
                }
            }

            // The first row of table 1 supplies both counts and replaces the ref values. The same
            // int-to-uint cast applies, and an empty count table throws on Rows[0].
            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[1];

                DataRow dr = dt.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }

            return products;
        }

        /// <summary>
        /// Records a file attachment for the product and uploads the file. It returns the new
        /// attachment ID, or 0 when the upload reports failure.
        /// </summary>
        public int SaveProductImage(Product product, FileAttach fileAttach, ILoginUser loginUser)
        {
            int resultFileAttachID;

            using (TransactionScope trasactionScope = new TransactionScope())
            {   
                string fileAttachFolder;
                // A file whose type matches the list's ProductImage code goes to the product image
                // folder. Any other type goes to the print image folder.
                if (fileAttach.FileAttachType == _fileAttachTypeCodes.ListOfCodes.ToList().Find(c => c.CodeName == "ProductImage" ))
                {
                    fileAttachFolder = _appConfig.ProductImageFolder;
                }
                else
                {
                    fileAttachFolder = _appConfig.PrintImageFolder;
                }

                // The stored FilePath is the WebdavUrl app setting joined to the folder by plain
                // concatenation, so any separator between them must already be in one of the two
                // strings. DeleteProductImages later deletes through this same stored path.
                fileAttach.FilePath = ConfigurationManager.AppSettings["WebdavUrl"] + fileAttachFolder;
                // The attachment row is inserted before the upload, because its new ID becomes
                // part of the stored file name.
                resultFileAttachID = _productDAL.InsertProductImage(product, fileAttach, loginUser.AppUserID);

                // The destination name is the ID, an underscore, FileName, and the extension of
                // the first FileAttachList entry. For example, ID 57, name "label" and ".png" give
                // "57_label.png". FileAttachList must hold at least one entry, whose FilePath and
                // OriginalFileName name the source file.
                string destFileName = resultFileAttachID.ToString() + "_" + fileAttach.FileName + fileAttach.FileAttachList[0].Extension;
                
                // upload will be failed, if source and destination file name is same
                if (!_fileService.UploadFile(fileAttach.FilePath, destFileName, fileAttach.FileAttachList[0].FilePath, fileAttach.FileAttachList[0].OriginalFileName))
                    return 0;
                // Reached only when the upload succeeded. The early return of 0 skips Complete, so
                // the inserted attachment row is rolled back with the scope.
                trasactionScope.Complete();
            }
            return resultFileAttachID;
        }

        /// <summary>
        /// Stores the picture bytes on the product row itself, where LoadProductImage reads them;
        /// returns the product's ID.
        /// </summary>
        public int SaveProductImage(Product product, byte[] image, ILoginUser loginUser)
        {
            _productDAL.UpdateProductImage(product.ProductID, image, loginUser.AppUserID);
            return product.ProductID;
        }

        /// <summary>
        /// The attribute of a row: its extra attribute on the standard screens, its sub code type
        /// (of the "ProductAttribute" codes) on the SYBEVAN screens.
        /// </summary>
        private static int AttributeID(ProductAttribute productAttribute)
        {
            // ExtraAttribute wins when present, so an entry whose extra attribute has ID 9 stores
            // 9 even if SubCodeType is also set. An entry with neither set throws here.
            return productAttribute.ExtraAttribute?.ExtraAttributeID ?? productAttribute.SubCodeType.CodeTypeID;
        }

        /// <summary>
        /// The value of a row: the chosen extra attribute value, or on the SYBEVAN screens the code
        /// current in the row's list of codes.
        /// </summary>
        private static int? AttributeValueID(ProductAttribute productAttribute)
        {
            // Returns null when neither source gives a value, for example when no extra value is
            // chosen and the view's current item is not a Code. The DAL then receives a null value
            // ID.
            return productAttribute.ProductAttributeValue?.ExtraAttributeValueID ?? (productAttribute.ProductAttributeValues?.CurrentItem as Code)?.CodeID;
        }

        public byte[] LoadProductImage(Product product)
        {
            // Returns whatever the DAL returns for the product's ID, without any conversion.
            return _productDAL.GetProductImage(product.ProductID);
        }

        /// <summary>
        /// Lists a product's file attachments from a single table. Unlike GetProductByID, each
        /// attach type is looked up in the file attach type list by ID, so an ID unknown to that
        /// list gives a null FileAttachType.
        /// </summary>
        public ObservableCollection<FileAttach> GetProductImageListByProductID(int productID)
        {
            ObservableCollection<FileAttach> fileAttachList = new ObservableCollection<FileAttach>();

            DataTable dt = _productDAL.GetProductImageListByProductID(productID);
            foreach (DataRow dr in dt.Rows)
            {
                Code fileAttachType = new Code();
                fileAttachType = _fileAttachTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("file_attach_type_id"));
                
                FileAttach fileAttach = new FileAttach()
                {
                    FileAttachID = dr.Field<int>("file_attach_id"),
                    ReferenceID = dr.Field<int>("reference_id"),
                    ReferenceTable = dr.Field<string>("reference_table"),
                    FileAttachType = fileAttachType,
                    FilePath = dr.Field<string>("file_path"),
                    FileName = dr.Field<string>("file_name"),
                    FileSize = double.Parse(dr["file_size"].ToString()),
                    Extension = dr.Field<string>("extension")
                };

                fileAttachList.Add(fileAttach);
            }

            return fileAttachList;
        }

        /// <summary>
        /// Reads the material attribute set on its own. Table 1 holds the vendors and table 0 the
        /// set, so the DataSet must contain at least two tables. Each row of table 0 overwrites the
        /// previous result, so the last row is returned, and an empty table gives null.
        /// </summary>
        public ProductProductAttribute GetProductProductAttributeByProductID(Product product)
        {
            List<Vendor> vendorList = new List<Vendor>();
            ProductProductAttribute productProductAttribute = null;
            DataSet ds = _productDAL.GetProductProductAttributeByProductID(product.ProductID);

            // Vendors are collected first so both material vendor IDs can be matched against them.
            // An ID that is not listed gives a null vendor.
            DataTable dt = ds.Tables[1];
            foreach (DataRow dr in dt.Rows)
            {
                vendorList.Add(new Vendor()
                {
                    VendorID = dr.Field<int>("vendor_id"),
                    VendorName = dr["vendor_name"].ToString(),
                    VendorDescription = dr["vendor_description"].ToString()
                });
            }

            dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // Mapped exactly as table 4 is in GetProductByID, with ProductID taken from the
                // argument rather than from the row.
                productProductAttribute = new ProductProductAttribute
                {
                    ProductProductAttributeID = dr.Field<int>("product_product_attribute_id"),
                    ProductID = product.ProductID,
                    SalesLineID = dr.Field<int?>("sales_line_id"),
                    Material1Type = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material1_type_id")),
                    Material1BacksheetType = _backsheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material1_backsheet_type_id")),
                    Material1AdhesiveType = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material1_adhesive_type_id")),
                    Material1Vendor = vendorList.Find(v => v.VendorID == dr.Field<int?>("material1_vendor_id")),
                    Material1Width = getDouble(dr["material1_width"]),
                    Material1Height = getDouble(dr["material1_height"]),
                    Material1NumberOfColors = dr.Field<int?>("material1_number_of_colors"),
                    Material1MaterialWidth = getDouble(dr["material1_material_width"]),
                    Material1ColorCMYK = dr.Field<bool>("material1_cmyk"),
                    Material1Color1 = dr.Field<string>("material1_color1"),
                    Material1Color2 = dr.Field<string>("material1_color2"),
                    Material1Color3 = dr.Field<string>("material1_color3"),
                    Material1Color4 = dr.Field<string>("material1_color4"),
                    Material1Color5 = dr.Field<string>("material1_color5"),
                    Material1Color6 = dr.Field<string>("material1_color6"),
                    Material1Color7 = dr.Field<string>("material1_color7"),
                    Material1Color8 = dr.Field<string>("material1_color8"),
                    Material1Color9 = dr.Field<string>("material1_color9"),
                    Material1Color10 = dr.Field<string>("material1_color10"),
                    Material2Type = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material2_type_id")),
                    Material2BacksheetType = _backsheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material2_backsheet_type_id")),
                    Material2AdhesiveType = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("material2_adhesive_type_id")),
                    Material2Vendor = vendorList.Find(v => v.VendorID == dr.Field<int?>("material2_vendor_id")),
                    Material2Width = getDouble(dr["material2_width"]),
                    Material2Height = getDouble(dr["material2_height"]),
                    Material2NumberOfColors = dr.Field<int?>("material2_number_of_colors"),
                    Material2MaterialWidth = getDouble(dr["material2_material_width"]),
                    Material2ColorCMYK = dr.Field<bool>("material2_cmyk"),
                    Material2Color1 = dr.Field<string>("material2_color1"),
                    Material2Color2 = dr.Field<string>("material2_color2"),
                    Material2Color3 = dr.Field<string>("material2_color3"),
                    Material2Color4 = dr.Field<string>("material2_color4"),
                    Material2Color5 = dr.Field<string>("material2_color5"),
                    Material2Color6 = dr.Field<string>("material2_color6"),
                    Material2Color7 = dr.Field<string>("material2_color7"),
                    Material2Color8 = dr.Field<string>("material2_color8"),
                    Material2Color9 = dr.Field<string>("material2_color9"),
                    Material2Color10 = dr.Field<string>("material2_color10"),
                    CoatingType = _coatingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("coating_type_id")),
                    CoatingOthers = dr.Field<string>("coating_others"),
                    PartialAdhesiveStandard = dr.Field<string>("partial_adhesive_standard"),
                    PaperTubeType = _paperTubeTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("paper_tube_type_id")),
                    FoilStandard = dr.Field<string>("foil_standard"),
                    NumberOfFoil = dr.Field<int?>("number_of_foil")
                };
            }

            return productProductAttribute;
        }

        /// <summary>
        /// Returns the first row of table 0 as the process set, or null when the table is empty.
        /// </summary>
        public ProductProcessAttribute GetProductProcessAttributeByProductID(Product product)
        {
            ProductProcessAttribute productProcessAttribute = null;

            DataSet ds = _productDAL.GetProductProcessAttributeByProductID(product.ProductID);
            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // ProductID comes from the argument. Every code ID is read as int?, so a NULL or
                // unknown ID gives a null code.
                productProcessAttribute = new ProductProcessAttribute
                {
                    ProductProcessAttributeID = dr.Field<int>("product_process_attribute_id"),
                    ProductID = product.ProductID,
                    SalesLineID = dr.Field<int?>("sales_line_id"),
                    EquipmentType = _equipmentTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("equipment_type_id")),
                    CylinderPhi = getDouble(dr["cylinder_phi"]),
                    CylinderSize1 = getDouble(dr["cylinder_size1"]),
                    CylinderSize2 = getDouble(dr["cylinder_size2"]),
                    CylinderSize3 = getDouble(dr["cylinder_size3"]),
                    ScaleDownRate = getDouble(dr["scale_down_rate"]),
                    PrintWidth = getDouble(dr["print_width"]),
                    SpaceVertical = getDouble(dr["space_vertical"]),
                    SpaceHorizental = getDouble(dr["space_horizontal"]),
                    RollType = _rollTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("roll_type_id")),
                    CuttingType = _cuttingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("cutting_type_id")),
                    SheetPerSet = dr.Field<int?>("sheet_per_set"),
                    Arrangement = dr.Field<string>("arrangement"),
                    BacksheetNumbering = dr.Field<string>("backsheet_numbering"),
                    EngravingType = _engravingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("engraving_type_id")),
                    PrintingResolution = _printingResolutionCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("printing_resolution_id")),
                    DotDensity = _dotDensityCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("dot_density_id")),
                };

                // Only the first process row is mapped; any further rows are ignored.
                break;
            }

            return productProcessAttribute;
        }

        /// <summary>
        /// Deletes each selected attachment through the file service inside one scope. Unselected
        /// entries are skipped, and the collection itself is not changed.
        /// </summary>
        public void DeleteProductImages(ObservableCollection<FileAttach> fileAttachs)
        {
            
            using (TransactionScope trasactionScope = new TransactionScope())
            {
                foreach (FileAttach fileAttach in fileAttachs)
                {
                    if (fileAttach.IsSelected)
                    {
                        // FilePath already holds WebdavUrl and the folder, as SaveProductImage stored it.
                        _fileService.DeleteFileAttach(fileAttach);
                    }
                }
                // Reached only if no delete threw. What the scope can undo is limited to work done
                // inside the ambient transaction.
                trasactionScope.Complete();
                
            }
        }

        /// <summary>
        /// Returns the first product of table 0 for the end product's ID, or null when there is
        /// none. The row carries the same columns as GetEntitesBySearchText, including prices and
        /// modified date.
        /// </summary>
        public Product GetIntermediateProduct(Product endProduct)
        {
            Product product = null;

            DataSet ds = _productDAL.GetIntermediateProduct(endProduct.ProductID);

            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                product = new Product
                {
                    ProductID = dr.Field<int>("product_id"),
                    ProductNumber = dr.Field<string>("product_number"),
                    ProductName = dr.Field<string>("product_name"),
                    ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                    ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                    ProductDescription = dr.Field<string>("product_description"),
                    Standard = dr.Field<string>("standard"),
                    UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id")),
                    UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                    InventoryControlled = dr.Field<bool>("inventory_controlled"),
                    SerialTracked = dr.Field<bool>("serial_tracked"),
                    ListPrice = double.Parse(dr["list_price"].ToString()),
                    CurrentCost = double.Parse(dr["current_cost"].ToString()),
                    Taxable = dr.Field<bool>("taxable"),
                    ModifiedDate = dr.Field<DateTime>("modified_date")
                };

                // Only the first row is mapped, so one intermediate product is returned even when
                // the table holds more.
                break;
            }

            return product;
        }
    }
}
