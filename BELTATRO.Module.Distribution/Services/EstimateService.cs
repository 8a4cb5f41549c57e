/*
 * Turns DataSets from the estimate data layer into Estimate, EstimateLine and MaterialPrice
 * objects, and sends estimate and line changes back to it. Foreign-key IDs in each row are
 * resolved against the customer list fetched per call and the injected code and currency lists; an
 * ID with no match leaves that property null, because List.Find returns the default. Saving writes
 * the header first and then its lines inside one TransactionScope, so a new estimate's ID exists
 * before its lines are inserted.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Collections.ObjectModel;
using System;

namespace BELTATRO.Module.Distribution.Services
{
    public class EstimateService : ServiceBase, IEstimateService
    {
        /// <summary>
        /// These fields are static but assigned in the instance constructor, so all instances share
        /// them and each new instance replaces them for every other.
        /// </summary>
        private static IEstimateDAL _estimateDAL;
        private static ICustomerService _customerService;

        private static Currencies _currencies;
        private static EstimateStatusCodes _estimateStatusCodes;
        private static PaymentMethodCodes _paymentMethodCodes;
        private static PaymentTermsCodes _paymentTermsCodes;
        private static MaterialKindCodes _materialKindCodes;
        private static CoatingTypeCodes _coatingTypeCodes;
        private static BackSheetTypeCodes _backSheetTypeCodes;
        private static CMYKCodes _cmykCodes;


        public EstimateService(IEstimateDAL estimateDAL, ICustomerService customerService, Currencies currencies, EstimateStatusCodes estimateStatusCodes, PaymentMethodCodes paymentMethodCodes, 
            PaymentTermsCodes paymentTermsCodes, MaterialKindCodes materialKindCodes, CoatingTypeCodes coatingTypeCodes, BackSheetTypeCodes backSheetTypeCodes, CMYKCodes cmykCodes)
        {
            _estimateDAL = estimateDAL;
            _customerService = customerService;
            _currencies = currencies;
            _estimateStatusCodes = estimateStatusCodes;
            _paymentMethodCodes = paymentMethodCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _materialKindCodes = materialKindCodes;
            _coatingTypeCodes = coatingTypeCodes;
            _backSheetTypeCodes = backSheetTypeCodes;
            _cmykCodes = cmykCodes;
        }

        public ObservableCollection<Estimate> GetEstimatesByFilter(
            uint pageNumber
            , uint pageRowCount
            , string estimateID
            , string customerName
            , Nullable<DateTime> estimateDateFrom
            , Nullable<DateTime> estimateDateTo
            , Nullable<int> currencyID
            , ObservableCollection<Code> estimateStatuses
            , Nullable<bool> sortEstimateID
            , Nullable<bool> sortCustomerName
            , Nullable<bool> sortEstimateDate
            , Nullable<bool> sortCurrency
            , Nullable<bool> sortSupplyPrice
            , Nullable<bool> sortVat
            , Nullable<bool> sortTotalPrice
            , Nullable<bool> sortEstimateStatus
            , ref uint numberOfTotalRows
            , ref uint numberOfFilteredRows)
        {
            // Stays empty if the data layer returns fewer than two tables, and the method then
            // returns it as is.
            ObservableCollection<Estimate> estimates = new ObservableCollection<Estimate>();
            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            // The whole customer list is fetched once per call so each row's customer_id can be
            // matched in memory.
            customers = _customerService.GetCustomers("", false);

            // Selected statuses go to the data layer as a one-column "ID" table; an empty
            // selection gives a table with no rows, and how that filters is left to the data
            // layer.
            DataTable dtEstimateStatusIDs = new DataTable();
            dtEstimateStatusIDs.Columns.Add(new DataColumn("ID", typeof(int))); 
            foreach (Code code in estimateStatuses)
            {
                dtEstimateStatusIDs.Rows.Add(code.CodeID);
            }

            DataSet ds = _estimateDAL.GetEstimatesByFilter(pageNumber, pageRowCount, estimateID, customerName, estimateDateFrom, estimateDateTo, currencyID,
                                       dtEstimateStatusIDs, sortEstimateID, sortCustomerName, sortEstimateDate, sortCurrency, sortSupplyPrice, sortVat, sortTotalPrice,
                                       sortEstimateStatus, ref numberOfTotalRows, ref numberOfFilteredRows);

            // Two tables are expected: the page of estimate rows in table 0 and a single counts
            // row in table 1.
            if (ds.Tables.Count > 1)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Field<int> throws on a NULL column, so estimate_id, customer_id,
                    // estimate_date, currency_id and estimate_status_id must all be non-null in
                    // every row.
                    estimates.Add(new Estimate()
                    {
                        EstimateID = dr.Field<int>("estimate_id")
                        ,
                        Customer = customers.ToList().Find(c => c.CustomerID == dr.Field<int>("customer_id"))
                        ,
                        EstimateDate = dr.Field<DateTime>("estimate_date")
                        ,
                        Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id"))
                        ,
                        SupplyPrice = getDouble(dr["supply_price"])
                        ,
                        Vat = getDouble(dr["vat"])
                        ,
                        TotalPrice = getDouble(dr["total_price"])
                        ,
                        EstimateStatus = _estimateStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("estimate_status_id"))
                    });
                }

                // These values overwrite whatever the data layer put in the ref counts; for
                // example a page of 20 rows out of 135 matches and 500 total gives 500 and 135. A
                // negative int would wrap when cast to uint.
                DataRow total = ds.Tables[1].Rows[0];
                numberOfTotalRows = (uint)total.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)total.Field<int>("filtered_row_count");
            }

            return estimates;
        }

        public Estimate GetEstimateByID(int estimateID)
        {
            // With fewer than two tables, this estimate is returned with only an empty line
            // collection and no other fields set.
            Estimate estimate = new Estimate();
            estimate.EstimateLines = new ObservableCollection<EstimateLine>();
            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            ObservableCollection<CustomerContact> customerContacts = new ObservableCollection<CustomerContact>();
            customers = _customerService.GetCustomers("", false);
            // All customer contacts are loaded so the estimate's contactor can be matched by ID.
            customerContacts = _customerService.GetCustomerToContactorByCustomerID();

            DataSet ds = _estimateDAL.GetEstimateByID(estimateID);

            if (ds.Tables.Count > 1)
            {
                // Table 0 must hold at least one row, or Rows[0] throws; any further rows are
                // ignored.
                DataRow dr = ds.Tables[0].Rows[0];
                estimate.EstimateID = dr.Field<int>("estimate_id");
                estimate.Customer = customers.ToList().Find(c => c.CustomerID == dr.Field<int>("customer_id"));
                // contactor_id is read as nullable, so a NULL value does not throw; whether it can
                // then match a contact depends on the type of CustomerContactorID.
                estimate.CustomerContact = customerContacts.ToList().Find(c => c.CustomerContactorID == dr.Field<int?>("contactor_id"));
                estimate.PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("payment_method_id"));               
                estimate.PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("payment_terms_id"));
                estimate.EstimateDate = dr.Field<DateTime>("estimate_date");
                estimate.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id"));
                estimate.SupplyPrice = getDouble(dr["supply_price"]);
                estimate.Vat = getDouble(dr["vat"]);
                estimate.TotalPrice = getDouble(dr["total_price"]);
                estimate.EstimateStatus = _estimateStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("estimate_status_id"));

                // Table 1 holds the estimate's lines, each mapped with its material, coating,
                // backsheet and CMYK codes resolved from the injected lists.
                foreach (DataRow dr2 in ds.Tables[1].Rows)
                {
                    estimate.EstimateLines.Add(
                    new EstimateLine()
                    {                       
                        EstimateLineID = dr2.Field<int>("estimate_line_id")
                        ,EstimateID = dr2.Field<int>("estimate_id")
                        ,ProductName = dr2.Field<string>("product_name")
                        ,MaterialKind = _materialKindCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("material_kind_id"))
                        ,CoatingType = _coatingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("coating_type_id"))
                        ,BackSheetType = _backSheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("backsheet_type_id"))
                        ,BackProcessName = dr2.Field<string>("backprocess_name")
                        ,CMYK = _cmykCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("cmyk_id"))
                        ,Width = getDouble(dr2["width"])
                        ,Height = getDouble(dr2["height"])
                        ,Qty = getDouble(dr2["qty"])
                        ,UnitPrice = getDouble(dr2["unit_price"])
                        ,SupplyPrice = getDouble(dr2["supply_price"])
                        ,Vat = getDouble(dr2["vat"])
                        ,TotalPrice = getDouble(dr2["total_price"])
                        ,Remark = dr2.Field<string>("remark")
                    });
                }
            }

            return estimate;
        }
             
        public int SaveEstimate(Estimate estimate, ILoginUser loginUser)
        {            
            // If an exception escapes before Complete, disposing the scope rolls back the header
            // and line writes together.
            using (TransactionScope scope = new TransactionScope())
            {
                // The header must be saved before its lines: on insert, the returned ID is the one
                // the lines are inserted under. Any action other than Insert or Update keeps the
                // current ID and still saves the lines.
                if (estimate.Action == ListAction.Insert) estimate.EstimateID = _estimateDAL.InsertEstimate(estimate, loginUser);
                else if (estimate.Action == ListAction.Update) estimate.EstimateID = _estimateDAL.UpdateEstimate(estimate, loginUser);

                // When called from here the line writes join the surrounding transaction; a direct
                // call to SaveEstimateLines has no such scope.
                SaveEstimateLines(estimate.EstimateLines, estimate.EstimateID, loginUser);

                scope.Complete();
            }

            return estimate.EstimateID;
        }
              
        /// <summary>
        /// Only lines marked Insert or Update are written; lines with any other action are skipped,
        /// and removals go through DeleteEstimateLine.
        /// </summary>
        public void SaveEstimateLines(ObservableCollection<EstimateLine> estimateLines, int estimateID, ILoginUser loginUser)
        {
            foreach (EstimateLine el in estimateLines)
            {
                // Inserted lines take the parent ID from the argument, while updates pass only the
                // line itself.
                if (el.Action == ListAction.Insert) _estimateDAL.InsertEstimateLine(el, estimateID, loginUser);
                else if (el.Action == ListAction.Update) _estimateDAL.UpdateEstimateLine(el, loginUser);
            }
        }

        public int DeleteEstimate(int estimateID)
        {
            // The int returned by the data layer is passed back unchanged.
            return _estimateDAL.DeleteEstimate(estimateID);
        }

        public void DeleteEstimateLine(int estimateLineID)
        {            
            _estimateDAL.DeleteEstimateLine(estimateLineID);
        }

        /// <summary>
        /// Looks up a price for a material, backsheet and adhesive combination as of the estimate
        /// date.
        /// </summary>
        public MaterialPrice GetMaterialPrice(Code materialKind, Code backSheetType, Code adhesiveType, DateTime estimateDate)
        {
            MaterialPrice materialPrice = new MaterialPrice();
            DataTable dt = _estimateDAL.GetMaterialPrice(materialKind, backSheetType, adhesiveType, estimateDate);
            // Only exactly one row is used; zero rows or several rows return a MaterialPrice with
            // its properties at their defaults.
            if (dt.Rows.Count == 1)
            {
                DataRow dr = dt.Rows[0];                                
                materialPrice.Price = getDouble(dr["price"]);
                materialPrice.DefaultPrice = getDouble(dr["default_price"]);
            }

            return materialPrice;
        }
    }
}
