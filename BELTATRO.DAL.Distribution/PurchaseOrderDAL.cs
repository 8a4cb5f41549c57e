/*
 * Wraps the purchase-order stored procedures behind IPurchaseOrderDAL. Every method gets a
 * stored-procedure command from the inherited GetSqlCommand, attaches parameters with
 * AddSqlParameter, and runs it with ExecuteDataSet for reads or ExecuteNonQuery for writes. Writes
 * that report a result seed an output parameter and read it back from cmd.Parameters after the
 * command has run, converting it to int or string. Orders, contacts and lines are written by
 * separate calls. A contact or line insert needs the key of an existing order, such as the value
 * InsertPurchaseOrder returns. Contact and line updates work from the keys carried in their
 * models.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Declares no fields of its own. Each member asks GetSqlCommand for its command on every call,
    /// so an instance carries nothing from one call to the next.
    /// </summary>
    public class PurchaseOrderDAL : DALBase.DALBase, IPurchaseOrderDAL
    {
        #region "Default constructor"
        public PurchaseOrderDAL() { }
        #endregion

        #region "IPurchaseOrderDAL members"
        /// <summary>
        /// Returns one page of orders, filtered and sorted by a single procedure, as a DataSet.
        /// Text filters go as NVarChar with widths 20 and 60, the type and status filters as
        /// table-valued parameters, the date bounds as DateTime, and each sort flag as a Bit.
        /// </summary>
        public DataSet GetPurchaseOrdersByFilter(uint pageNumber, uint pageRowCount,
            string purchaseOrderNumber, string vendorName, DataTable tPTF, DataTable tPSF,
            DateTime? orderedDateFrom, DateTime? orderedDateTo,
            bool? sortByDescPurchaseOrderNumber, bool? sortByDescVendorName, bool? sortByDescPurchaseType,
            bool? sortByDescPurchaseStatus, bool? sortByDescOrderedDate,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetPurchaseOrdersByFiltersAndSortOrder", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(cmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(cmd, "@purchase_order_number", SqlDbType.NVarChar, 20, purchaseOrderNumber);
            AddSqlParameter(cmd, "@vendor_name", SqlDbType.NVarChar, 60, vendorName);
            // tPTF and tPSF are sent as table-valued parameters of the SQL table type dbo.Codes.
            // Their column layout must match that type, or the call fails when it executes.
            AddSqlParameter(cmd, "@purchase_type", SqlDbType.Structured, "dbo.Codes", tPTF, ParameterDirection.Input);
            AddSqlParameter(cmd, "@purchase_status", SqlDbType.Structured, "dbo.Codes", tPSF, ParameterDirection.Input);
            // An empty DateTime? would box to a null reference, so the ternary substitutes
            // DBNull.Value to send SQL NULL. A set value boxes to a plain DateTime.
            AddSqlParameter(cmd, "@ordered_date_from", SqlDbType.DateTime, orderedDateFrom.HasValue ? orderedDateFrom : (object)DBNull.Value);
            AddSqlParameter(cmd, "@ordered_date_to", SqlDbType.DateTime, orderedDateTo.HasValue ? orderedDateTo : (object)DBNull.Value);
            // The five sort flags map one to one onto Bit parameters whose names drop the Desc
            // part of the C# parameter names.
            AddSqlParameter(cmd, "@sort_by_purchase_order_number", SqlDbType.Bit, 1, sortByDescPurchaseOrderNumber);
            AddSqlParameter(cmd, "@sort_by_vendor_name", SqlDbType.Bit, 1, sortByDescVendorName);
            AddSqlParameter(cmd, "@sort_by_purchase_type", SqlDbType.Bit, 1, sortByDescPurchaseType);
            AddSqlParameter(cmd, "@sort_by_purchase_status", SqlDbType.Bit, 1, sortByDescPurchaseStatus);
            AddSqlParameter(cmd, "@sort_by_ordered_date", SqlDbType.Bit, 1, sortByDescOrderedDate);

            return ExecuteDataSet(cmd);
        }
        /// <summary>
        /// Returns the whole DataSet rather than one table, so callers pick the result tables they
        /// need from it.
        /// </summary>
        public DataSet GetPurchaseOrderByID(int purchaseOrderID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetPurchaseOrderByID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, 4, purchaseOrderID);
            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Asks the numbering procedure for the next number of type "PurchaseOrder" and returns it
        /// as text. The output parameter is seeded with a placeholder only so that it can be added.
        /// Its real value is read from cmd.Parameters after ExecuteNonQuery, because ADO.NET fills
        /// output parameters only once the command has run.
        /// </summary>
        public string GeneratePurchaseOrderNumber()
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GenerateNewNumber", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@number_type_name", SqlDbType.NVarChar, 50, "PurchaseOrder");
            AddSqlParameter(cmd, "@o_sequence_number", SqlDbType.NVarChar, 50, "", ParameterDirection.Output);
            ExecuteNonQuery(cmd);

            return Convert.ToString(cmd.Parameters["@o_sequence_number"].Value);
        }

        public int InsertPurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_InsertPurchaseOrder", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_number", SqlDbType.NVarChar, purchaseOrder.PurchaseOrderNumber);
            AddSqlParameter(cmd, "@vendor_id", SqlDbType.Int, purchaseOrder.Vendor.VendorID);
            AddSqlParameter(cmd, "@purchase_type_id", SqlDbType.Int, purchaseOrder.PurchaseType.CodeID);
            AddSqlParameter(cmd, "@ordered_date", SqlDbType.DateTime, purchaseOrder.OrderedDate);
            AddSqlParameter(cmd, "@payment_terms_id", SqlDbType.Int, purchaseOrder.PaymentTerms?.CodeID);
            AddSqlParameter(cmd, "@payment_method_id", SqlDbType.Int, purchaseOrder.PaymentMethod?.CodeID);
            AddSqlParameter(cmd, "@bank_name", SqlDbType.NVarChar, purchaseOrder?.BankName);
            AddSqlParameter(cmd, "@depositor", SqlDbType.NVarChar, purchaseOrder?.Depositor);
            AddSqlParameter(cmd, "@bank_account", SqlDbType.NVarChar, purchaseOrder?.BankAccount);
            AddSqlParameter(cmd, "@total_supply_price", SqlDbType.Decimal, purchaseOrder.TotalSupplyPrice);
            AddSqlParameter(cmd, "@total_vat", SqlDbType.Decimal, purchaseOrder.TotalVat);
            AddSqlParameter(cmd, "@purchase_status_id", SqlDbType.Int, purchaseOrder.PurchaseStatus.CodeID);
            AddSqlParameter(cmd, "@currency_id", SqlDbType.Int, purchaseOrder.Currency.CurrencyID);
            // This procedure takes the user as @app_user, while the update procedure takes
            // @app_user_id. Each name has to match its own procedure's parameter, so the two
            // cannot be made alike here alone.
            AddSqlParameter(cmd, "@app_user", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(cmd, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            // Convert.ToInt32 on a DBNull output throws InvalidCastException. If the procedure
            // leaves @out_id unset, this call fails instead of returning 0; the same holds for
            // every output read in this class.
            return Convert.ToInt32(cmd.Parameters["@out_id"].Value);
        }
        public int InsertPurchaseContact(int purchaseOrderID, PurchaseContact purchaseContact, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_InsertPurchaseContact", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, 4, purchaseOrderID);
            AddSqlParameter(cmd, "@contact_person_name", SqlDbType.NVarChar, 50, purchaseContact.ContactPersonName);
            AddSqlParameter(cmd, "@title", SqlDbType.NVarChar, 20, purchaseContact.Title);
            AddSqlParameter(cmd, "@phone_number", SqlDbType.NVarChar, 50, purchaseContact.PhoneNumber);
            AddSqlParameter(cmd, "@mobile_number", SqlDbType.NVarChar, 50, purchaseContact.MobileNumber);
            AddSqlParameter(cmd, "@fax_number", SqlDbType.NVarChar, 50, purchaseContact.FaxNumber);
            AddSqlParameter(cmd, "@email", SqlDbType.NVarChar, 50, purchaseContact.Email);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
            AddSqlParameter(cmd, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@out_id"].Value);
        }

        public int UpdatePurchaseContact(PurchaseContact purchaseContact, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_UpdatePurchaseContact", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_contact_id", SqlDbType.Int, 4, purchaseContact.PurchaseContactID);
            AddSqlParameter(cmd, "@contact_person_name", SqlDbType.NVarChar, 50, purchaseContact.ContactPersonName);
            AddSqlParameter(cmd, "@title", SqlDbType.NVarChar, 20, purchaseContact.Title);
            AddSqlParameter(cmd, "@phone_number", SqlDbType.NVarChar, 50, purchaseContact.PhoneNumber);
            AddSqlParameter(cmd, "@mobile_number", SqlDbType.NVarChar, 50, purchaseContact.MobileNumber);
            AddSqlParameter(cmd, "@fax_number", SqlDbType.NVarChar, 50, purchaseContact.FaxNumber);
            AddSqlParameter(cmd, "@email", SqlDbType.NVarChar, 50, purchaseContact.Email);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
            AddSqlParameter(cmd, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@out_id"].Value);
        }

        /// <summary>
        /// Deletes one contact by key and reads no output parameter, so nothing reports whether a
        /// row was removed.
        /// </summary>
        public void DeletePurchaseContact(int purchaseContactID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_DeletePurchaseContact", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_contact_id", SqlDbType.Int, 4, purchaseContactID);
            ExecuteNonQuery(cmd);
        }

        public int InsertPurchaseOrderLine(int purchaseOrderID, PurchaseOrderLine purchaseOrderLine, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_InsertPurchaseOrderLine", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, purchaseOrderID);
            AddSqlParameter(cmd, "@purchase_status_id", SqlDbType.Int, purchaseOrderLine.PurchaseStatus.CodeID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, purchaseOrderLine.Product.ProductID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, 18, purchaseOrderLine.Qty);
            AddSqlParameter(cmd, "@uom_id", SqlDbType.Int, 4, purchaseOrderLine.UOM.CodeID);
            AddSqlParameter(cmd, "@unit_price", SqlDbType.Decimal, purchaseOrderLine.UnitPrice);
            AddSqlParameter(cmd, "@currency_id", SqlDbType.Int, purchaseOrderLine.Currency.CurrencyID);
            AddSqlParameter(cmd, "@supply_price", SqlDbType.Decimal, purchaseOrderLine.SupplyPrice);
            AddSqlParameter(cmd, "@vat", SqlDbType.Decimal, purchaseOrderLine.Vat);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
            AddSqlParameter(cmd, "@out_line_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@out_line_id"].Value);
        }

        public int UpdatePurchaseOrderLine(PurchaseOrderLine purchaseOrderLine, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_UpdatePurchaseOrderLine", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_line_id", SqlDbType.Int, purchaseOrderLine.PurchaseOrderLineID);
            AddSqlParameter(cmd, "@purchase_status_id", SqlDbType.Int, purchaseOrderLine.PurchaseStatus.CodeID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, purchaseOrderLine.Product.ProductID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, 18, purchaseOrderLine.Qty);
            AddSqlParameter(cmd, "@uom_id", SqlDbType.Int, 4, purchaseOrderLine.UOM.CodeID);
            AddSqlParameter(cmd, "@unit_price", SqlDbType.Decimal, purchaseOrderLine.UnitPrice);
            AddSqlParameter(cmd, "@currency_id", SqlDbType.Int, purchaseOrderLine.Currency.CurrencyID);
            AddSqlParameter(cmd, "@supply_price", SqlDbType.Decimal, purchaseOrderLine.SupplyPrice);
            AddSqlParameter(cmd, "@vat", SqlDbType.Decimal, purchaseOrderLine.Vat);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, loginUser.AppUserID);
            AddSqlParameter(cmd, "@out_line_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@out_line_id"].Value);
        }
        /// <summary>
        /// Deletes a single line by key. Unlike DeletePurchaseOrder, it reads no result.
        /// </summary>
        public void DeletePurchaseOrderLine(int purchaseOrderLineID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_DeletePurchaseOrderLine", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_line_id", SqlDbType.Int, purchaseOrderLineID);
            ExecuteNonQuery(cmd);
        }

        public int DeletePurchaseOrder(int purchaseOrderID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_DeletePurchaseOrder", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, 4, purchaseOrderID);
            AddSqlParameter(cmd, "@out_val", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@out_val"].Value);
        }
        public int UpdatePurchaseOrder(PurchaseOrder purchaseOrder, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_UpdatePurchaseOrder", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.NVarChar, purchaseOrder.PurchaseOrderID);
            AddSqlParameter(cmd, "@purchase_order_number", SqlDbType.NVarChar, purchaseOrder.PurchaseOrderNumber);
            AddSqlParameter(cmd, "@vendor_id", SqlDbType.Int, purchaseOrder.Vendor.VendorID);
            AddSqlParameter(cmd, "@purchase_type_id", SqlDbType.Int, purchaseOrder.PurchaseType.CodeID);
            AddSqlParameter(cmd, "@ordered_date", SqlDbType.DateTime, purchaseOrder.OrderedDate);
            AddSqlParameter(cmd, "@payment_terms_id", SqlDbType.Int, purchaseOrder.PaymentTerms?.CodeID);
            AddSqlParameter(cmd, "@payment_method_id", SqlDbType.Int, purchaseOrder.PaymentMethod?.CodeID);
            AddSqlParameter(cmd, "@bank_name", SqlDbType.NVarChar, purchaseOrder?.BankName);
            AddSqlParameter(cmd, "@depositor", SqlDbType.NVarChar, purchaseOrder?.Depositor);
            AddSqlParameter(cmd, "@bank_account", SqlDbType.NVarChar, purchaseOrder?.BankAccount);
            AddSqlParameter(cmd, "@total_supply_price", SqlDbType.Decimal, purchaseOrder.TotalSupplyPrice);
            AddSqlParameter(cmd, "@total_vat", SqlDbType.Decimal, purchaseOrder.TotalVat);
            AddSqlParameter(cmd, "@purchase_status_id", SqlDbType.Int, purchaseOrder.PurchaseStatus.CodeID);
            AddSqlParameter(cmd, "@currency_id", SqlDbType.Int, purchaseOrder.Currency.CurrencyID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(cmd, "@out_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);


            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@out_id"].Value);

        }
        #endregion
    }
}
