/*
 * Builds quotation objects from the DataSets and DataTables the quotation data layer returns, and
 * sends quotation edits back to that layer. Numeric ID columns are turned into shared objects by
 * searching lists that are loaded once per call or held in code-list fields. For example,
 * currency_id 3 becomes the entry in the currency list whose CurrencyID is 3, and a status ID
 * becomes the matching entry in the status code list. Saving writes the header first and its lines
 * second, inside one transaction, so a new header's ID exists before its lines are inserted.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;

using System.Transactions;

#endregion

namespace BELTATRO.Module.Distribution.Services
{
    public class QuotationService : ServiceBase, IQuotationService
    {
        #region Constructors

        /// <summary>
        /// Only the data-layer field reaches the database here; customers and contacts come through
        /// the customer service, and the code-list fields are searched in memory.
        /// </summary>
        private IQuotationDAL _quotationDAL;
        private ICustomerService _customerService;
        private Currencies _currencies;
        /// <summary>
        /// Each code-list field is read through ListOfCodes and matched on CodeID. List.Find
        /// returns null when no code matches, so an unknown ID in a row leaves that property null
        /// without raising an error.
        /// </summary>
        private QuotationStatusCodes _quotationStatusCodes;
        private PaymentMethodCodes _paymentMethodCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private MaterialTypeCodes _materialTypeCodes;
        private CoatingTypeCodes _coatingTypeCodes;
        private BackSheetTypeCodes _backSheetTypeCodes;
        private CMYKCodes _cmykCodes;

        /// <summary>
        /// All collaborators are supplied by the caller and stored unchanged.
        /// </summary>
        public QuotationService(IQuotationDAL quotationDAL, ICustomerService customerService, Currencies currencies, QuotationStatusCodes quotationStatusCodes
            , PaymentMethodCodes paymentMethodCodes, MaterialTypeCodes materialTypeCodes, PaymentTermsCodes paymentTermsCodes
            , CoatingTypeCodes coatingTypeCodes, BackSheetTypeCodes backSheetTypeCodes, CMYKCodes cmykCodes)
        {
            _quotationDAL = quotationDAL;
            _customerService = customerService;
            _currencies = currencies;
            _quotationStatusCodes = quotationStatusCodes;
            _paymentMethodCodes = paymentMethodCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _materialTypeCodes = materialTypeCodes;
            _coatingTypeCodes = coatingTypeCodes;
            _backSheetTypeCodes = backSheetTypeCodes;
            _cmykCodes = cmykCodes;
        }
        #endregion

        /// <summary>
        /// The page number, row count, filters and nullable sort flags are passed straight to the
        /// data layer. The two ref counts are passed to the data layer as well, then overwritten
        /// from the second result table when one is returned. If fewer than two tables come back,
        /// the method returns an empty collection, and the counts keep whatever the data layer left
        /// in them.
        /// </summary>
        public ObservableCollection<Quotation> GetQuotationsByFilter(uint pageNumber, uint pageRowCount, string quotationID, string customerName, DateTime? quotationDateFrom, DateTime? quotationDateTo, int? currencyID
            , ObservableCollection<Code> quotationStatuses, bool? sortQuotationID, bool? sortCustomerName, bool? sortQuotationDate, bool? sortCurrency, bool? sortSupplyPrice, bool? sortVat
            , bool? sortTotalPrice, bool? sortQuotationStatus, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Quotation> quotations = new ObservableCollection<Quotation>();

            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            // Every customer is loaded once, so each result row can find its customer in memory
            // instead of making one call per row.
            customers = _customerService.GetCustomers("", false);

            // The selected statuses are handed to the data layer as a one-column table of integer
            // IDs. With no statuses selected, the table is empty.
            DataTable quotationStatusIDs = new DataTable();
            quotationStatusIDs.Columns.Add(new DataColumn("ID", typeof(Int32)));


            foreach (Code status in quotationStatuses)
            {
                quotationStatusIDs.Rows.Add(status.CodeID);
            }

            DataSet dataSet = _quotationDAL.GetQuotationsByFilter(pageNumber, pageRowCount, quotationID, customerName, quotationDateFrom, quotationDateTo, currencyID
                , quotationStatusIDs, sortQuotationID, sortCustomerName, sortQuotationDate, sortCurrency, sortSupplyPrice, sortVat
                , sortTotalPrice, sortQuotationStatus, ref numberOfTotalRows, ref numberOfFilteredRows);

            if (dataSet.Tables.Count > 1)
            {
                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    quotations.Add(new Quotation()
                    {
                        QuotationID = dr.Field<int>("quotation_id"),
                        Customer = customers.ToList().Find(c => c.CustomerID == dr.Field<int>("customer_id")),
                        QuotationDate = dr.Field<DateTime>("quotation_date"),
                        Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id")),
                        SupplyPrice = getDouble(dr["supply_price"]),
                        Vat = getDouble(dr["vat"]),
                        TotalPrice = getDouble(dr["total_price"]),
                        QuotationStatus = _quotationStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("quotation_status_id")),
                    });
                }

                // The second table must hold at least one row with both count columns. Rows[0]
                // throws on an empty table, and the uint cast follows the int value read from the
                // row.
                DataRow drRowCounts = dataSet.Tables[1].Rows[0];
                numberOfTotalRows = (UInt32)drRowCounts.Field<int>("total_row_count");
                numberOfFilteredRows = (UInt32)drRowCounts.Field<int>("filtered_row_count");
            }
            

            return quotations;
        }

        /// <summary>
        /// Returns a new Quotation with an empty line collection even when the data layer gives
        /// back fewer than two tables. Callers then get an object whose ID is the default value and
        /// that has no lines.
        /// </summary>
        public Quotation GetQuotationByID(int quotationID) {

            Quotation quotation = new Quotation();
            quotation.QuotationLines = new ObservableCollection<QuotationLine>();

            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            ObservableCollection<CustomerContact> contactors = new ObservableCollection<CustomerContact>();

            customers = _customerService.GetCustomers("", false);
            // Contacts for all customers are loaded here, not only the contacts of this
            // quotation's customer. The match happens on the contact ID below.
            contactors = _customerService.GetCustomerToContactorByCustomerID();

            DataSet dataSet = _quotationDAL.GetQuotationByID(quotationID);

            if (dataSet.Tables.Count > 1)
            {
                // The header is taken from the first row of the first table; an empty header table
                // throws here.
                DataRow dr = dataSet.Tables[0].Rows[0];

                quotation.QuotationID = dr.Field<int>("quotation_id");
                quotation.Customer = customers.ToList().Find(c => c.CustomerID == dr.Field<int>("customer_id"));
                quotation.ContactorName = dr.Field<string>("contactor_name");
                // The contact ID is read as a nullable int, so a DBNull contact does not throw the
                // way the plain int columns would.
                quotation.CustomerContact = contactors.ToList().Find(c => c.CustomerContactorID == dr.Field<int?>("contactor_id"));
                quotation.PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("payment_method_id"));
                quotation.PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("payment_terms_id"));
                quotation.QuotationDate = dr.Field<DateTime>("quotation_date");
                quotation.ExpiryDate = dr.Field<DateTime>("expiry_date");
                quotation.Remark = dr.Field<string>("remark");
                quotation.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id"));
                quotation.SupplyPrice = getDouble(dr["supply_price"]);
                quotation.Vat = getDouble(dr["vat"]);
                quotation.TotalPrice = getDouble(dr["total_price"]);
                quotation.QuotationStatus = _quotationStatusCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("quotation_status_id"));



                // The second table holds the lines. Each one is turned into a QuotationLine with
                // its code IDs matched in the same way as the header.
                foreach (DataRow dr2 in dataSet.Tables[1].Rows)
                {
                    quotation.QuotationLines.Add(new QuotationLine()
                    {
                        QuotationLineID = dr2.Field<int>("quotation_line_id"),
                        QuotationID = dr2.Field<int>("quotation_id"),
                        ProductName = dr2.Field<string>("product_name"),
                        MaterialType = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("material_type_id")),
                        CoatingType = _coatingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("coating_type_id")),
                        BackSheetType = _backSheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("backsheet_type_id")),
                        BackProcessName = dr2.Field<string>("backprocess_name"),
                        CMYK = _cmykCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr2.Field<int>("cmyk_id")),
                        Width = getDouble(dr2["width"]),
                        Height = getDouble(dr2["height"]),
                        Qty = getDouble(dr2["qty"]),
                        UnitPrice = getDouble(dr2["unit_price"]),
                        SupplyPrice = getDouble(dr2["supply_price"]),
                        Vat = getDouble(dr2["vat"]),
                        TotalPrice = getDouble(dr2["total_price"]),
                        Remark = dr2.Field<string>("remark"),
                    });
                }

            }



            return quotation;
        }

        /// <summary>
        /// Header and lines share one TransactionScope. If any data-layer call throws, the method
        /// leaves the scope without reaching Complete, and the work is rolled back.
        /// </summary>
        public int SaveQuotation(Quotation quotation, ILoginUser loginUser)
        {

            using (TransactionScope transactionScope = new TransactionScope())
            {
                // Only the Insert and Update actions write the header. For any other action the
                // header is left as it is, the existing QuotationID is kept, and the lines are
                // still saved.
                if (quotation.Action == ListAction.Insert)
                {
                    // The ID returned by the insert is stored on the quotation before the lines
                    // are saved. New lines are then inserted under this new ID rather than an
                    // unset one.
                    quotation.QuotationID = _quotationDAL.InsertQuotation(quotation, loginUser);
                }
                else if (quotation.Action == ListAction.Update)
                {
                    quotation.QuotationID = _quotationDAL.UpdateQuotation(quotation, loginUser);
                }

                SaveQuotationLines(quotation.QuotationLines, quotation.QuotationID, loginUser);
                transactionScope.Complete();
            }

            return quotation.QuotationID;
        }

        /// <summary>
        /// Only lines marked Insert or Update are written; lines with any other action are skipped.
        /// Inserts receive the quotation ID, while updates rely on the line's own data.
        /// </summary>
        public void SaveQuotationLines(ObservableCollection<QuotationLine> quotationLines, int quotationID, ILoginUser loginUser)
        {
            foreach (QuotationLine quotationLine in quotationLines)
            {
                if (quotationLine.Action == ListAction.Insert)
                {
                    _quotationDAL.InsertQuotationLine(quotationLine, quotationID, loginUser);
                }
                else if (quotationLine.Action == ListAction.Update)
                {
                    _quotationDAL.UpdateQuotationLine(quotationLine, loginUser);
                }
            }
        }

        /// <summary>
        /// Returns the data layer's integer result unchanged.
        /// </summary>
        public int DeleteQuotation(int quotationID)
        {
            return _quotationDAL.DeleteQuotation(quotationID);
        }

        /// <summary>
        /// Deletes one line by its ID; nothing else is touched here.
        /// </summary>
        public void DeleteQuotationLine(int quotationLineID)
        {
            _quotationDAL.DeleteQuotationLine(quotationLineID);
        }

        /// <summary>
        /// Material, backsheet and adhesive codes plus the quotation date are passed to the data
        /// layer to select a price row. The result is filled only when exactly one row comes back.
        /// With zero rows or several rows, the caller gets a MaterialPrice with default values.
        /// </summary>
        public MaterialPrice GetMaterialPrice(Code materialType, Code backSheetType, Code adhesiveType, DateTime quotationDate) {
            
            MaterialPrice materialPrice = new MaterialPrice();

            DataTable dt = _quotationDAL.GetMaterialPrice(materialType, backSheetType, adhesiveType, quotationDate);

            if(dt.Rows.Count == 1) {

                DataRow dr = dt.Rows[0];

                materialPrice.Price = getDouble(dr["price"]);
                materialPrice.DefaultPrice = getDouble(dr["default_price"]);
            }

            return materialPrice;
        }

        /// <summary>
        /// Returns past quotation lines for a customer and material type so earlier pricing can be
        /// looked up. Each record carries its quotation date but no line or quotation IDs. Matching
        /// a code list can yield null for unknown codes, as elsewhere.
        /// </summary>
        public ObservableCollection<QuotationLine> GetQuotationRecords(int customerID, int materialTypeID)
        {

            ObservableCollection<QuotationLine> quotationRecords = new ObservableCollection<QuotationLine>();

            DataTable dt = _quotationDAL.GetQuotationRecords(customerID, materialTypeID);

            foreach (DataRow dr in dt.Rows)
            {
                QuotationLine quotationLine = new QuotationLine();

                quotationLine.MaterialType = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("material_type_id"));
                quotationLine.BackSheetType = _backSheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("backsheet_type_id"));
                quotationLine.CoatingType = _coatingTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("coating_type_id"));
                quotationLine.BackProcessName = dr.Field<string>("backprocess_name");
                quotationLine.CMYK = _cmykCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("cmyk_id"));
                quotationLine.Width = getDouble(dr["width"]);
                quotationLine.Height = getDouble(dr["height"]);
                quotationLine.Qty = getDouble(dr["qty"]);
                quotationLine.UnitPrice = getDouble(dr["unit_price"]);
                 quotationLine.SupplyPrice = getDouble(dr["supply_price"]);
                quotationLine.Vat = getDouble(dr["vat"]);
                quotationLine.TotalPrice = getDouble(dr["total_price"]);
                // The quotation date is read as a plain DateTime, so a row with DBNull in this
                // column throws.
                quotationLine.QuotationDate = dr.Field<DateTime>("quotation_date");
                


                quotationRecords.Add(quotationLine);
                
            }


            return quotationRecords;
        }
    }
}
