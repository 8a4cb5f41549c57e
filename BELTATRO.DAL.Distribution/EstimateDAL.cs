/*
 * Turns estimate requests into stored-procedure calls. Each method gets a command for one
 * procedure from the base class, adds named parameters and runs it. Reads return the DataSet or
 * its first table. Writes read the new or affected id back from an output parameter. Inserts and
 * updates of a header share AddEstimateParameters, and those of a line share
 * AddEstimateLineParameters. An update adds only its key ids before those shared fields, so both
 * variants always send the same field set. Every write sends the current user's AppUserID as
 * @app_user.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Data access for estimates and their lines, in the form of QuotationDAL. Result sets the
    /// service reads:
    /// USP_Distribution_GetEstimatesByFilters: table 0 one page of estimate_id, customer_id,
    /// estimate_date, currency_id, supply_price, vat, total_price, estimate_status_id; table 1
    /// total_row_count, filtered_row_count.
    /// USP_Distribution_GetEstimateByID: table 0 estimate_id, customer_id, contactor_id,
    /// payment_method_id, payment_terms_id, estimate_date, currency_id, supply_price, vat,
    /// total_price, estimate_status_id; table 1 the lines estimate_line_id, estimate_id,
    /// product_name, material_kind_id, coating_type_id, backsheet_type_id, backprocess_name, cmyk_id,
    /// width, height, qty, unit_price, supply_price, vat, total_price, remark.
    /// USP_Distribution_GetMaterialPriceForEstimate: price, default_price.
    /// </summary>
    public class EstimateDAL : DALBase.DALBase, IEstimateDAL
    {
        /// <summary>
        /// Sends one page request with text, date, currency and status filters plus one nullable
        /// sort flag per column; paging and ordering are left to the procedure.
        /// </summary>
        public DataSet GetEstimatesByFilter(uint pageNumber, uint pageRowCount,
            string estimateID, string customerName, DateTime? estimateDateFrom, DateTime? estimateDateTo, int? currencyID,
            DataTable estimateStatuses,
            bool? sortEstimateID, bool? sortCustomerName, bool? sortEstimateDate, bool? sortCurrency,
            bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice, bool? sortEstimateStatus,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetEstimatesByFilters", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            this.AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            this.AddSqlParameter(sqlCommand, "@estimate_id", SqlDbType.NVarChar, 20, estimateID);
            this.AddSqlParameter(sqlCommand, "@customer_name", SqlDbType.NVarChar, 100, customerName);
            this.AddSqlParameter(sqlCommand, "@estimate_date_from", SqlDbType.DateTime, estimateDateFrom);
            this.AddSqlParameter(sqlCommand, "@estimate_date_to", SqlDbType.DateTime, estimateDateTo);
            this.AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, currencyID);
            // Sent as a table-valued parameter of the database type dbo.Codes, so the DataTable's
            // columns must match that type's definition; the whole status set travels in this one
            // parameter.
            this.AddSqlParameter(sqlCommand, "@estimate_statuses", SqlDbType.Structured, "dbo.Codes", estimateStatuses, ParameterDirection.Input);
            // Each sort flag is a nullable bit for one column; what true, false and null do to the
            // order is decided by the procedure.
            this.AddSqlParameter(sqlCommand, "@sort_estimate_id", SqlDbType.Bit, 1, sortEstimateID);
            this.AddSqlParameter(sqlCommand, "@sort_customer_name", SqlDbType.Bit, 1, sortCustomerName);
            this.AddSqlParameter(sqlCommand, "@sort_estimate_date", SqlDbType.Bit, 1, sortEstimateDate);
            this.AddSqlParameter(sqlCommand, "@sort_currency", SqlDbType.Bit, 1, sortCurrency);
            this.AddSqlParameter(sqlCommand, "@sort_supply_price", SqlDbType.Bit, 1, sortSupplyPrice);
            this.AddSqlParameter(sqlCommand, "@sort_vat", SqlDbType.Bit, 1, sortVat);
            this.AddSqlParameter(sqlCommand, "@sort_total_price", SqlDbType.Bit, 1, sortTotalPrice);
            this.AddSqlParameter(sqlCommand, "@sort_estimate_status", SqlDbType.Bit, 1, sortEstimateStatus);
            return this.ExecuteDataSet(sqlCommand);
        }

        public DataSet GetEstimateByID(int estimateID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetEstimateByID", CommandType.StoredProcedure);
            // The header and its lines come back as two tables of one DataSet, so a single call
            // fills the whole estimate.
            this.AddSqlParameter(sqlCommand, "@estimate_id", SqlDbType.Int, estimateID);
            return this.ExecuteDataSet(sqlCommand);
        }

        /// <summary>
        /// Inserts an estimate header and returns its new id.
        /// </summary>
        public int InsertEstimate(Estimate estimate, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertEstimate", CommandType.StoredProcedure);
            // The shared helper adds every header field plus @out_id; after execution the output
            // value is read back, and Convert.ToInt32 throws if it came back as DBNull.
            AddEstimateParameters(sqlCommand, estimate, loginUser);
            this.ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        /// <summary>
        /// Updates the header by EstimateID and returns the id the procedure writes to @out_id.
        /// </summary>
        public int UpdateEstimate(Estimate estimate, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateEstimate", CommandType.StoredProcedure);
            // Added before the shared fields; the order does not matter, because stored-procedure
            // parameters bind by name.
            this.AddSqlParameter(sqlCommand, "@estimate_id", SqlDbType.Int, estimate.EstimateID);
            AddEstimateParameters(sqlCommand, estimate, loginUser);
            this.ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        private void AddEstimateParameters(SqlCommand sqlCommand, Estimate estimate, ILoginUser loginUser)
        {
            // The null-conditional operator turns a missing customer, contact, code or currency
            // into a null int? for AddSqlParameter instead of throwing.
            this.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, estimate.Customer?.CustomerID);
            this.AddSqlParameter(sqlCommand, "@contactor_id", SqlDbType.Int, estimate.CustomerContact?.CustomerContactorID);
            this.AddSqlParameter(sqlCommand, "@payment_method_id", SqlDbType.Int, estimate.PaymentMethod?.CodeID);
            this.AddSqlParameter(sqlCommand, "@payment_terms_id", SqlDbType.Int, estimate.PaymentTerms?.CodeID);
            this.AddSqlParameter(sqlCommand, "@estimate_date", SqlDbType.DateTime, estimate.EstimateDate);
            this.AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, estimate.Currency?.CurrencyID);
            this.AddSqlParameter(sqlCommand, "@supply_price", SqlDbType.Decimal, estimate.SupplyPrice);
            this.AddSqlParameter(sqlCommand, "@vat", SqlDbType.Decimal, estimate.Vat);
            this.AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, estimate.TotalPrice);
            this.AddSqlParameter(sqlCommand, "@estimate_status_id", SqlDbType.Int, estimate.EstimateStatus?.CodeID);
            // loginUser is dereferenced directly, so a null user throws before the command runs.
            this.AddSqlParameter(sqlCommand, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            // Output-only parameter starting at 0, read back by InsertEstimate and UpdateEstimate
            // after execution.
            this.AddSqlParameter(sqlCommand, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
        }

        /// <summary>
        /// Adds a line to the given estimate and returns the new line id.
        /// </summary>
        public int InsertEstimateLine(EstimateLine estimateLine, int estimateID, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertEstimateLine", CommandType.StoredProcedure);
            // The header id comes from the argument, not from estimateLine.EstimateID, so a line
            // can be added under a header whose id InsertEstimate has just returned.
            this.AddSqlParameter(sqlCommand, "@estimate_id", SqlDbType.Int, estimateID);
            AddEstimateLineParameters(sqlCommand, estimateLine, loginUser);
            this.ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        /// <summary>
        /// Updates a line by its own EstimateLineID and EstimateID.
        /// </summary>
        public int UpdateEstimateLine(EstimateLine estimateLine, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateEstimateLine", CommandType.StoredProcedure);
            // Unlike an insert, both ids come from the line object itself, so EstimateLineID and
            // EstimateID must already be set.
            this.AddSqlParameter(sqlCommand, "@estimate_line_id", SqlDbType.Int, estimateLine.EstimateLineID);
            this.AddSqlParameter(sqlCommand, "@estimate_id", SqlDbType.Int, estimateLine.EstimateID);
            AddEstimateLineParameters(sqlCommand, estimateLine, loginUser);
            this.ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_id"].Value);
        }

        private void AddEstimateLineParameters(SqlCommand sqlCommand, EstimateLine estimateLine, ILoginUser loginUser)
        {
            // Fields shared by line insert and update. Codes pass through the null-conditional
            // operator as in the header, and @app_user and @out_id are added last.
            this.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, 100, estimateLine.ProductName);
            this.AddSqlParameter(sqlCommand, "@material_kind_id", SqlDbType.Int, estimateLine.MaterialKind?.CodeID);
            this.AddSqlParameter(sqlCommand, "@coating_type_id", SqlDbType.Int, estimateLine.CoatingType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@backsheet_type_id", SqlDbType.Int, estimateLine.BackSheetType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@backprocess_name", SqlDbType.NVarChar, 100, estimateLine.BackProcessName);
            this.AddSqlParameter(sqlCommand, "@cmyk_id", SqlDbType.Int, estimateLine.CMYK?.CodeID);
            this.AddSqlParameter(sqlCommand, "@width", SqlDbType.Decimal, estimateLine.Width);
            this.AddSqlParameter(sqlCommand, "@height", SqlDbType.Decimal, estimateLine.Height);
            this.AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, estimateLine.Qty);
            this.AddSqlParameter(sqlCommand, "@unit_price", SqlDbType.Decimal, estimateLine.UnitPrice);
            this.AddSqlParameter(sqlCommand, "@supply_price", SqlDbType.Decimal, estimateLine.SupplyPrice);
            this.AddSqlParameter(sqlCommand, "@vat", SqlDbType.Decimal, estimateLine.Vat);
            this.AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, estimateLine.TotalPrice);
            this.AddSqlParameter(sqlCommand, "@remark", SqlDbType.NVarChar, 1000, estimateLine.Remark);
            this.AddSqlParameter(sqlCommand, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            this.AddSqlParameter(sqlCommand, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
        }

        /// <summary>
        /// Returns the value the procedure writes to @out_val.
        /// </summary>
        public int DeleteEstimate(int estimateID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteEstimate", CommandType.StoredProcedure);
            this.AddSqlParameter(sqlCommand, "@estimate_id", SqlDbType.Int, 4, estimateID);
            // The procedure reports its result through @out_val, which is handed back as an int;
            // what each value means is up to the procedure.
            this.AddSqlParameter(sqlCommand, "@out_val", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_val"].Value);
        }

        public void DeleteEstimateLine(int estimateLineID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteEstimateLine", CommandType.StoredProcedure);
            // No output parameter is added or read here, unlike DeleteEstimate.
            this.AddSqlParameter(sqlCommand, "@estimate_line_id", SqlDbType.Int, 4, estimateLineID);
            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// The material price for the given codes as of the estimate date; null codes are sent as
        /// null.
        /// </summary>
        public DataTable GetMaterialPrice(Code materialKind, Code backSheetType, Code adhesiveType, DateTime estimateDate)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetMaterialPriceForEstimate", CommandType.StoredProcedure);
            // The material kind code travels under the name @material_type_id.
            this.AddSqlParameter(sqlCommand, "@material_type_id", SqlDbType.Int, materialKind?.CodeID);
            this.AddSqlParameter(sqlCommand, "@backsheet_type_id", SqlDbType.Int, backSheetType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@adhesive_type_id", SqlDbType.Int, adhesiveType?.CodeID);
            this.AddSqlParameter(sqlCommand, "@estimate_date", SqlDbType.DateTime, estimateDate);
            // Only the first table is returned; indexing Tables[0] throws if the DataSet holds no
            // table.
            return this.ExecuteDataSet(sqlCommand).Tables[0];
        }
    }
}
