/*
 * Maps quotation and quotation-line reads and writes onto SQL Server stored procedures, one
 * procedure per method. Each method takes the same path: GetSqlCommand from the inherited base
 * builds a stored-procedure command, AddSqlParameter binds arguments or model fields by name, and
 * then ExecuteDataSet returns result sets for reads or ExecuteNonQuery runs a write. Most writes
 * then read back an ID or status from an output parameter. No fields are declared here, and each
 * method builds its own command. Header and line writes are separate calls, so saving a new
 * quotation with lines means calling InsertQuotation first and passing its returned ID to
 * InsertQuotationLine.
 */
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Gets command creation, parameter binding and execution from DALBase, and exposes the
    /// quotation operations through IQuotationDAL.
    /// </summary>
    public class QuotationDAL : DALBase.DALBase, IQuotationDAL
    {
        /// <summary>
        /// Returns one page of matching quotations exactly as the procedure produces them, so
        /// paging, filtering and sorting all happen in the database. The two ref counters are not
        /// assigned in this method, so callers see the values they passed in.
        /// </summary>
        public DataSet GetQuotationsByFilter(uint pageNumber, uint pageRowCount, string quotationID, string customerName, DateTime? quotationDateFrom,
                                            DateTime? quotationDateTo, int? currencyID, DataTable quotationStatuses, bool? sortQuotationID, bool? sortCustomerName,
                                            bool? sortQuotationDate, bool? sortCurrency, bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice, bool? sortQuotationStatus,
                                            ref uint _numberOfTotalRows, ref uint _numberOfFilteredRows)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetQuotationsByFilters", CommandType.StoredProcedure);
            // pageNumber and pageRowCount are unsigned here but are bound as 4-byte Int
            // parameters.
            this.AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            this.AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);

            // Text and date filters may be null and are passed on as they are, so how a missing
            // filter is treated is decided by the procedure.
            this.AddSqlParameter(sqlCommand, "@quotation_id", SqlDbType.NVarChar, quotationID);
            this.AddSqlParameter(sqlCommand, "@customer_name", SqlDbType.NVarChar, customerName);
            this.AddSqlParameter(sqlCommand, "@quotation_date_from", SqlDbType.DateTime, quotationDateFrom);
            this.AddSqlParameter(sqlCommand, "@quotation_date_to", SqlDbType.DateTime, quotationDateTo);
            // Statuses go as a table-valued parameter. The DataTable's columns must match the
            // user-defined table type dbo.Codes in order and type, or the call fails when it
            // executes.
            this.AddSqlParameter(sqlCommand, "@quotation_statuses", SqlDbType.Structured, "dbo.Codes", quotationStatuses, ParameterDirection.Input);

            // One nullable bit per sortable column. What true, false and null mean for ordering is
            // defined by the procedure, not here.
            this.AddSqlParameter(sqlCommand, "@sort_quotation_id", SqlDbType.Bit, 1, sortQuotationID);
            this.AddSqlParameter(sqlCommand, "@sort_customer_name", SqlDbType.Bit, 1, sortCustomerName);
            this.AddSqlParameter(sqlCommand, "@sort_quotation_date", SqlDbType.Bit, 1, sortQuotationDate);
            this.AddSqlParameter(sqlCommand, "@sort_currency", SqlDbType.Bit, 1, sortCurrency);
            this.AddSqlParameter(sqlCommand, "@sort_supply_price", SqlDbType.Bit, 1, sortSupplyPrice);
            this.AddSqlParameter(sqlCommand, "@sort_vat", SqlDbType.Bit, 1, sortVat);
            this.AddSqlParameter(sqlCommand, "@sort_total_price", SqlDbType.Bit, 1, sortTotalPrice);
            this.AddSqlParameter(sqlCommand, "@sort_quotation_status", SqlDbType.Bit, 1, sortQuotationStatus);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);
            return dataSet;
        }

        /// <summary>
        /// Returns every result set the procedure yields for this ID in one DataSet, so callers
        /// must read the tables by the procedure's order.
        /// </summary>
        public DataSet GetQuotationByID(int quotationID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetQuotationByID", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@quotation_id", SqlDbType.Int, quotationID);
            return this.ExecuteDataSet(sqlCommand);
        }

        public int InsertQuotation(Quotation quotation, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertQuotation", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, quotation.Customer.CustomerID);
            this.AddSqlParameter(sqlCommand, "@contactor_name", SqlDbType.NVarChar, quotation.ContactorName);
            this.AddSqlParameter(sqlCommand, "@payment_method_id", SqlDbType.Int, quotation.PaymentMethod?.CodeID);
            this.AddSqlParameter(sqlCommand, "@payment_terms_id", SqlDbType.Int, quotation.PaymentTerms?.CodeID);
            this.AddSqlParameter(sqlCommand, "@quotation_date", SqlDbType.DateTime, quotation.QuotationDate);
            this.AddSqlParameter(sqlCommand, "@expiry_date", SqlDbType.DateTime, quotation.ExpiryDate);
            this.AddSqlParameter(sqlCommand, "@remark", SqlDbType.NVarChar, quotation.Remark);
            this.AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, quotation.Currency.CurrencyID);
            this.AddSqlParameter(sqlCommand, "@supply_price", SqlDbType.Decimal, quotation.SupplyPrice);
            this.AddSqlParameter(sqlCommand, "@vat", SqlDbType.Decimal, quotation.Vat);
            this.AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, quotation.TotalPrice);
            this.AddSqlParameter(sqlCommand, "@quotation_status_id", SqlDbType.Int, quotation.QuotationStatus.CodeID);
            this.AddSqlParameter(sqlCommand, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            // Seeded with 0. The procedure is expected to overwrite it with the new row's ID.
            this.AddSqlParameter(sqlCommand, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);
            // Output values are filled only after ExecuteNonQuery returns, so this read must
            // follow it. If the procedure leaves the value NULL, it arrives as DBNull and
            // Convert.ToInt32 throws InvalidCastException.
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        public int UpdateQuotation(Quotation quotation, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateQuotation", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@quotation_id", SqlDbType.Int, quotation.QuotationID);
            this.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, quotation.Customer.CustomerID);
            this.AddSqlParameter(sqlCommand, "@contactor_name", SqlDbType.NVarChar, quotation.ContactorName);
            this.AddSqlParameter(sqlCommand, "@payment_method_id", SqlDbType.Int, quotation.PaymentMethod.CodeID);
            this.AddSqlParameter(sqlCommand, "@payment_terms_id", SqlDbType.Int, quotation.PaymentTerms.CodeID);
            this.AddSqlParameter(sqlCommand, "@quotation_date", SqlDbType.DateTime, quotation.QuotationDate);
            this.AddSqlParameter(sqlCommand, "@expiry_date", SqlDbType.DateTime, quotation.ExpiryDate);
            this.AddSqlParameter(sqlCommand, "@remark", SqlDbType.NVarChar, quotation.Remark);
            this.AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, quotation.Currency.CurrencyID);
            this.AddSqlParameter(sqlCommand, "@supply_price", SqlDbType.Decimal, quotation.SupplyPrice);
            this.AddSqlParameter(sqlCommand, "@vat", SqlDbType.Decimal, quotation.Vat);
            this.AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, quotation.TotalPrice);
            this.AddSqlParameter(sqlCommand, "@quotation_status_id", SqlDbType.Int, quotation.QuotationStatus.CodeID);
            this.AddSqlParameter(sqlCommand, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            this.AddSqlParameter(sqlCommand, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);
            // Returns whatever the procedure writes into @out_id, read the same way as in
            // InsertQuotation.
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        /// <summary>
        /// The parent ID comes in as an argument rather than from the line, so a line can be
        /// attached to a header that was just inserted. For example, if InsertQuotation returns 57,
        /// call InsertQuotationLine(line, 57, user).
        /// </summary>
        public int InsertQuotationLine(QuotationLine quotationLine, int quotationID, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertQuotationLine", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@quotation_id", SqlDbType.Int, quotationID);
            this.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, quotationLine.ProductName);
            // The four code lookups use ?., so an unset material, coating, back-sheet or CMYK code
            // is stored as a null ID.
            this.AddSqlParameter(sqlCommand, "@material_type_id", SqlDbType.Int, quotationLine.MaterialType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@coating_type_id", SqlDbType.Int, quotationLine.CoatingType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@backsheet_type_id", SqlDbType.Int, quotationLine.BackSheetType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@backprocess_name", SqlDbType.NVarChar, quotationLine.BackProcessName);
            this.AddSqlParameter(sqlCommand, "@cmyk_id", SqlDbType.Int, quotationLine.CMYK?.CodeID);
            // Size, quantity and the three price figures are sent as the caller computed them. No
            // totals are derived or checked here.
            this.AddSqlParameter(sqlCommand, "@width", SqlDbType.Decimal, quotationLine.Width);
            this.AddSqlParameter(sqlCommand, "@height", SqlDbType.Decimal, quotationLine.Height);
            this.AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, quotationLine.Qty);
            this.AddSqlParameter(sqlCommand, "@unit_price", SqlDbType.Decimal, quotationLine.UnitPrice);
            this.AddSqlParameter(sqlCommand, "@supply_price", SqlDbType.Decimal, quotationLine.SupplyPrice);
            this.AddSqlParameter(sqlCommand, "@vat", SqlDbType.Decimal, quotationLine.Vat);
            this.AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, quotationLine.TotalPrice);
            this.AddSqlParameter(sqlCommand, "@remark", SqlDbType.NVarChar, quotationLine.Remark);
            this.AddSqlParameter(sqlCommand, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            this.AddSqlParameter(sqlCommand, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        /// <summary>
        /// The parent ID is read from quotationLine.QuotationID instead of an argument.
        /// MaterialType, CoatingType, BackSheetType and CMYK are dereferenced directly and must all
        /// be non-null.
        /// </summary>
        public int UpdateQuotationLine(QuotationLine quotationLine, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateQuotationLine", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@quotation_line_id", SqlDbType.Int, quotationLine.QuotationLineID);
            this.AddSqlParameter(sqlCommand, "@quotation_id", SqlDbType.Int, quotationLine.QuotationID);
            this.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, quotationLine.ProductName);
            this.AddSqlParameter(sqlCommand, "@material_type_id", SqlDbType.Int, quotationLine.MaterialType.CodeID);
            this.AddSqlParameter(sqlCommand, "@coating_type_id", SqlDbType.Int, quotationLine.CoatingType.CodeID);
            this.AddSqlParameter(sqlCommand, "@backsheet_type_id", SqlDbType.Int, quotationLine.BackSheetType.CodeID);
            this.AddSqlParameter(sqlCommand, "@backprocess_name", SqlDbType.NVarChar, quotationLine.BackProcessName);
            this.AddSqlParameter(sqlCommand, "@cmyk_id", SqlDbType.Int, quotationLine.CMYK.CodeID);
            this.AddSqlParameter(sqlCommand, "@width", SqlDbType.Decimal, quotationLine.Width);
            this.AddSqlParameter(sqlCommand, "@height", SqlDbType.Decimal, quotationLine.Height);
            this.AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, quotationLine.Qty);
            this.AddSqlParameter(sqlCommand, "@unit_price", SqlDbType.Decimal, quotationLine.UnitPrice);
            this.AddSqlParameter(sqlCommand, "@supply_price", SqlDbType.Decimal, quotationLine.SupplyPrice);
            this.AddSqlParameter(sqlCommand, "@vat", SqlDbType.Decimal, quotationLine.Vat);
            this.AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, quotationLine.TotalPrice);
            this.AddSqlParameter(sqlCommand, "@remark", SqlDbType.NVarChar, quotationLine.Remark);
            this.AddSqlParameter(sqlCommand, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            this.AddSqlParameter(sqlCommand, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);
            // Output handling matches the other writes: the value is read only after execution,
            // and a DBNull here throws on conversion.
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        public int DeleteQuotation(int quotationID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteQuotation", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@quotation_id", SqlDbType.Int, 4, quotationID);
            this.AddSqlParameter(sqlCommand, "@out_val", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);
            // Seeded with 0, so if the procedure never assigns @out_val, the caller still gets 0
            // back.
            return Convert.ToInt32(sqlCommand.Parameters["@out_val"].Value);
        }

        /// <summary>
        /// There is no output parameter, so the caller gets no count or status back. Whether an
        /// unknown ID raises an error is up to the procedure.
        /// </summary>
        public void DeleteQuotationLine(int quotationLineID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteQuotationLine", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@quotation_line_id", SqlDbType.Int, 4, quotationLineID);

            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Looks up pricing for one material, back-sheet and adhesive combination as of
        /// quotationDate. All three codes are dereferenced and must be non-null.
        /// </summary>
        public DataTable GetMaterialPrice(Core.Codes.Code materialType, Core.Codes.Code backSheetType, Core.Codes.Code adhesiveType, DateTime quotationDate)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetMaterialPriceForQuotation", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@material_type_id", SqlDbType.Int, materialType.CodeID);
            this.AddSqlParameter(sqlCommand, "@backsheet_type_id", SqlDbType.Int, backSheetType.CodeID);
            this.AddSqlParameter(sqlCommand, "@adhesive_type_id", SqlDbType.Int, adhesiveType.CodeID);
            this.AddSqlParameter(sqlCommand, "@quotation_date", SqlDbType.DateTime, quotationDate);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);
            // A table is returned only when the procedure yields exactly one result set. Zero
            // sets, or two or more, give null, so callers must null-check.
            if (dataSet.Tables.Count == 1) { return dataSet.Tables[0]; }
            return null;
        }

        /// <summary>
        /// The binding order below differs from the signature, which is harmless because parameters
        /// are matched by name.
        /// </summary>
        public DataTable GetQuotationRecords(int customerID, int materialTypeID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetQuotationRecords", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@material_type_id", SqlDbType.Int, materialTypeID);
            this.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, customerID);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);
            // Follows the same exactly-one-table rule as GetMaterialPrice: any other result-set
            // count yields null rather than an empty table.
            if (dataSet.Tables.Count == 1) { return dataSet.Tables[0]; }
            return null;
        }
    }
}
