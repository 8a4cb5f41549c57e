/*
 * Wraps inventory stored procedures behind typed methods. Each method builds a SqlCommand with the
 * inherited GetSqlCommand, attaches parameters with AddSqlParameter, and runs it. It then returns
 * an output parameter value, a DataSet or DataTable, or nothing. Posting goes header first, then
 * lines: a sales or production header call returns the new transaction ID from @o_invent_trans_id,
 * and callers pass that ID as inventTransID to the line-posting calls, which report status as a
 * QueryResult. Other methods insert, update and delete headers and lines from model objects, read
 * transactions by ID, sales order or paged filters, or create a lot.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Codes;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// DAL Class for Inventory Transaction (Issue To Sales Order) Data Handling
    /// </summary>
    public class InventTransDAL : DALBase.DALBase, IInventTransDAL
    {
             
        #region DAL
        /// <summary>
        /// Stored Procedure for Sales Issue Inventory Posting
        /// </summary>
        public int InsertInventTransForSales(string transactionTypeName, DateTime transactionDate, int customerID, int salesOrderID,
            int? pickingListID, int transactionReasonID, int appUserID)
        {
            int result = 0;

            // The same procedure is shared with PostInventTransForProduction; the two callers
            // differ only in which of the customer/order/reason or production order parameters they send.
            SqlCommand command = GetSqlCommand("USP_Distribution_PostInventTrans", CommandType.StoredProcedure);
            AddSqlParameter(command, "@transaction_type", SqlDbType.VarChar, /*size*/ 50, transactionTypeName);
            AddSqlParameter(command, "@transaction_date", SqlDbType.DateTime, transactionDate);
            AddSqlParameter(command, "@customer_id", SqlDbType.Int, /* Size */ 4, customerID);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            // pickingListID is nullable and is handed to AddSqlParameter as it is, so a sales
            // issue can be posted without a picking list.
            AddSqlParameter(command, "@picking_list_id", SqlDbType.Int, 4, pickingListID);
            AddSqlParameter(command, "@reason_id", SqlDbType.Int, 4, transactionReasonID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, /* Size */ 4, appUserID);
            // The 0 only seeds an Output parameter; the procedure's value replaces it and is read
            // back after ExecuteNonQuery.
            AddSqlParameter(command, "@o_invent_trans_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // This is the header ID that the line methods take as inventTransID. If the procedure
            // leaves the output as DBNull, Convert.ToInt32 throws InvalidCastException rather than
            // returning 0.
            result = Convert.ToInt32(command.Parameters["@o_invent_trans_id"].Value);
            return result;
        }
        #endregion

        /// <summary>
        /// Stored Procedure for Sales Issue Line Inventory Posting (with tracking No.)
        /// </summary>
        public QueryResult InsertInventTransLineForSales(int inventTransID, int productID, int locationFromID, int locationToID, int? lotID,
        int salesLineID, int? pickingListLineID, double qty, int appUserID)
        {
            QueryResult result = default(QueryResult);

            // Same procedure as InsertInventTransLineOnlyForSales, but this variant also sends the
            // from/to locations and the optional lot.
            SqlCommand command = GetSqlCommand("USP_Distribution_PostInventTransLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, inventTransID);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, productID);
            AddSqlParameter(command, "@location_from_id", SqlDbType.Int, locationFromID);
            AddSqlParameter(command, "@location_to_id", SqlDbType.Int, locationToID);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, 4, lotID);
            AddSqlParameter(command, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(command, "@picking_list_line_id", SqlDbType.Int, 4, pickingListLineID);
            // qty is a double sent through a Decimal parameter, so its value is converted when the
            // command runs. The 18 and 4 arguments are this overload's size settings for that
            // Decimal.
            AddSqlParameter(command, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@o_result", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // The integer status is narrowed to Int16 and then cast to QueryResult. For example,
            // an output of 1 becomes (Int16)1 and then the QueryResult whose underlying value is
            // 1. A value outside Int16 range would wrap during the cast, and no check is made that
            // the number is a defined QueryResult member.
            result = (QueryResult)(Int16)Convert.ToInt32(command.Parameters["@o_result"].Value);
            return result;
        }

        /// <summary>
        /// Stored Procedure for Sales Issue Line Inventory Posting (without tracking No.)
        /// </summary>
        public QueryResult InsertInventTransLineOnlyForSales(int inventTransID, int productID, int salesLineID, int? pickingListLineID
            , double qty, int appUserID)
        {
            QueryResult result = default(QueryResult);

            // Sends no location or lot parameters, only the header, product, sales line, optional
            // picking line, quantity and user.
            SqlCommand command = GetSqlCommand("USP_Distribution_PostInventTransLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, 4, inventTransID);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(command, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(command, "@picking_list_line_id", SqlDbType.Int, 4, pickingListLineID);
            AddSqlParameter(command, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@o_result", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            result = (QueryResult)(Int16)Convert.ToInt32(command.Parameters["@o_result"].Value);
            return result;
        }

        /// <summary>
        /// Posts a sales issue line identified only by a serial number against an existing header
        /// ID, with no product or quantity passed from here. The status comes back through the same
        /// Int16-to-QueryResult cast as the other line calls.
        /// </summary>
        public QueryResult InsertInventTransLineBySerialForSales(string serialNumber, int inventTransID, int appUserID)
        {
            QueryResult result = default(QueryResult);

            SqlCommand command = GetSqlCommand("USP_Distribution_InsertInventTransLineBySerialForSales", CommandType.StoredProcedure);
            AddSqlParameter(command, "@serial_numbeer", SqlDbType.NVarChar, 50, serialNumber);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, 4, inventTransID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@o_result", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            result = (QueryResult)(Int16)Convert.ToInt32(command.Parameters["@o_result"].Value);
            return result;
        }

        /// <summary>
        /// Returns only the first result table of the procedure, or null when it produced none.
        /// </summary>
        public DataTable GetInventTransLineByInventTransID(int inventTransID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetInventTransLineByInventTransID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, 4, inventTransID);
            DataSet ds = ExecuteDataSet(command, Array.Empty<string>());

            // A DataSet with zero tables yields null instead of an empty table, so callers must
            // null-check before reading rows.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same first-table-or-null rule as GetInventTransLineByInventTransID, here for the header
        /// row.
        /// </summary>
        public DataTable GetInventTransByID(int inventTransID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetInventTransByID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, 4, inventTransID);
            DataSet ds = ExecuteDataSet(command, Array.Empty<string>());

            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        #region Inventory Misc Issues and Receipts (Donations)
        /// <summary>
        /// Inserts a header from an InventTrans model. Optional related objects are read with ?.,
        /// so a missing TransactionType, Customer, Vendor or InventReason is sent as a null
        /// parameter instead of throwing.
        /// </summary>
        public int InsertInventTrans(InventTrans inventTrans, ILoginUser loginUser)
        {
            int result = 0;

            SqlCommand command = GetSqlCommand("USP_Distribution_InsertInventTrans", CommandType.StoredProcedure);
            AddSqlParameter(command, "@transaction_type_id", SqlDbType.Int, inventTrans.TransactionType?.CodeID);
            AddSqlParameter(command, "@transaction_date", SqlDbType.DateTime, inventTrans.TransactionDate);
            AddSqlParameter(command, "@customer_id", SqlDbType.Int, inventTrans.Customer?.CustomerID);
            AddSqlParameter(command, "@vendor_id", SqlDbType.Int, inventTrans.Vendor?.VendorID);
            AddSqlParameter(command, "@reason_id", SqlDbType.Int, inventTrans.InventReason?.CodeID);
            AddSqlParameter(command, "@description", SqlDbType.NVarChar, inventTrans.Description);
            // loginUser is dereferenced directly, so a null user throws NullReferenceException
            // before the command executes.
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // The new header ID from @output_id is returned to the caller for use when inserting
            // its lines.
            result = Convert.ToInt32(command.Parameters["@output_id"].Value);
            return result;
        }

        public int UpdateInventTrans(InventTrans inventTrans, ILoginUser loginUser)
        {
            int result = 0;

            SqlCommand command = GetSqlCommand("USP_Distribution_UpdateInventTrans");
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, inventTrans.InventTransID);
            AddSqlParameter(command, "@transaction_type_id", SqlDbType.Int, inventTrans.TransactionType?.CodeID);
            AddSqlParameter(command, "@transaction_date", SqlDbType.DateTime, inventTrans.TransactionDate);
            AddSqlParameter(command, "@customer_id", SqlDbType.Int, inventTrans.Customer?.CustomerID);
            AddSqlParameter(command, "@vendor_id", SqlDbType.Int, inventTrans.Vendor?.VendorID);
            // As in the insert, a missing InventReason is sent as null.
            AddSqlParameter(command, "@reason_id", SqlDbType.Int, inventTrans.InventReason?.CodeID);
            AddSqlParameter(command, "@description", SqlDbType.NVarChar, inventTrans.Description);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            result = Convert.ToInt32(command.Parameters["@output_id"].Value);
            return result;
        }

        /// <summary>
        /// Inserts one line under the header given by inventTransID, which is passed separately
        /// from the line model.
        /// </summary>
        public int InsertInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser)
        {
            int result = 0;

            SqlCommand command = GetSqlCommand("USP_Distribution_InsertInventTransLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, inventTransID);
            // Product is read without ?., so a line with no Product throws NullReferenceException
            // before anything is sent. The locations, lot and reason further down are optional and
            // go through as null.
            AddSqlParameter(command, "@product_id", SqlDbType.Int, inventTransLine.Product.ProductID);
            AddSqlParameter(command, "@location_from", SqlDbType.Int, inventTransLine.LocationFrom?.LocationID);
            AddSqlParameter(command, "@location_to", SqlDbType.Int, inventTransLine.LocationTo?.LocationID);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, inventTransLine.Lot?.LotID);
            AddSqlParameter(command, "@qty", SqlDbType.Decimal, inventTransLine.Qty);
            // The line carries its own reason code, separate from the header's @reason_id.
            AddSqlParameter(command, "@reason_id", SqlDbType.Int, inventTransLine.Reason?.CodeID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            result = Convert.ToInt32(command.Parameters["@output_id"].Value);
            return result;
        }

        public int UpdateInventTransLine(int inventTransID, InventTransLine inventTransLine, ILoginUser loginUser)
        {
            int result = 0;

            SqlCommand command = GetSqlCommand("USP_Distribution_UpdateInventTransLine", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, inventTransID);
            AddSqlParameter(command, "@invent_trans_line_id", SqlDbType.Int, inventTransLine.InventTransLineID);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, inventTransLine.Product.ProductID);
            AddSqlParameter(command, "@location_from", SqlDbType.Int, inventTransLine.LocationFrom?.LocationID);
            AddSqlParameter(command, "@location_to", SqlDbType.Int, inventTransLine.LocationTo?.LocationID);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, inventTransLine.Lot?.LotID);
            AddSqlParameter(command, "@qty", SqlDbType.Decimal, inventTransLine.Qty);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(command, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            result = Convert.ToInt32(command.Parameters["@output_id"].Value);
            return result;
        }

        /// <summary>
        /// Deletes by header ID and returns nothing, so any outcome is known to the caller only
        /// through exceptions raised by ExecuteNonQuery.
        /// </summary>
        public void DeleteInventTrans(int inventTransID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeleteInventTrans");
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, inventTransID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Removes a single line by its own ID. The header ID is not passed.
        /// </summary>
        public void DeleteInventTransLine(int inventTransLineID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_DeleteInventTransLine");
            AddSqlParameter(command, "@invent_trans_line_id", SqlDbType.Int, inventTransLineID);
            ExecuteNonQuery(command);
        }

        #endregion


        #region Inventory Receipts
        public DataSet GetInventoryReceiptsByFilter(uint pageNumber, uint pageRowCount, int transactionTypeID, string customerName, string vendorName, string locationFrom, string locationTo
                                            , DateTime transactionDateFrom, DateTime transactionDateTo, bool? descTransactionType, bool? descCustomerName, bool? descVendorName
                                            , bool? descTransactionDate, bool? descLocationFrom, bool? descLocationTo, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetInventoryTransByFiltersAndSortOrder", CommandType.StoredProcedure);
            // pageNumber and pageRowCount are uint but are sent as Int parameters.
            AddSqlParameter(command, "@page_number", SqlDbType.Int, /* Size */ 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, /* Size */ 4, pageRowCount);
            AddSqlParameter(command, "@transaction_type_id", SqlDbType.Int, /* Size */ 4, transactionTypeID);
            AddSqlParameter(command, "@customer_name", SqlDbType.NVarChar, /* Size */ 40, customerName);
            AddSqlParameter(command, "@vendor_name", SqlDbType.NVarChar, /* Size */ 40, vendorName);
            AddSqlParameter(command, "@location_from", SqlDbType.NVarChar, /* Size */ 40, locationFrom);
            AddSqlParameter(command, "@location_to", SqlDbType.NVarChar, /* Size */ 40, locationTo);
            // Both date bounds are always sent here, even when left at default(DateTime).
            // GetInventTransProductByFiltersAndSortOrder omits them in that case.
            AddSqlParameter(command, "@transaction_date_from", SqlDbType.DateTime, /* Size */ 40, transactionDateFrom);
            AddSqlParameter(command, "@transaction_date_to", SqlDbType.DateTime, /* Size */ 40, transactionDateTo);
            // Each bool? is passed through unchanged, so true, false and null all reach
            // AddSqlParameter for the column's sort parameter.
            AddSqlParameter(command, "@sort_by_transaction_type", SqlDbType.Bit, /* Size */ 1, descTransactionType);
            AddSqlParameter(command, "@sort_by_customer_name", SqlDbType.Bit, /* Size */ 1, descCustomerName);
            AddSqlParameter(command, "@sort_by_vendor_name", SqlDbType.Bit, /* Size */ 1, descVendorName);
            AddSqlParameter(command, "@sort_by_transaction_date", SqlDbType.Bit, /* Size */ 1, descTransactionDate);
            AddSqlParameter(command, "@sort_by_location_from", SqlDbType.Bit, /* Size */ 1, descLocationFrom);
            AddSqlParameter(command, "@sort_by_location_to", SqlDbType.Bit, /* Size */ 1, descLocationTo);
            return ExecuteDataSet(command, Array.Empty<string>());
        }

        /// <summary>
        /// Paged product-level query. It filters by product, lot number, type, customer, vendor,
        /// locations and dates, and has sort flags for each listed column plus qty and reason.
        /// </summary>
        public DataSet GetInventTransProductByFiltersAndSortOrder(uint pageNumber, uint pageRowCount, int productID, string lotNumber, int transactionTypeID, string customerName, string vendorName, int locationFromID, int locationToID
                                            , DateTime transactionDateFrom, DateTime transactionDateTo, bool? descLotNumber, bool? descTransactionType, bool? descTransactionDate, bool? descCustomerName, bool? descVendorName
                                            , bool? descLocationFrom, bool? descLocationTo, bool? descQty, bool? descReason, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // default(DateTime), 0001-01-01 00:00:00, serves as the marker for "no date given" in
            // the two checks below.
            DateTime emptyDate = new DateTime();
            SqlCommand command = GetSqlCommand("USP_Distribution_GetInventTransProductByFiltersAndSortOrder", CommandType.StoredProcedure);
            AddSqlParameter(command, "@page_number", SqlDbType.Int, /* Size */ 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, /* Size */ 4, pageRowCount);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, /* Size */ 4, productID);
            AddSqlParameter(command, "@lot_number", SqlDbType.VarChar, /* Size */ 100, lotNumber);
            AddSqlParameter(command, "@transaction_type_id", SqlDbType.Int, /* Size */ 4, transactionTypeID);
            AddSqlParameter(command, "@customer_name", SqlDbType.NVarChar, /* Size */ 40, customerName);
            AddSqlParameter(command, "@vendor_name", SqlDbType.NVarChar, /* Size */ 40, vendorName);
            AddSqlParameter(command, "@location_from", SqlDbType.NVarChar, /* Size */ 40, locationFromID);
            AddSqlParameter(command, "@location_to", SqlDbType.NVarChar, /* Size */ 40, locationToID);
            // A date bound is added only when it differs from the marker. For example, from =
            // default and to = 2 March adds only @transaction_date_to, and @transaction_date_from
            // is absent from the command altogether.
            if (transactionDateFrom.Equals(emptyDate) == false) AddSqlParameter(command, "@transaction_date_from", SqlDbType.DateTime, /* Size */ 40, transactionDateFrom);
            if (transactionDateTo.Equals(emptyDate) == false) AddSqlParameter(command, "@transaction_date_to", SqlDbType.DateTime, /* Size */ 40, transactionDateTo);
            AddSqlParameter(command, "@sort_by_lot_number", SqlDbType.Bit, /* Size */ 1, descLotNumber);
            AddSqlParameter(command, "@sort_by_transaction_type", SqlDbType.Bit, /* Size */ 1, descTransactionType);
            AddSqlParameter(command, "@sort_by_transaction_date", SqlDbType.Bit, /* Size */ 1, descTransactionDate);
            AddSqlParameter(command, "@sort_by_customer_name", SqlDbType.Bit, /* Size */ 1, descCustomerName);
            AddSqlParameter(command, "@sort_by_vendor_name", SqlDbType.Bit, /* Size */ 1, descVendorName);
            AddSqlParameter(command, "@sort_by_location_from", SqlDbType.Bit, /* Size */ 1, descLocationFrom);
            AddSqlParameter(command, "@sort_by_location_to", SqlDbType.Bit, /* Size */ 1, descLocationTo);
            AddSqlParameter(command, "@sort_by_qty", SqlDbType.Bit, /* Size */ 1, descQty);
            AddSqlParameter(command, "@sort_by_reason", SqlDbType.Bit, /* Size */ 1, descReason);
            return ExecuteDataSet(command, Array.Empty<string>());
        }

        #endregion



        /// <summary>
        /// Uses the same posting procedure as InsertInventTransForSales but sends only type, date,
        /// production order and user. The returned header ID feeds
        /// PostInventTransLineForProduction.
        /// </summary>
        public int PostInventTransForProduction(string transactionTypeName, DateTime transactionDate, int productionOrderID, int appUserID)
        {
            int result = 0;

            SqlCommand command = GetSqlCommand("USP_Distribution_PostInventTrans", CommandType.StoredProcedure);
            AddSqlParameter(command, "@transaction_type", SqlDbType.VarChar, /*size*/ 50, transactionTypeName);
            AddSqlParameter(command, "@transaction_date", SqlDbType.DateTime, transactionDate);
            AddSqlParameter(command, "@production_order_id", SqlDbType.Int, productionOrderID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, appUserID);
            AddSqlParameter(command, "@o_invent_trans_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // Same output read as the sales header: the new ID, or InvalidCastException if the
            // output is DBNull.
            result = Convert.ToInt32(command.Parameters["@o_invent_trans_id"].Value);
            return result;
        }

        /// <summary>
        /// Posts a production line through its own procedure. Both locations and the lot are
        /// nullable, and productionNegative is a nullable flag forwarded as a Bit.
        /// </summary>
        public QueryResult PostInventTransLineForProduction(int inventTransID, int productID, int? locationFromID, int? locationToID, int? lotID, double qty, int appUserID
            , bool? productionNegative)
        {
            QueryResult result = default(QueryResult);

            SqlCommand command = GetSqlCommand("USP_Distribution_PostInventTransLineForProductionOrder", CommandType.StoredProcedure);
            AddSqlParameter(command, "@invent_trans_id", SqlDbType.Int, inventTransID);
            AddSqlParameter(command, "@product_id", SqlDbType.Int, productID);
            AddSqlParameter(command, "@location_from_id", SqlDbType.Int, locationFromID);
            AddSqlParameter(command, "@location_to_id", SqlDbType.Int, locationToID);
            AddSqlParameter(command, "@lot_id", SqlDbType.Int, lotID);
            AddSqlParameter(command, "@production_negative", SqlDbType.Bit, productionNegative);
            // Unlike the sales line methods, the Decimal qty is added here without explicit size
            // arguments.
            AddSqlParameter(command, "@qty", SqlDbType.Decimal, qty);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, appUserID);
            AddSqlParameter(command, "@o_result", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // Same Int16-to-QueryResult status cast as the sales line methods.
            result = (QueryResult)(Int16)Convert.ToInt32(command.Parameters["@o_result"].Value);
            return result;
        }

        /// <summary>
        /// Returns the full DataSet rather than just its first table, so every result set the
        /// procedure yields reaches the caller.
        /// </summary>
        public DataSet GetInventTransListBySalesOrderID(int salesOrderID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_GetInventTransListBySalesOrderID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            return ExecuteDataSet(command, Array.Empty<string>());
        }

        /// <summary>
        /// Creates a lot from its number and returns the procedure's result sets as a DataSet.
        /// </summary>
        public DataSet CreateLot(string lotNumber, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Distribution_CreateLot", CommandType.StoredProcedure);
            AddSqlParameter(command, "@lot_number", SqlDbType.NVarChar, 50, lotNumber);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, appUserID);
            return ExecuteDataSet(command, Array.Empty<string>());
        }
    }
}
