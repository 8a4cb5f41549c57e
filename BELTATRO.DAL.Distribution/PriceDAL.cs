/*
 * Wraps the price procedures used for both purchase and sales prices: two searches, an insert and
 * an update through one shared helper, a delete, a duplicate check and two lookups of the price
 * valid on a date. The Price model's product, vendor, customer, price type and currency are
 * flattened to their ids with null-conditionals, so an unset reference yields null instead of
 * throwing. InsertPrice reads the new id from an output parameter, and ChkPriceDuplicate reads a
 * bit the same way. The reads return a DataSet or a single DataTable, and the class holds no
 * fields.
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
    /// Purchase and sales price access, one stored procedure per method; price_type_id tells the
    /// two apart. Every read returns rows of price_id, product_id, product_number, product_name,
    /// uom_id, vendor_id, customer_id, price_type_id, currency_id, unit_price (float, read as
    /// double), from_date, to_date, modified_by, modified_date. USP_Distribution_GetPricesByFilter
    /// returns one page of them in table 0 and total_row_count, filtered_row_count in table 1.
    /// </summary>
    public class PriceDAL : DALBase.DALBase, IPriceDAL
    {
        /// <summary>
        /// The dates arrive as strings and go out as NVarChar(30); no date parsing happens here, so
        /// the text reaches USP_Distribution_GetPrices exactly as typed, while GetPricesByFilter
        /// sends DateTime values instead.
        /// </summary>
        public DataSet GetPrices(string productName, string vendorName, string customerName, String fromDate, String toDate, int priceTypeID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetPrices", CommandType.StoredProcedure);
            AddSqlParameter(command, "@product_name", SqlDbType.NVarChar, 100, productName);
            AddSqlParameter(command, "@vendor_name", SqlDbType.NVarChar, 100, vendorName);
            AddSqlParameter(command, "@customer_name", SqlDbType.NVarChar, 100, customerName);
            AddSqlParameter(command, "@from_date", SqlDbType.NVarChar, 30, fromDate);
            AddSqlParameter(command, "@to_date", SqlDbType.NVarChar, 30, toDate);
            AddSqlParameter(command, "@price_type_id", SqlDbType.Int, 4, priceTypeID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// customerName comes before vendorName in this signature, the reverse of GetPrices; both
        /// are strings, so a positional call that mixes them up still compiles.
        /// </summary>
        public DataSet GetPricesByFilter(uint pageNumber, uint pageRowCount, string productName, string customerName, string vendorName, DateTime? fromDate, DateTime? toDate, int priceTypeID, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetPricesByFilter", CommandType.StoredProcedure);
            AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(command, "@product_name", SqlDbType.NVarChar, 100, productName);
            AddSqlParameter(command, "@customer_name", SqlDbType.NVarChar, 100, customerName);
            AddSqlParameter(command, "@vendor_name", SqlDbType.NVarChar, 100, vendorName);
            // fromDate and toDate are nullable, so either end of the range can be sent without a
            // value.
            AddSqlParameter(command, "@from_date", SqlDbType.DateTime, fromDate);
            AddSqlParameter(command, "@to_date", SqlDbType.DateTime, toDate);
            // priceTypeID is a required int here, while the writes take the type from
            // price.PriceType, which may be null.
            AddSqlParameter(command, "@price_type_id", SqlDbType.Int, 4, priceTypeID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Returns the new price id.
        /// </summary>
        public int InsertPrice(Price price, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_InsertPrice", CommandType.StoredProcedure);
            AddPriceParameters(command, price, loginUser);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // Read only after ExecuteNonQuery has filled it; Convert.ToInt32 throws if the
            // procedure leaves DBNull.
            return Convert.ToInt32(command.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Returns the id of the updated price.
        /// </summary>
        public int UpdatePrice(Price price, ILoginUser loginUser)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_UpdatePrice", CommandType.StoredProcedure);
            // The price id is added first, then the same nine parameters that the insert sends.
            AddSqlParameter(command, "@price_id", SqlDbType.Int, 4, price.PriceID);
            AddPriceParameters(command, price, loginUser);
            ExecuteNonQuery(command);
            // Returns the id it was given; nothing from the database confirms that a row changed.
            return price.PriceID;
        }

        private void AddPriceParameters(SqlCommand command, Price price, ILoginUser loginUser)
        {
            AddSqlParameter(command, "@product_id", SqlDbType.Int, price.Product?.ProductID);
            AddSqlParameter(command, "@vendor_id", SqlDbType.Int, price.Vendor?.VendorID);
            AddSqlParameter(command, "@customer_id", SqlDbType.Int, price.Customer?.CustomerID);
            AddSqlParameter(command, "@price_type_id", SqlDbType.Int, price.PriceType?.CodeID);
            AddSqlParameter(command, "@currency_id", SqlDbType.Int, price.Currency?.CurrencyID);
            // UnitPrice goes as SQL float, matching the double it is read back as.
            AddSqlParameter(command, "@unit_price", SqlDbType.Float, price.UnitPrice);
            AddSqlParameter(command, "@from_date", SqlDbType.DateTime, price.FromDate);
            // ToDate is saved with the price, but ChkPriceDuplicate does not send it.
            AddSqlParameter(command, "@to_date", SqlDbType.DateTime, price.ToDate);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
        }

        public void DeletePrice(int priceID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeletePrice", CommandType.StoredProcedure);
            AddSqlParameter(command, "@price_id", SqlDbType.Int, 4, priceID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// True when the price may be saved: no other price (another price_id) of the same product,
        /// vendor, customer, price type and currency starts on the same from date. The caller treats
        /// false as a duplicate.
        /// </summary>
        public bool ChkPriceDuplicate(Price price)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_ChkPriceDuplicate", CommandType.StoredProcedure);
            AddSqlParameter(command, "@price_id", SqlDbType.Int, 4, price.PriceID);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, price.Product?.ProductID);
            AddSqlParameter(command, "@vendor_id", SqlDbType.Int, price.Vendor?.VendorID);
            AddSqlParameter(command, "@customer_id", SqlDbType.Int, price.Customer?.CustomerID);
            AddSqlParameter(command, "@price_type_id", SqlDbType.Int, price.PriceType?.CodeID);
            AddSqlParameter(command, "@currency_id", SqlDbType.Int, price.Currency?.CurrencyID);
            // to_date and unit_price are not sent, so the check cannot take them into account.
            AddSqlParameter(command, "@from_date", SqlDbType.DateTime, price.FromDate);
            // The result comes back as an output bit that starts at 0; SqlClient hands a bit back
            // as a bool, and a DBNull left by the procedure would make Convert.ToBoolean throw.
            AddSqlParameter(command, "@o_result", SqlDbType.Bit, 1, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToBoolean(command.Parameters["@o_result"].Value);
        }

        /// <summary>
        /// The purchase price of a product from a vendor valid on applyDate.
        /// </summary>
        public DataTable GetPurchasePrice(int productID, int vendorID, DateTime applyDate)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetPurchasePrice", CommandType.StoredProcedure);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(command, "@vendor_id", SqlDbType.Int, 4, vendorID);
            AddSqlParameter(command, "@apply_date", SqlDbType.DateTime, applyDate);
            // Only the first result set is returned; whether it holds zero, one or several rows
            // for the date is decided by the procedure.
            return ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// The sales price of a product for a customer valid on applyDate.
        /// </summary>
        public DataTable GetSalesPrice(int productID, int customerID, DateTime applyDate)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetSalesPrice", CommandType.StoredProcedure);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(command, "@customer_id", SqlDbType.Int, 4, customerID);
            // Same shape as GetPurchasePrice, with the customer in place of the vendor; neither
            // lookup sends a price type id.
            AddSqlParameter(command, "@apply_date", SqlDbType.DateTime, applyDate);
            return ExecuteDataSet(command).Tables[0];
        }
    }
}
