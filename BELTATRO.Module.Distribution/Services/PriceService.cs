/*
 * Turns price rows from the price data layer into Price objects, replacing each id with the
 * matching product, vendor, customer, user, code or currency object already held in memory. The
 * list methods first load every customer, vendor and user, then ask the data layer for a DataSet
 * and map each row; the paged variant also reads total and filtered counts from a second result
 * table. The purchase and sales lookups fold a DataTable into a single Price. Inserts, updates,
 * deletes and the duplicate check pass straight through to the data layer, and the injected code
 * lists and currencies serve as lookup tables for every call.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.DAL.Distribution;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.Services
{
    public class PriceService : IPriceService
    {
        private IPriceDAL _priceDAL;
        private IProductService _productSerice;
        private IVendorService _vendorService;
        private ICustomerService _customerService;
        private IAppUserService _appUserService;

        /// <summary>
        /// Price type codes resolve price_type_id and UOM codes resolve uom_id, both matched on
        /// CodeID.
        /// </summary>
        private PriceTypeCodes _priceTypeCodes;
        private UOMCodes _uomCodes;

        private ICurrencyDAL _currecyDAL;
        
        private Currencies _currencies;

        /// <summary>
        /// Currency lookups read this object when each call runs, so assigning a new one changes
        /// how later rows resolve currency_id.
        /// </summary>
        public Currencies Currencies { get => _currencies; set => _currencies = value; }

        public event PropertyChangedEventHandler PropertyChanged;

        public PriceService(IPriceDAL priceDAL, IProductService productService, IVendorService vendorService, ICustomerService customerService, IAppUserService appUserService, PriceTypeCodes priceTypeCodes, UOMCodes uomCodes, ICurrencyDAL currencyDAL, Currencies currencies)
        {
            _priceDAL = priceDAL;
            _productSerice = productService;
            _vendorService = vendorService;
            _customerService = customerService;
            _appUserService = appUserService;
            _priceTypeCodes = priceTypeCodes;
            _uomCodes = uomCodes;

            _currecyDAL = currencyDAL;
            _currencies = currencies;
        }

        public ObservableCollection<Price> GetPrices(string productName, string vendorName, string customerName, string fromDate, string toDate, int priceTypeID)
        {
            ObservableCollection<Price> priceList = new ObservableCollection<Price>();

            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            ObservableCollection<Vendor> vendors = new ObservableCollection<Vendor>();
            ObservableCollection<AppUser> users = new ObservableCollection<AppUser>();

            // Calling with an empty string and true loads whole lists once per call, so each row
            // is matched in memory rather than queried one by one.
            customers = _customerService.GetCustomers("", true);
            vendors = _vendorService.GetVendors("", true);
            users = _appUserService.GetUsers("", true);

            // Unlike GetPricesByFilter, the date bounds are passed on as strings, so their format
            // is left to the data layer.
            DataSet ds = _priceDAL.GetPrices(productName, vendorName, customerName, fromDate, toDate, priceTypeID);

            // Rows from every table in the DataSet are mapped, so each table must carry all the
            // columns read below, or Field throws ArgumentException.
            foreach (DataTable table in ds.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    Product product = new Product();

                    product.ProductID = row.Field<int>("product_id");
                    product.ProductNumber = row.Field<string>("product_number");
                    product.ProductName = row.Field<string>("product_name");

                    // uom_id can be DBNull; reading it as int? first avoids the
                    // InvalidCastException that Field<int> throws on DBNull, and UOM keeps its
                    // default.
                    if (row.Field<int?>("uom_id") != null)
                    {
                        product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));
                    }

                    // Find returns null when no loaded entry matches, so Vendor, Customer,
                    // PriceType, Currency or ModifiedBy can be null, while a DBNull in any column
                    // read as a non-nullable type throws. Each ToList copies the whole list again
                    // for every row.
                    priceList.Add(new Price()
                    {
                        PriceID = row.Field<int>("price_id"),
                        Product = product,
                        Vendor = vendors.ToList().Find(c => c.VendorID == row.Field<int?>("vendor_id")),
                        Customer = customers.ToList().Find(c => c.CustomerID == row.Field<int?>("customer_id")),
                        PriceType = _priceTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("price_type_id")), 
                        Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id")),
                        UnitPrice = row.Field<double>("unit_price"),
                        FromDate = row.Field<DateTime>("from_date"),
                        ToDate = row.Field<DateTime>("to_date"),
                        ModifiedBy = users.ToList().Find(c => c.AppUserID == row.Field<int>("modified_by")),
                        ModifiedDate = row.Field<DateTime>("modified_date"),
                    });
                }
            }
            return priceList;
        }

        /// <summary>
        /// The counts go by ref to the data layer first, then are overwritten from the result only
        /// when it holds a second table.
        /// </summary>
        public ObservableCollection<Price> GetPricesByFilter(uint pageNumber, uint pageRowCount, string productName, string customerName, string vendorName, DateTime? fromDate, DateTime? toDate, int priceTypeID, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Price> priceList = new ObservableCollection<Price>();

            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            ObservableCollection<Vendor> vendors = new ObservableCollection<Vendor>();
            ObservableCollection<AppUser> users = new ObservableCollection<AppUser>();

            customers = _customerService.GetCustomers("", true);
            vendors = _vendorService.GetVendors("", true);
            users = _appUserService.GetUsers("", true);

            DataSet ds = _priceDAL.GetPricesByFilter(pageNumber, pageRowCount, productName, customerName, vendorName, fromDate, toDate, priceTypeID, ref numberOfTotalRows, ref numberOfFilteredRows);

            // Table 0 holds the page rows and table 1 holds the counts; with fewer than two tables
            // nothing is mapped, an empty list comes back and the counts keep what the data layer
            // set.
            if (ds.Tables.Count > 1)
            {
                var table = ds.Tables[0];
                foreach (DataRow row in table.Rows)
                {
                    Product product = new Product();

                    product.ProductID = row.Field<int>("product_id");
                    product.ProductNumber = row.Field<string>("product_number");
                    product.ProductName = row.Field<string>("product_name");

                    if (row.Field<int?>("uom_id") != null)
                    {
                        product.UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("uom_id"));
                    }
                    priceList.Add(new Price()
                    {
                        PriceID = row.Field<int>("price_id"),
                        Product = product,
                        Vendor = vendors.ToList().Find(c => c.VendorID == row.Field<int?>("vendor_id")),
                        Customer = customers.ToList().Find(c => c.CustomerID == row.Field<int?>("customer_id")),
                        PriceType = _priceTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("price_type_id")),
                        Currency= _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id")),
                        UnitPrice = row.Field<double>("unit_price"),
                        FromDate = row.Field<DateTime>("from_date"),
                        ToDate = row.Field<DateTime>("to_date"),
                        ModifiedBy = users.ToList().Find(c => c.AppUserID == row.Field<int>("modified_by")),
                        ModifiedDate = row.Field<DateTime>("modified_date"),
                    });
                }
                table = ds.Tables[1];
                // Only the first row of the count table is read; a count table with no rows throws
                // IndexOutOfRangeException.
                var tableRow = table.Rows[0];
                // Both counts are stored as int and cast to uint for the ref outputs.
                numberOfTotalRows = (uint)tableRow.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)tableRow.Field<int>("filtered_row_count");
            }
            return priceList;
        }
   
        /// <summary>
        /// The result and what counts as a duplicate are decided entirely by the data layer.
        /// </summary>
        public bool ChkPriceDuplicate(Price price)
        {
            return _priceDAL.ChkPriceDuplicate(price);
        }

        /// <summary>
        /// The login user goes to the data layer with the price; the returned int is whatever it
        /// gives back.
        /// </summary>
        public int InsertPrice(Price price, ILoginUser loginUser)
        {
            return _priceDAL.InsertPrice(price, loginUser);
        }

        public int UpdatePrice(Price price, ILoginUser loginUser)
        {
            return _priceDAL.UpdatePrice(price, loginUser);
        }

        /// <summary>
        /// Only the id is passed, so the caller needs no loaded Price to delete one.
        /// </summary>
        public void DeletePrice(int priceID)
        {
            _priceDAL.DeletePrice(priceID);
        }

        /// <summary>
        /// Builds a purchase price from the rows the data layer returns for a product, vendor and
        /// apply date, resolving the product against all products rather than a product-only
        /// filter. Customer is never set here.
        /// </summary>
        public Price GetPurchasePrice(int productID, int vendorID, DateTime applyDate)
        {
            Price price = new Price();

            ObservableCollection<Price> priceList = new ObservableCollection<Price>();
            ObservableCollection<Product> products = _productSerice.GetProducts("", true);
            ObservableCollection<Vendor> vendors = _vendorService.GetVendors("", true);

            DataTable table = _priceDAL.GetPurchasePrice(productID, vendorID, applyDate);
            
            // Every row overwrites the same Price, so with several rows the last one wins, and
            // with none the caller gets a new Price with its constructor defaults rather than
            // null.
            foreach (DataRow row in table.Rows)
            {
                price.PriceID = row.Field<int>("price_id");
                price.Product = products.ToList().Find(c => c.ProductID == row.Field<int>("product_id"));
                // vendor_id is read as int? so a DBNull there leaves Vendor unresolved instead of
                // throwing.
                price.Vendor = vendors.ToList().Find(c => c.VendorID == row.Field<int?>("vendor_id"));
                price.PriceType = _priceTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("price_type_id"));
                price.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id"));
                // unit_price must be a double column and the dates non-null, or Field throws.
                price.UnitPrice = row.Field<double>("unit_price");
                price.FromDate = row.Field<DateTime>("from_date");
                price.ToDate = row.Field<DateTime>("to_date");
            }
            return price;
        }

        /// <summary>
        /// Mirrors GetPurchasePrice for sales, resolving the customer instead of the vendor, so
        /// Vendor is never set on the result.
        /// </summary>
        public Price GetSalesPrice(int productID, int customerID, DateTime applyDate)
        {
            Price price = new Price();

            ObservableCollection<Price> priceList = new ObservableCollection<Price>();
            ObservableCollection<Product> products = _productSerice.GetProducts("", true);
            ObservableCollection<Customer> customers = _customerService.GetCustomers("", true);

            DataTable table = _priceDAL.GetSalesPrice(productID, customerID, applyDate);
            
            // As with purchase prices, the last row wins and an empty table yields a default
            // Price.
            foreach (DataRow row in table.Rows)
            {
                price.PriceID = row.Field<int>("price_id");
                price.Product = products.ToList().Find(c => c.ProductID == row.Field<int>("product_id"));
                // customer_id is read as int? so a DBNull there leaves Customer unresolved instead
                // of throwing.
                price.Customer = customers.ToList().Find(c => c.CustomerID == row.Field<int?>("customer_id"));
                price.PriceType = _priceTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("price_type_id"));
                price.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == row.Field<int>("currency_id"));
                price.UnitPrice = row.Field<double>("unit_price");
                price.FromDate = row.Field<DateTime>("from_date");
                price.ToDate = row.Field<DateTime>("to_date");
            }
            return price;
        }

    }
}
