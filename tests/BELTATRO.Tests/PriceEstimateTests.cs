/*
 * Runs the price-list, quotation-option and estimate services against DAL classes that derive from
 * RecordingDAL: writes append "Operation id" to Calls and reads return the DataSet in Result.
 * Services a test does not check come from Answering<T>, a proxy that answers by method name. All
 * code and currency lists are built from one shared CodeDALDouble. The save tests read rows, mark
 * them shown, change some, and pass the edited list together with a fresh read to the service. The
 * expected Calls then show an update, delete or insert for each changed row, in list order.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Module.Distribution.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>
    /// The price lists (base calculation, laminating, material, purchase, sales), the quotation
    /// options and the estimates, each through its service with a DAL double that answers with
    /// tables shaped like the procedure's result and records what the service sends.
    /// The services keep their DAL in a static field, so these tests share one class and run in turn.
    /// </summary>
    public class PriceEstimateTests
    {
        #region Doubles
        /// <summary>
        /// An interface the test does not check (the other services): each call gets the answer given
        /// for its method name, or the default value.
        /// </summary>
        private class Answering<T> : RealProxy
        {
            /// <summary>
            /// Keyed by method name alone, so overloads of one name share an answer.
            /// </summary>
            private readonly Dictionary<string, Func<object[], object>> _answers = new Dictionary<string, Func<object[], object>>();

            public Answering() : base(typeof(T)) { }

            /// <summary>
            /// Returns this so answers can be chained. A second On for the same name replaces the
            /// first.
            /// </summary>
            public Answering<T> On(string methodName, Func<object[], object> answer)
            {
                _answers[methodName] = answer;
                return this;
            }

            /// <summary>
            /// RealProxy can only stand for an interface or a MarshalByRefObject type. Every T here
            /// is a service interface.
            /// </summary>
            public T Object => (T)GetTransparentProxy();

            /// <summary>
            /// A configured answer receives the call's arguments. Otherwise a value return type
            /// gets its default (0, false) and any other type gets null. void is excluded because
            /// typeof(void) also reports IsValueType, and Activator cannot create it.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
                object result = _answers.TryGetValue(call.MethodName, out var answer) ? answer(call.Args)
                    : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>Records each write of a DAL double as "Operation id".</summary>
        private abstract class RecordingDAL
        {
            /// <summary>
            /// Calls are compared in order against the expected list.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Read methods return this as is. They set no ref counts, so totals come from the
            /// service reading the count table.
            /// </summary>
            public DataSet Result;
        }

        private class BaseCalculationDAL : RecordingDAL, IBaseCalculationDAL
        {
            /// <summary>
            /// A new row has no ID yet, so its insert logs "Insert 0".
            /// </summary>
            public void InsertBaseCalculation(BaseCalculation b, ILoginUser u) => Calls.Add("Insert " + b.BaseCalculationID);
            public void UpdateBaseCalculation(BaseCalculation b, ILoginUser u) => Calls.Add("Update " + b.BaseCalculationID);
            public void DeleteBaseCalculation(int id) => Calls.Add("Delete " + id);
            /// <summary>
            /// Filters and sort flags are ignored, and the ref counts are left untouched. The (12,
            /// 2) the tests see comes from the second table built by Page.
            /// </summary>
            public DataSet GetBaseCalculationsByFilter(uint pageNumber, uint pageRowCount, Code materialKind, Code backSheetType, Code adhesiveType, Currency currency, Code cmyk, DateTime applyDate, bool visibleRecord,
                bool? sortMaterialKind, bool? sortBackSheetType, bool? sortAdhesiveType, bool? sortCMYK, bool? sortCurrency, bool? sortPriceByArea1, bool? sortPriceByArea2, bool? sortPriceByArea3, bool? sortApplyDate,
                ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => Result;
            /// <summary>
            /// Returns the first table of Result for any material kind, CMYK code or date.
            /// </summary>
            public DataTable GetBaseCalculations(int materialKindID, int CMYKID, DateTime applyDate) => Result.Tables[0];
        }

        private class LaminatingPriceDAL : RecordingDAL, ILaminatingPriceDAL
        {
            public void InsertLaminatingPrice(LaminatingPrice p, ILoginUser u) => Calls.Add("Insert " + p.LaminatingPriceID);
            public void UpdateLaminatingPrice(LaminatingPrice p, ILoginUser u) => Calls.Add("Update " + p.LaminatingPriceID);
            public void DeleteLaminatingPrice(int id) => Calls.Add("Delete " + id);
            public DataSet GetLaminatingPricesByFilter(uint pageNumber, uint pageRowCount, DateTime applyDate, Currency currency, bool visibleRecord,
                bool? sortApplyDate, bool? sortCurrency, bool? sortBasePrice, bool? sortMaterialPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => Result;
        }

        private class MaterialPriceDAL : RecordingDAL, IMaterialPriceDAL
        {
            public void InsertMaterialPrice(MaterialPrice p, ILoginUser u) => Calls.Add("Insert " + p.MaterialPriceID);
            public void UpdateMaterialPrice(MaterialPrice p, ILoginUser u) => Calls.Add("Update " + p.MaterialPriceID);
            public void DeleteMaterialPrice(int id) => Calls.Add("Delete " + id);
            public DataSet GetMaterialPricesByFilter(uint pageNumber, uint pageRowCount, Code materialType, Code backSheetType, Code AdhesiveType, Currency currency, DateTime applyDate, bool visibleHistory,
                bool? sortMaterialType, bool? sortBackSheetType, bool? sortAdhesiveType, bool? sortCurrency, bool? sortPrice, bool? sortDefaultPrice, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => Result;
        }

        private class PriceDAL : RecordingDAL, IPriceDAL
        {
            /// <summary>
            /// Records which parameters the filter names arrive in, so the tests can check that
            /// customer and vendor are not swapped.
            /// </summary>
            public string CustomerNameSent, VendorNameSent;
            public DataSet GetPrices(string productName, string vendorName, string customerName, string fromDate, string toDate, int priceTypeID) => Result;
            public DataSet GetPricesByFilter(uint pageNumber, uint pageRowCount, string productName, string customerName, string vendorName, DateTime? fromDate, DateTime? toDate, int priceTypeID, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
            {
                (CustomerNameSent, VendorNameSent) = (customerName, vendorName);
                return Result;
            }
            /// <summary>
            /// The insert returns 9 and the update returns the price's own ID.
            /// </summary>
            public int InsertPrice(Price p, ILoginUser u) { Calls.Add("Insert " + p.PriceID); return 9; }
            public int UpdatePrice(Price p, ILoginUser u) { Calls.Add("Update " + p.PriceID); return p.PriceID; }
            public void DeletePrice(int id) => Calls.Add("Delete " + id);
            public bool ChkPriceDuplicate(Price p) => true;
            /// <summary>
            /// Both single-price reads return the first table of Result, whatever the product,
            /// partner or date, so they reuse the filter test's row.
            /// </summary>
            public DataTable GetPurchasePrice(int productID, int vendorID, DateTime applyDate) => Result.Tables[0];
            public DataTable GetSalesPrice(int productID, int customerID, DateTime applyDate) => Result.Tables[0];
        }

        private class QuotationOptionDAL : RecordingDAL, IQuotationOptionDAL
        {
            public DataTable GetQuotationOptions(bool visibleRecord) => Result.Tables[0];
            public void InsertQuotationOption(QuotationOption o, ILoginUser u) => Calls.Add("Insert " + o.QuotationOptionID);
            public void UpdateQuotationOption(QuotationOption o, ILoginUser u) => Calls.Add("Update " + o.QuotationOptionID);
            public void DeleteQuotationOption(int id) => Calls.Add("Delete " + id);
        }

        /// <summary>
        /// Keeps the estimate and lines it is given and answers GetEstimateByID with them, in the
        /// two tables of USP_Distribution_GetEstimateByID.
        /// </summary>
        private class EstimateDAL : RecordingDAL, IEstimateDAL
        {
            /// <summary>
            /// The last estimate inserted or updated. GetEstimateByID rebuilds its answer from it.
            /// </summary>
            public Estimate Stored;
            /// <summary>
            /// Only inserted lines are kept. InsertEstimateLine returns the list's count, so the
            /// first line gets ID 1 and the second ID 2.
            /// </summary>
            public readonly List<EstimateLine> StoredLines = new List<EstimateLine>();
            /// <summary>
            /// Returned by GetMaterialPrice for any codes and date. The tests put in one row for a
            /// usable price and two rows for an ambiguous one.
            /// </summary>
            public DataTable MaterialPrices;

            public DataSet GetEstimatesByFilter(uint pageNumber, uint pageRowCount, string estimateID, string customerName, DateTime? estimateDateFrom, DateTime? estimateDateTo, int? currencyID, DataTable estimateStatuses,
                bool? sortEstimateID, bool? sortCustomerName, bool? sortEstimateDate, bool? sortCurrency, bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice, bool? sortEstimateStatus,
                ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();

            /// <summary>
            /// Builds the two tables from Stored and StoredLines, numbering lines from 1 and
            /// converting the amounts to decimal. Customer, PaymentMethod, PaymentTerms, Currency
            /// and EstimateStatus must be set, and every line needs all four codes. A null contact
            /// becomes a null contactor ID.
            /// </summary>
            public DataSet GetEstimateByID(int estimateID)
            {
                var e = Stored;
                return Set(Table("estimate_id,customer_id,contactor_id,payment_method_id,payment_terms_id,estimate_date,currency_id,supply_price,vat,total_price,estimate_status_id",
                    new object[] { estimateID, e.Customer.CustomerID, e.CustomerContact?.CustomerContactorID, e.PaymentMethod.CodeID, e.PaymentTerms.CodeID, e.EstimateDate, e.Currency.CurrencyID, (decimal)e.SupplyPrice, (decimal)e.Vat, (decimal)e.TotalPrice, e.EstimateStatus.CodeID }),
                    Table("estimate_line_id,estimate_id,product_name,material_kind_id,coating_type_id,backsheet_type_id,backprocess_name,cmyk_id,width,height,qty,unit_price,supply_price,vat,total_price,remark",
                    StoredLines.Select((l, i) => new object[] { i + 1, estimateID, l.ProductName, l.MaterialKind.CodeID, l.CoatingType.CodeID, l.BackSheetType.CodeID, l.BackProcessName, l.CMYK.CodeID,
                        (decimal)l.Width, (decimal)l.Height, (decimal)l.Qty, (decimal)l.UnitPrice, (decimal)l.SupplyPrice, (decimal)l.Vat, (decimal)l.TotalPrice, l.Remark }).ToArray()));
            }

            /// <summary>
            /// Keeps the estimate and returns 7 as its new ID. The lines that follow are expected
            /// to be inserted under that ID.
            /// </summary>
            public int InsertEstimate(Estimate estimate, ILoginUser loginUser) { Calls.Add("InsertEstimate"); Stored = estimate; return 7; }
            /// <summary>
            /// Keeps the changed estimate and returns its own ID.
            /// </summary>
            public int UpdateEstimate(Estimate estimate, ILoginUser loginUser) { Calls.Add("UpdateEstimate " + estimate.EstimateID); Stored = estimate; return estimate.EstimateID; }
            public int InsertEstimateLine(EstimateLine line, int estimateID, ILoginUser loginUser) { Calls.Add("InsertLine to " + estimateID); StoredLines.Add(line); return StoredLines.Count; }
            /// <summary>
            /// Updated lines are logged but not added to StoredLines.
            /// </summary>
            public int UpdateEstimateLine(EstimateLine line, ILoginUser loginUser) { Calls.Add("UpdateLine " + line.EstimateLineID); return line.EstimateLineID; }
            public int DeleteEstimate(int estimateID) { Calls.Add("DeleteEstimate " + estimateID); return 1; }
            public void DeleteEstimateLine(int estimateLineID) => Calls.Add("DeleteLine " + estimateLineID);
            public DataTable GetMaterialPrice(Code materialKind, Code backSheetType, Code adhesiveType, DateTime estimateDate) => MaterialPrices;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// One fixed day, so that apply dates read back compare equal to those written and
        /// Day.AddDays marks a changed date.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 1);
        /// <summary>
        /// Passed to every save. The DAL classes ignore it.
        /// </summary>
        private static readonly ILoginUser User = new LoginUserDouble(1);
        /// <summary>
        /// Every code type gets three rows: IDs 1 and 2, named after the type plus "1" or "2", and
        /// ID 3 named "Sales". Expected names such as "MaterialKind1" come from here, and price
        /// type 3 reads as "Sales". The currencies are 1 KRW and 2 USD.
        /// </summary>
        private static readonly CodeDALDouble CodeDAL = new CodeDALDouble(type =>
            new[] { new object[] { 1, type + "1", null, null }, new object[] { 2, type + "2", null, null }, new object[] { 3, "Sales", null, null } },
            new object[] { 1, "KRW" }, new object[] { 2, "USD" });
        /// <summary>
        /// Built once and shared by every service, so currency ID 1 always resolves to KRW and ID 2
        /// to USD.
        /// </summary>
        private static readonly Currencies Currencies = new Currencies(CodeDAL);

        /// <summary>A page in table 0 and the count row (12 in all, 2 filtered) in table 1.</summary>
        private static DataSet Page(DataTable rows) => Set(rows, Table("total_row_count,filtered_row_count", new object[] { 12, 2 }));

        /// <summary>Marks the loaded rows as shown, so later edits mark them Update.</summary>
        private static ObservableCollection<T> Shown<T>(ObservableCollection<T> rows) where T : DomainObject
        {
            // Set after loading so that later changes to a row count as edits of a loaded row.
            foreach (var row in rows) row.IsInitialized = true;
            return rows;
        }
        #endregion

        /// <summary>
        /// Three loaded rows cover the three save cases, plus one added row. A changed price
        /// updates row 10, a Delete action removes row 11, a changed apply date inserts row 12
        /// again as a new dated row, and the added row is inserted with no ID.
        /// </summary>
        [Fact]
        public void BaseCalculationsAreReadWithAllTheirCodesAndANewAChangedAndADeletedRowAreSaved()
        {
            var dal = new BaseCalculationDAL
            {
                Result = Page(Table("base_calculation_id,material_kind_id,backsheet_type_id,adhesive_type_id,cmyk_id,currency_id,price_by_area1,price_by_area2,price_by_area3,apply_date",
                    new object[] { 10, 1, 2, 1, 2, 1, 100, 200, 300, Day },
                    new object[] { 11, 2, null, null, 1, 2, 110, 210, 310, Day },
                    new object[] { 12, 2, 1, 2, 1, 2, 120, 220, 320, Day }))
            };
            // The second dependency is null. The reads and saves here must run without it.
            var service = new BaseCalculationService(dal, null, new MaterialKindCodes(CodeDAL), new BackSheetTypeCodes(CodeDAL), new AdhesiveTypeCodes(CodeDAL), new CMYKCodes(CodeDAL), Currencies);
            uint total = 0, filtered = 0;
            // Wrapped in a lambda so one filter gives both the list that is edited and, at save
            // time, an untouched copy to compare it with.
            Func<ObservableCollection<BaseCalculation>> read = () => service.GetBaseCalculationsByFilter(1, 20, null, null, null, null, null, Day, false,
                null, null, null, null, null, null, null, null, null, ref total, ref filtered);

            // Every read returns the same three rows from Result.
            var rows = Shown(read());
            Assert.Equal((12u, 2u), (total, filtered));
            // Row 0 holds backsheet 2, adhesive 1, CMYK 2 and currency 1. The integer area price
            // 300 is expected back as the double 300.
            Assert.Equal(("BacksheetType2", "AdhesiveType1", "CMYK2", "KRW", 300d), (rows[0].BackSheetType.CodeName, rows[0].AdhesiveType.CodeName, rows[0].CMYK.CodeName, rows[0].Currency.CurrencyCode, rows[0].PriceByArea3));
            // Row 1's backsheet_type_id is null, and the test expects a null code, not a lookup
            // failure.
            Assert.Null(rows[1].BackSheetType);

            rows[0].PriceByArea1 = 150;                 // changed price: the row itself is updated
            rows[1].Action = ListAction.Delete;
            rows[2].ApplyDate = Day.AddDays(7);         // changed apply date: a new dated row
            rows.Add(new BaseCalculation { Action = ListAction.Insert, ApplyDate = Day });
            service.SaveBaseCalculation(rows, read(), User);
            // DeleteBaseCalculation goes straight to the DAL and logs after the save's writes.
            service.DeleteBaseCalculation(13);

            Assert.Equal(new[] { "Update 10", "Delete 11", "Insert 12", "Insert 0", "Delete 13" }, dal.Calls);
        }

        [Fact]
        public void LaminatingPricesAreReadAndANewAChangedAndADeletedRowAreSaved()
        {
            var dal = new LaminatingPriceDAL
            {
                Result = Page(Table("laminating_price_id,currency_id,base_price,material_price,apply_date",
                    new object[] { 20, 2, 1.5m, 2.5m, Day }, new object[] { 21, 1, 3m, 4m, Day }))
            };
            // Currency ID 2 on row 20 resolves to USD.
            var service = new LaminatingPriceService(dal, null, Currencies);
            uint total = 0, filtered = 0;
            Func<ObservableCollection<LaminatingPrice>> read = () => service.GetLaminatingPricesByFilter(1, 20, Day, null, false, null, null, null, null, ref total, ref filtered);

            var rows = Shown(read());
            // Decimal columns 1.5 and 2.5 are expected back as doubles, and total comes from the
            // count table (12).
            Assert.Equal(("USD", 1.5, 2.5, 12u), (rows[0].Currency.CurrencyCode, rows[0].BasePrice, rows[0].MaterialPrice, total));

            // Only the base price changes, so row 20 is expected to be updated in place.
            rows[0].BasePrice = 1.75;
            rows[1].Action = ListAction.Delete;
            rows.Add(new LaminatingPrice { Action = ListAction.Insert, ApplyDate = Day });
            service.SaveLaminatingPrice(rows, read(), User);

            Assert.Equal(new[] { "Update 20", "Delete 21", "Insert 0" }, dal.Calls);
        }

        [Fact]
        public void MaterialPricesAreReadAndANewAChangedAndADeletedRowAreSaved()
        {
            var dal = new MaterialPriceDAL
            {
                Result = Page(Table("material_price_id,material_type_id,backsheet_type_id,adhesive_type_id,currency_id,price,default_price,apply_date",
                    new object[] { 30, 2, 1, 2, 1, 5.5m, 5m, Day }, new object[] { 31, 1, 2, 1, 1, 6m, 6m, Day }))
            };
            // Material type 2, backsheet 1 and adhesive 2 on row 30 resolve to names ending in
            // those IDs.
            var service = new MaterialPriceService(dal, null, new MaterialTypeCodes(CodeDAL), new BackSheetTypeCodes(CodeDAL), new AdhesiveTypeCodes(CodeDAL), Currencies);
            uint total = 0, filtered = 0;
            Func<ObservableCollection<MaterialPrice>> read = () => service.GetMaterialPricesByFilter(1, 20, null, null, null, null, Day, false, null, null, null, null, null, null, ref total, ref filtered);

            var rows = Shown(read());
            Assert.Equal(("MaterialType2", "BacksheetType1", "AdhesiveType2", 5.5, 5d, 2u), (rows[0].MaterialType.CodeName, rows[0].BackSheetType.CodeName, rows[0].AdhesiveType.CodeName, rows[0].Price, rows[0].DefaultPrice, filtered));

            // A price change with the apply date left alone updates row 30 and adds no new row.
            rows[0].Price = 7;
            rows[1].Action = ListAction.Delete;
            rows.Add(new MaterialPrice { Action = ListAction.Insert, ApplyDate = Day });
            service.SaveMaterialPrice(rows, read(), User);
            service.DeleteMaterialPrice(32);

            Assert.Equal(new[] { "Update 30", "Delete 31", "Insert 0", "Delete 32" }, dal.Calls);
        }

        /// <summary>
        /// Result has only one table and no count table. The page is expected to be empty even
        /// though that table holds a row.
        /// </summary>
        [Fact]
        public void AMaterialPriceResultWithoutItsCountTableGivesAnEmptyPage()
        {
            var ds = Set(Table("material_price_id", new object[] { 30 }));
            var service = new MaterialPriceService(new MaterialPriceDAL { Result = ds }, null, new MaterialTypeCodes(CodeDAL), new BackSheetTypeCodes(CodeDAL), new AdhesiveTypeCodes(CodeDAL), Currencies);
            // Both start at 5. The test checks only the empty page, not these values.
            uint total = 5, filtered = 5;

            Assert.Empty(service.GetMaterialPricesByFilter(1, 20, null, null, null, null, Day, false, null, null, null, null, null, null, ref total, ref filtered));
        }

        /// <summary>
        /// One column layout serves both purchase rows (vendor set, customer null) and sales rows
        /// (customer set, vendor null).
        /// </summary>
        private static DataTable PriceRows(params object[][] rows) =>
            Table("price_id,product_id,product_number,product_name,uom_id,vendor_id,customer_id,price_type_id,currency_id,unit_price,from_date,to_date,modified_by,modified_date", rows);

        /// <summary>
        /// The product, vendor and customer services each answer with one entry, IDs 5, 6 and 7,
        /// which match the IDs in the price rows. The user service answers empty. The argument
        /// between the UOM codes and Currencies is null.
        /// </summary>
        private static PriceService NewPriceService(PriceDAL dal) => new PriceService(dal,
            new Answering<IProductService>().On("GetProducts", a => new ObservableCollection<Product> { new Product { ProductID = 5, ProductName = "Label" } }).Object,
            new Answering<IVendorService>().On("GetVendors", a => new ObservableCollection<Vendor> { new Vendor { VendorID = 6, VendorName = "Film Co." } }).Object,
            new Answering<ICustomerService>().On("GetCustomers", a => new ObservableCollection<Customer> { new Customer { CustomerID = 7, CustomerName = "Shop" } }).Object,
            new Answering<IAppUserService>().On("GetUsers", a => new ObservableCollection<AppUser>()).Object,
            new PriceTypeCodes(CodeDAL), new UOMCodes(CodeDAL), null, Currencies);

        [Fact]
        public void PurchasePricesAreFilteredByVendorAndANewAChangedAndADeletedPriceAreSaved()
        {
            // One purchase row: product 5, vendor 6, no customer, price type 1, unit price 2.5.
            var dal = new PriceDAL { Result = Page(PriceRows(new object[] { 40, 5, "P-5", "Label", 1, 6, null, 1, 1, 2.5, Day, Day.AddDays(30), 1, Day })) };
            var service = NewPriceService(dal);
            uint total = 0, filtered = 0;

            // The customer filter is empty and the vendor filter is "Film". The test then checks
            // that each reaches the DAL parameter of the same role.
            var prices = service.GetPricesByFilter(1, 20, "Label", "", "Film", Day, Day, 1, ref total, ref filtered);
            Assert.Equal(("", "Film"), (dal.CustomerNameSent, dal.VendorNameSent));
            // Vendor 6 and product 5 are expected to be resolved through the answered service
            // lists to their full names.
            Assert.Equal(("Film Co.", "Label", 2.5), (prices[0].Vendor.VendorName, prices[0].Product.ProductName, prices[0].UnitPrice));

            // Reads the same row through GetPurchasePrice, whose answer also names its product and
            // vendor.
            var purchase = service.GetPurchasePrice(5, 6, Day);
            Assert.Equal(("Label", "Film Co."), (purchase.Product?.ProductName, purchase.Vendor?.VendorName));

            // The Price model marks its own rows: a new row Insert on its first value, a loaded row Update on a change.
            var added = new Price { FromDate = Day };
            // Switching the loaded price to USD is the change that must mark it Update.
            prices[0].Currency = Currencies.ListOfCurrencies[1];
            Assert.Equal((ListAction.Insert, ListAction.Update), (added.Action, prices[0].Action));
            service.InsertPrice(added, User);
            service.UpdatePrice(prices[0], User);
            service.DeletePrice(41);
            // The service passes each call through: the new price has no ID (0), and the loaded
            // one keeps 40.
            Assert.Equal(new[] { "Insert 0", "Update 40", "Delete 41" }, dal.Calls);
        }

        [Fact]
        public void SalesPricesAreFilteredByCustomerAndTheSalesPriceNamesItsCustomerAndProduct()
        {
            // One sales row: customer 7, no vendor or UOM, price type 3, which the code table
            // names "Sales".
            var dal = new PriceDAL { Result = Page(PriceRows(new object[] { 50, 5, "P-5", "Label", null, null, 7, 3, 1, 3.5, Day, Day.AddDays(30), 1, Day })) };
            var service = NewPriceService(dal);
            uint total = 0, filtered = 0;

            var prices = service.GetPricesByFilter(1, 20, "", "Shop", "", null, null, 3, ref total, ref filtered);
            Assert.Equal(("Shop", ""), (dal.CustomerNameSent, dal.VendorNameSent));
            // Price type 3 resolves to the third row of every code type, named "Sales".
            Assert.Equal(("Shop", "Sales"), (prices[0].Customer.CustomerName, prices[0].PriceType.CodeName));

            var sales = service.GetSalesPrice(5, 7, Day);
            // GetSalesPrice must name the product and customer and keep the 3.5 unit price.
            Assert.Equal(("Label", "Shop", 3.5), (sales.Product?.ProductName, sales.Customer?.CustomerName, sales.UnitPrice));
        }

        [Fact]
        public void QuotationOptionsAreReadAndANewAChangedAndADeletedOptionAreSaved()
        {
            // Kind 2 with currency 1 on row 60. Row 62 uses currency 2 and is the row whose date
            // will change.
            var ds = Set(Table("quotation_option_id,quotation_option_kind_id,currency_id,price,apply_date",
                new object[] { 60, 2, 1, 1000m, Day }, new object[] { 61, 1, 1, 500m, Day }, new object[] { 62, 1, 2, 7m, Day }));
            var dal = new QuotationOptionDAL { Result = ds };
            var service = new QuotationOptionService(dal, new QuotationOptionKindCodes(CodeDAL), Currencies);

            var options = Shown(service.GetQuotationOptions(false));
            // 1000m in the table is expected back as the double 1000.
            Assert.Equal(("QuotationOptionKind2", "KRW", 1000d), (options[0].QuotationOptionKind.CodeName, options[0].Currency.CurrencyCode, options[0].Price));

            options[0].Price = 1100;
            options[1].Action = ListAction.Delete;
            // A changed apply date is expected to insert row 62 again rather than update it.
            options[2].ApplyDate = Day.AddDays(1);
            options.Add(new QuotationOption { Action = ListAction.Create, ApplyDate = Day });
            // A second GetQuotationOptions call supplies the stored rows to compare against. No
            // paging lambda is needed because this read has no ref counts.
            service.SaveQuotationOption(options, service.GetQuotationOptions(false), User);

            // The expected writes follow the list order: update, delete, insert for the date
            // change, then the new option with no ID.
            Assert.Equal(new[] { "Update 60", "Delete 61", "Insert 62", "Insert 0" }, dal.Calls);
        }

        /// <summary>
        /// The customer service answers customer 7 and contactor 8, the IDs the estimates store, so
        /// GetEstimateByID can name both.
        /// </summary>
        private static EstimateService NewEstimateService(EstimateDAL dal) => new EstimateService(dal,
            new Answering<ICustomerService>()
                .On("GetCustomers", a => new ObservableCollection<Customer> { new Customer { CustomerID = 7, CustomerName = "Shop" } })
                .On("GetCustomerToContactorByCustomerID", a => new ObservableCollection<CustomerContact> { new CustomerContact { CustomerContactorID = 8, ContactorName = "Kim" } }).Object,
            Currencies, new EstimateStatusCodes(CodeDAL), new PaymentMethodCodes(CodeDAL), new PaymentTermsCodes(CodeDAL),
            new MaterialKindCodes(CodeDAL), new CoatingTypeCodes(CodeDAL), new BackSheetTypeCodes(CodeDAL), new CMYKCodes(CodeDAL));

        [Fact]
        public void AnEstimateWithLinesPricedFromTheMaterialPriceIsSavedAndReadBack()
        {
            // One material-price row: 12.5 as price and 10 as default price.
            var dal = new EstimateDAL { MaterialPrices = Table("price,default_price", new object[] { 12.5m, 10m }) };
            var service = NewEstimateService(dal);
            var codes = new MaterialKindCodes(CodeDAL).ListOfCodes;
            // Code ID 2 in the backsheet list. It is also used for coating and CMYK because
            // GetEstimateByID reads the ID of all four line codes.
            var backSheet = new BackSheetTypeCodes(CodeDAL).ListOfCodes[1];
            var estimate = new Estimate
            {
                Action = ListAction.Insert, EstimateDate = Day, Customer = new Customer { CustomerID = 7 }, CustomerContact = new CustomerContact { CustomerContactorID = 8 },
                PaymentMethod = new Code { CodeID = 1 }, PaymentTerms = new Code { CodeID = 2 }, Currency = Currencies.ListOfCurrencies[0], EstimateStatus = new Code { CodeID = 1 }
            };
            // One line each for material kinds 1 and 2.
            foreach (var kind in codes.Take(2))
            {
                var line = new EstimateLine { Action = ListAction.Insert, ProductName = "Label " + kind.CodeID, MaterialKind = kind, BackSheetType = backSheet, CoatingType = backSheet, CMYK = backSheet, Qty = 4 };
                // The test expects 12.5, so the unit price comes from the price column and not the
                // default price.
                line.UnitPrice = service.GetMaterialPrice(line.MaterialKind, line.BackSheetType, null, estimate.EstimateDate).Price;
                // 4 × 12.5 = 50, the supply price each line is expected to read back.
                line.SupplyPrice = line.Qty * line.UnitPrice;
                estimate.EstimateLines.Add(line);
            }

            // SaveEstimate is expected to return the ID the DAL gave the new header (7) and insert
            // every line under it.
            Assert.Equal(7, service.SaveEstimate(estimate, User));
            Assert.Equal(new[] { "InsertEstimate", "InsertLine to 7", "InsertLine to 7" }, dal.Calls);

            var readBack = service.GetEstimateByID(7);
            // The header's IDs resolve through the customer service, its contacts and Currencies:
            // customer 7, contactor 8, currency 1 (KRW).
            Assert.Equal((7, "Shop", "Kim", "KRW"), (readBack.EstimateID, readBack.Customer.CustomerName, readBack.CustomerContact.ContactorName, readBack.Currency.CurrencyCode));
            Assert.Equal(new[] { ("MaterialKind1", 12.5, 50d), ("MaterialKind2", 12.5, 50d) },
                readBack.EstimateLines.Select(l => (l.MaterialKind.CodeName, l.UnitPrice, l.SupplyPrice)));
            // Backsheet ID 2 reads back as "BacksheetType2".
            Assert.Equal("BacksheetType2", readBack.EstimateLines[0].BackSheetType.CodeName);
        }

        [Fact]
        public void AChangedEstimateUpdatesItsChangedLinesOnlyAndAnAmbiguousMaterialPriceGivesNoPrice()
        {
            // Two price rows for the same lookup make the material price ambiguous.
            var dal = new EstimateDAL { MaterialPrices = Table("price,default_price", new object[] { 12.5m, 10m }, new object[] { 13m, 10m }) };
            var service = NewEstimateService(dal);
            // The header is marked Update. Of its lines, one is marked Update, one has no action,
            // and one is marked Insert.
            var estimate = new Estimate { EstimateID = 3, Action = ListAction.Update };
            estimate.EstimateLines.Add(new EstimateLine { EstimateLineID = 4, Action = ListAction.Update });
            estimate.EstimateLines.Add(new EstimateLine { EstimateLineID = 5 });
            estimate.EstimateLines.Add(new EstimateLine { Action = ListAction.Insert });

            service.SaveEstimate(estimate, User);
            service.DeleteEstimateLine(6);

            Assert.Equal(new[] { "UpdateEstimate 3", "UpdateLine 4", "InsertLine to 3", "DeleteLine 6" }, dal.Calls);
            // With two matching rows, the service is expected to return a price of 0 instead of
            // picking either row. Null codes are accepted because the DAL here ignores its
            // arguments.
            Assert.Equal(0d, service.GetMaterialPrice(null, null, null, Day).Price);
        }
    }
}
