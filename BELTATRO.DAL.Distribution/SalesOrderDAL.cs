/*
 * Maps sales-order, sales-line, contact, shipping, attachment, invoice and sales-report operations
 * onto SQL Server stored procedures, one procedure per method. Every method builds a
 * stored-procedure command with the inherited GetSqlCommand, binds named parameters with
 * AddSqlParameter, then runs it. Queries return the procedure's DataSet through ExecuteDataSet;
 * writes run ExecuteNonQuery and, where a key or status comes back, read an output parameter after
 * execution. The class keeps no state of its own; the only shared value it reads is the static
 * Core.Codes.Culture.culture, which two paged queries pass on. Child rows are tied to parents by
 * IDs: the contact, shipping-info, line and attachment inserts take a sales order ID of the kind
 * InsertSalesOrder returns, and the line-level invoice update takes an invoice ID of the kind
 * InsertInvoice returns.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Implements ISalesOrderDAL on top of DALBase.DALBase, whose GetSqlCommand, AddSqlParameter,
    /// ExecuteNonQuery and ExecuteDataSet helpers every method here calls unqualified.
    /// </summary>
    public class SalesOrderDAL : DALBase.DALBase, ISalesOrderDAL
    {
        /// <summary>
        /// Returns one page of sales orders matching text, code-list and date-range filters,
        /// ordered according to the sort flags. pageNumber and pageRowCount are uint in C# but are
        /// declared as Int parameters, so only values up to int.MaxValue (2,147,483,647) fit the
        /// declared type.
        /// </summary>
        public DataSet GetSalesOrdersByFilter (uint pageNumber, uint pageRowCount,String salesOrderNumberFilter, String customerNameFilter, DataTable tSTF, DataTable tSSF, DateTime? orderedDateFromFilter, DateTime? orderedDateToFilter, bool? sortByDescSalesOrderNumber, bool? sortByDescCustomerName, bool? sortByDescSalesType, bool? sortByDescSalesStatus, bool? sortByDescOrderedDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // With CommandType.StoredProcedure, SqlClient binds parameters by name, not by
            // position, so each name below must match the procedure's parameter name exactly,
            // while the order of the AddSqlParameter calls does not matter.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetSalesOrdersByFiltersAndSortOrder", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            // The NVarChar sizes 20 and 60 are the declared lengths of the two text filters and
            // should match the procedure's parameter definitions.
            AddSqlParameter(sqlCommand, "@sales_order_number_filter", SqlDbType.NVarChar, 20, salesOrderNumberFilter);
            AddSqlParameter(sqlCommand, "@customer_name_filter", SqlDbType.NVarChar, 60, customerNameFilter);
            // tSTF and tSSF go out as table-valued parameters of the user-defined table type
            // dbo.Codes, so each DataTable's columns must line up, by position and type, with that
            // type's definition in the database.
            AddSqlParameter(sqlCommand, "@sales_type_filter", SqlDbType.Structured, "dbo.Codes", tSTF);
            AddSqlParameter(sqlCommand, "@sales_status_filter", SqlDbType.Structured, "dbo.Codes", tSSF);
            // A missing date is turned into DBNull.Value here, so an open-ended range (only a
            // start, only an end, or neither) reaches the procedure as SQL NULL for the missing
            // bound.
            AddSqlParameter(sqlCommand, "@ordered_date_from_filter", SqlDbType.DateTime, (orderedDateFromFilter == null) ? (object)DBNull.Value : (object)orderedDateFromFilter);
            AddSqlParameter(sqlCommand, "@ordered_date_to_filter", SqlDbType.DateTime, (orderedDateToFilter == null) ? (object)DBNull.Value : (object)orderedDateToFilter);
            // Each bool? sort flag is bound to a Bit parameter unchanged; how a true, false or
            // null flag affects ordering, and which flag takes precedence when several are set, is
            // decided by the procedure, since nothing here interprets them.
            AddSqlParameter(sqlCommand, "@sort_by_sales_order_number", SqlDbType.Bit, 1, sortByDescSalesOrderNumber);
            AddSqlParameter(sqlCommand, "@sort_by_customer_name", SqlDbType.Bit, 1, sortByDescCustomerName);
            AddSqlParameter(sqlCommand, "@sort_by_sales_type", SqlDbType.Bit, 1, sortByDescSalesType);
            AddSqlParameter(sqlCommand, "@sort_by_sales_status", SqlDbType.Bit, 1, sortByDescSalesStatus);
            AddSqlParameter(sqlCommand, "@sort_by_ordered_date", SqlDbType.Bit, 1, sortByDescOrderedDate);
            // Reads the static Core.Codes.Culture.culture at call time, so the same call can
            // return differently localized results if that shared value changes; NVarChar(5) is
            // enough for a tag such as en-US.
            AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 5, Core.Codes.Culture.culture);
            // The DataSet is handed back exactly as the procedure produced it, with no reshaping
            // or paging done in C#.
            return ExecuteDataSet (sqlCommand);
        }

        public DataSet GetSalesOrderByID(int salesOrderID)
        {
            // Loads one sales order by key; any related rows arrive as whatever further tables the
            // procedure returns in the same DataSet.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetSalesOrderByID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id_input", SqlDbType.Int, 4, salesOrderID);
            return ExecuteDataSet(sqlCommand);
        }
        
        public int DeleteSalesOrder(int salesOrderID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_DeleteSalesOrder", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            // Output parameter seeded with 0; its Value is read only after ExecuteNonQuery,
            // because SqlClient fills output parameters once the command has completed.
            AddSqlParameter(sqlCommand, "@out_val", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            // Convert.ToInt32 unboxes the output value; if the procedure leaves it NULL, the value
            // is DBNull and the conversion throws InvalidCastException instead of yielding 0.
            return Convert.ToInt32(sqlCommand.Parameters["@out_val"].Value);
        }

        public int InsertOrderFile(int salesOrderID, FileAttach fileAttach, int appUserID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_InsertFileAttach", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@reference_id", SqlDbType.Int, salesOrderID);
            // The literal table name, together with @reference_id set to salesOrderID, is the pair
            // that ties this attachment row to the sales order.
            AddSqlParameter(sqlCommand, "@reference_table", SqlDbType.NVarChar, "SalesOrder");
            // The null-conditional ?. yields a null int? when FileAttachType is unset instead of
            // throwing; fileAttach itself must not be null, because its members are read here
            // without a check.
            AddSqlParameter(sqlCommand, "@file_attach_type_id", SqlDbType.Int, fileAttach.FileAttachType?.CodeID);
            AddSqlParameter(sqlCommand, "@file_path", SqlDbType.NVarChar, fileAttach.FilePath);
            AddSqlParameter(sqlCommand, "@file_name", SqlDbType.NVarChar, fileAttach.FileName);
            AddSqlParameter(sqlCommand, "@extension", SqlDbType.NVarChar, fileAttach.Extension);
            AddSqlParameter(sqlCommand, "@file_size", SqlDbType.Decimal, fileAttach.FileSize);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@out_file_attach_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@out_file_attach_id"].Value);
        }

        public void DeleteOrderFile(int salesOrderID, FileAttach fileAttach, int appUserID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_DeleteFileAttach", CommandType.StoredProcedure);
            // The attachment row is addressed by fileAttach.FileAttachID, the kind of value
            // InsertOrderFile returns.
            AddSqlParameter(sqlCommand, "@file_attach_id", SqlDbType.Int, fileAttach.FileAttachID);
            ExecuteNonQuery(sqlCommand);
        }
      
        public int InsertSalesOrder(String salesOrderNumber, String customerOrderNumber, int? originalOrderID, int customerID, DateTime orderedDate, DateTime? requestedDeliveryDate, int SalesTypeID, int SalesStatusID, int? CancelReasonID, int? PaymentTermsID, int? PaymentMethodID, double totalPrice, double totalTax, int currencyID, bool taxable, int? deliveryMethodID, DateTime? shippingExpectedDate, int appUserID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_InsertSalesOrder", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_number", SqlDbType.NVarChar, 50, salesOrderNumber);
            AddSqlParameter(sqlCommand, "@customer_order_number", SqlDbType.NVarChar, 50, customerOrderNumber);
            AddSqlParameter(sqlCommand, "@original_order_id", SqlDbType.Int, 4, originalOrderID);
            AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, 4, customerID);
            AddSqlParameter(sqlCommand, "@ordered_date", SqlDbType.DateTime, orderedDate);
            AddSqlParameter(sqlCommand, "@requested_delivery_date", SqlDbType.DateTime, requestedDeliveryDate);
            AddSqlParameter(sqlCommand, "@sales_type_id", SqlDbType.Int, 4, SalesTypeID);
            AddSqlParameter(sqlCommand, "@sales_status_id", SqlDbType.Int, 4, SalesStatusID);
            AddSqlParameter(sqlCommand, "@cancel_reason_id", SqlDbType.Int, 4, CancelReasonID);
            AddSqlParameter(sqlCommand, "@payment_terms_id", SqlDbType.Int, 4, PaymentTermsID);
            AddSqlParameter(sqlCommand, "@payment_method_id", SqlDbType.Int, 4, PaymentMethodID);
            AddSqlParameter(sqlCommand, "@taxable", SqlDbType.Bit, 1, taxable);
            // Money values arrive as C# double but are declared Decimal with precision 18 and
            // scale 4, which allows at most 14 digits before the point and 4 after; 1234.56789,
            // for example, has one more decimal place than the parameter holds.
            AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, 18, 4, totalPrice, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@total_tax", SqlDbType.Decimal, 18, 4, totalTax, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, 4, currencyID);
            AddSqlParameter(sqlCommand, "@delivery_method_id", SqlDbType.Int, 4, deliveryMethodID);
            AddSqlParameter(sqlCommand, "@expected_shipping_date", SqlDbType.DateTime, shippingExpectedDate);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The new order key comes back only through this output parameter, read after
            // execution below.
            AddSqlParameter(sqlCommand, "@o_sales_order_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@o_sales_order_id"].Value);
        }

        /// <summary>
        /// Adds a contact person to an existing order and returns the new contact ID, which is the
        /// salesContactID that UpdateSalesContact and DeleteSalesContact take.
        /// </summary>
        public int InsertSalesContact(int salesOrderID, String contactPersonName, String title, String phoneNumber, String mobileNumber, String faxNumber, String email, int appUserID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_InsertSalesContact", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(sqlCommand, "@contact_person_name", SqlDbType.NVarChar, 50, contactPersonName);
            // Title is limited to 20 characters and the other contact fields to 50;
            // UpdateSalesContact repeats these sizes, so a change must be made in both methods.
            AddSqlParameter(sqlCommand, "@title", SqlDbType.NVarChar, 20, title);
            AddSqlParameter(sqlCommand, "@phone_number", SqlDbType.NVarChar, 50, phoneNumber);
            AddSqlParameter(sqlCommand, "@mobile_number", SqlDbType.NVarChar, 50, mobileNumber);
            AddSqlParameter(sqlCommand, "@fax_number", SqlDbType.NVarChar, 50, faxNumber);
            AddSqlParameter(sqlCommand, "@email", SqlDbType.NVarChar, 50, email);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@o_sales_contact_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@o_sales_contact_id"].Value);
        }

        public void UpdateSalesContact(int salesContactID, String contactPersonName, String title, String phoneNumber, String mobileNumber, String faxNumber, String email, int appUserID)
        {
            // Updates by contact key only; no order ID is sent, so this method cannot move a
            // contact to a different order.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateSalesContact", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_contact_id", SqlDbType.Int, 4, salesContactID);
            AddSqlParameter(sqlCommand, "@contact_person_name", SqlDbType.NVarChar, 50, contactPersonName);
            AddSqlParameter(sqlCommand, "@title", SqlDbType.NVarChar, 20, title);
            AddSqlParameter(sqlCommand, "@phone_number", SqlDbType.NVarChar, 50, phoneNumber);
            AddSqlParameter(sqlCommand, "@mobile_number", SqlDbType.NVarChar, 50, mobileNumber);
            AddSqlParameter(sqlCommand, "@fax_number", SqlDbType.NVarChar, 50, faxNumber);
            AddSqlParameter(sqlCommand, "@email", SqlDbType.NVarChar, 50, email);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public void DeleteSalesContact(int salesContactID)
        {
            // Removes a single contact by its key, leaving the order and its other contacts to the
            // procedure.
            var sqlCommand = GetSqlCommand("USP_Distribution_DeleteSalesContact", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_contact_id", SqlDbType.Int, 4, salesContactID);
            ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Adds a shipping destination to an order and returns its ID, which can then be passed as
        /// shippingInfoID to InsertSalesLine or UpdateSalesLine to point lines at this destination.
        /// </summary>
        public int InsertShippingInfo(int salesOrderID, String consigneeName, String postalCode, String shippingAddress, String phoneNumber, String shippingInstruction, int appUserID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_InsertShippingInfo", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(sqlCommand, "@consignee_name", SqlDbType.NVarChar, 50, consigneeName);
            AddSqlParameter(sqlCommand, "@postal_code", SqlDbType.NVarChar, 20, postalCode);
            AddSqlParameter(sqlCommand, "@shipping_address", SqlDbType.NVarChar, 200, shippingAddress);
            // The phone number here is NVarChar(20), narrower than the 50 used for contact phone
            // numbers, so a value of 21 to 50 characters fits a contact record but not a shipping
            // record.
            AddSqlParameter(sqlCommand, "@phone_number", SqlDbType.NVarChar, 20, phoneNumber);
            // Free-text instructions are allowed up to 1000 characters, the widest text parameter
            // in the shipping procedures.
            AddSqlParameter(sqlCommand, "@shipping_instruction", SqlDbType.NVarChar, 1000, shippingInstruction);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@o_shipping_info_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@o_shipping_info_id"].Value);
        }

        public void UpdateShippingInfo(int shippingInfoID, String consigneeName, String postalCode, String shippingAddress, String phoneNumber, String shippingInstruction, int appUserID)
        {
            // Rewrites the shipping fields of one destination by key, with the same sizes as
            // InsertShippingInfo; the owning order is not sent.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateShippingInfo", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@shipping_info_id", SqlDbType.Int, 4, shippingInfoID);
            AddSqlParameter(sqlCommand, "@consignee_name", SqlDbType.NVarChar, 50, consigneeName);
            AddSqlParameter(sqlCommand, "@postal_code", SqlDbType.NVarChar, 20, postalCode);
            AddSqlParameter(sqlCommand, "@shipping_address", SqlDbType.NVarChar, 200, shippingAddress);
            AddSqlParameter(sqlCommand, "@phone_number", SqlDbType.NVarChar, 20, phoneNumber);
            AddSqlParameter(sqlCommand, "@shipping_instruction", SqlDbType.NVarChar, 1000, shippingInstruction);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public void DeleteShippingInfo(int shippingInfoID)
        {
            // Deletes one shipping destination by key.
            var sqlCommand = GetSqlCommand("USP_Distribution_DeleteShippingInfo", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@shipping_info_id", SqlDbType.Int, 4, shippingInfoID);
            ExecuteNonQuery(sqlCommand);
        }

        public int InsertSalesLine(int salesOrderID, int SalesStatusID, int productID, int ItemTypeID, double qty, int UOMID, double backOrderQty, double unitPrice, int currencyID, double totalTax, double totalPrice, int? shippingInfoID, int invoiceStatusID, DateTime? expectedShippingDate, int appUserID)
        {
            var sqlCommand = GetSqlCommand("USP_Distribution_InsertSalesLine", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(sqlCommand, "@sales_status_id", SqlDbType.Int, 4, SalesStatusID);
            AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(sqlCommand, "@item_type_id", SqlDbType.Int, 4, ItemTypeID);
            // Quantities use the same Decimal(18, 4) declaration as the money fields, so
            // fractional quantities down to four decimal places are representable.
            AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@uom_id", SqlDbType.Int, 4, UOMID);
            AddSqlParameter(sqlCommand, "@back_order_qty", SqlDbType.Decimal, 18, 4, backOrderQty, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@unit_price", SqlDbType.Decimal, 18, 4, unitPrice, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, 4, currencyID);
            AddSqlParameter(sqlCommand, "@total_tax", SqlDbType.Decimal, 18, 4, totalTax, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, 18, 4, totalPrice, ParameterDirection.Input);
            // shippingInfoID is int?, so a line can be stored without a shipping destination.
            AddSqlParameter(sqlCommand, "@shipping_info_id", SqlDbType.Int, 4, shippingInfoID);
            AddSqlParameter(sqlCommand, "@invoice_status_id", SqlDbType.Int, 4, invoiceStatusID);
            AddSqlParameter(sqlCommand, "@expected_shipping_date", SqlDbType.DateTime, expectedShippingDate);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@o_sales_line_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@o_sales_line_id"].Value);
        }

        public void UpdateSalesLine(int salesLineID, int SalesStatusID, int productID, int ItemTypeID, double qty, int UOMID, double backOrderQty, double unitPrice, int currencyID, double totalTax, double totalPrice, int? shippingInfoID, int invoiceStatusID, DateTime? expectedShippingDate, int appUserID)
        {
            // Changes a line by its key with the same field set as InsertSalesLine; salesOrderID
            // is not sent, so a line stays on its original order.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateSalesLine", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(sqlCommand, "@sales_status_id", SqlDbType.Int, 4, SalesStatusID);
            AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(sqlCommand, "@item_type_id", SqlDbType.Int, 4, ItemTypeID);
            AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@uom_id", SqlDbType.Int, 4, UOMID);
            AddSqlParameter(sqlCommand, "@back_order_qty", SqlDbType.Decimal, 18, 4, backOrderQty, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@unit_price", SqlDbType.Decimal, 18, 4, unitPrice, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, 4, currencyID);
            AddSqlParameter(sqlCommand, "@total_tax", SqlDbType.Decimal, 18, 4, totalTax, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, 18, 4, totalPrice, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@invoice_status_id", SqlDbType.Int, 4, invoiceStatusID);
            AddSqlParameter(sqlCommand, "@expected_shipping_date", SqlDbType.DateTime, expectedShippingDate);
            // Parameter order differs from InsertSalesLine (invoice status and date come before
            // shipping info); this has no effect because stored-procedure parameters are matched
            // by name.
            AddSqlParameter(sqlCommand, "@shipping_info_id", SqlDbType.Int, 4, shippingInfoID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public void DeleteSalesLine(int salesLineID)
        {
            // Deletes one line by key; any effect on the order's totals is left to the procedure,
            // since nothing is recalculated here.
            var sqlCommand = GetSqlCommand("USP_Distribution_DeleteSalesLine", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            ExecuteNonQuery(sqlCommand);
        }

        public void UpdateSalesOrder(int salesOrderID, String salesOrderNumber, String customerOrderNumber, int? originalOrderID, int customerID, DateTime orderedDate, DateTime? requestedDeliveryDate, int SalesTypeID,int SalesStatusID, int? CancelReasonID, int? PaymentTermsID, int? PaymentMethodID, double totalPrice, double totalTax, int currencyID, bool taxable, int? deliveryMethodID, DateTime? shippingExpectedDate, int appUserID)
        {
            // Every header field is a required argument, so there is no partial-update form: a
            // caller changing one field must still pass values for all of the others.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateSalesOrder", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(sqlCommand, "@sales_order_number", SqlDbType.NVarChar, 50, salesOrderNumber);
            AddSqlParameter(sqlCommand, "@customer_order_number", SqlDbType.NVarChar, 50, customerOrderNumber);
            AddSqlParameter(sqlCommand, "@original_order_id", SqlDbType.Int, 4, originalOrderID);
            AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, 4, customerID);
            AddSqlParameter(sqlCommand, "@ordered_date", SqlDbType.DateTime, orderedDate);
            AddSqlParameter(sqlCommand, "@requested_delivery_date", SqlDbType.DateTime, requestedDeliveryDate);
            AddSqlParameter(sqlCommand, "@sales_type_id", SqlDbType.Int, 4, SalesTypeID);
            AddSqlParameter(sqlCommand, "@sales_status_id", SqlDbType.Int, 4, SalesStatusID);
            AddSqlParameter(sqlCommand, "@cancel_reason_id", SqlDbType.Int, 4, CancelReasonID);
            AddSqlParameter(sqlCommand, "@payment_terms_id", SqlDbType.Int, 4, PaymentTermsID);
            AddSqlParameter(sqlCommand, "@payment_method_id", SqlDbType.Int, 4, PaymentMethodID);
            AddSqlParameter(sqlCommand, "@taxable", SqlDbType.Bit, 1, taxable);
            AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, 18, 4, totalPrice, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@total_tax", SqlDbType.Decimal, 18, 4, totalTax, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, 4, currencyID);
            AddSqlParameter(sqlCommand, "@delivery_method_id", SqlDbType.Int, 4, deliveryMethodID);
            AddSqlParameter(sqlCommand, "@expected_shipping_date", SqlDbType.DateTime, shippingExpectedDate);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public String GenerateSalesOrderNumber()
        {
            // Requests the next number of the SalesOrder type from the numbering procedure and
            // returns it as text.
            var sqlCommand = GetSqlCommand("USP_Distribution_GenerateNewNumber", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@number_type_name", SqlDbType.NVarChar, 50, "SalesOrder");
            // String output parameters need an explicit size, otherwise SqlClient rejects them; 50
            // matches the NVarChar(50) @sales_order_number in InsertSalesOrder, so a generated
            // number fits that parameter.
            AddSqlParameter(sqlCommand, "@o_sequence_number", SqlDbType.NVarChar, 50,"", ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToString(sqlCommand.Parameters["@o_sequence_number"].Value); ;
        }

        public DataSet GetCustomersBySearchText(uint pageNumber, uint pageRowCount, String searchText)
        {
            // Runs the sales-order text-search procedure and returns one page of its results,
            // using the same page arguments and culture value as GetSalesOrdersByFilter.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetSalesOrdersBySearchText", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(sqlCommand, "@search_text", SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 5, Core.Codes.Culture.culture);
            return ExecuteDataSet(sqlCommand);
        }


        public QueryResult CancelOrder(int salesOrderID, int appUserID)
        {
            // Cancels an order on behalf of appUserID and maps the procedure's integer result onto
            // QueryResult.
            var sqlCommand = GetSqlCommand("USP_Distribution_CancelSalesOrder", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, salesOrderID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, appUserID);
            AddSqlParameter(sqlCommand, "@o_result", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            // Convert.ToInt16 narrows the Int output to short before the enum cast, so a result
            // outside −32,768 to 32,767 throws OverflowException; the enum cast itself does not
            // check that the number is a defined member, so an unexpected code such as 99 comes
            // back as (QueryResult)99.
            return (QueryResult)Convert.ToInt16(sqlCommand.Parameters["@o_result"].Value);

        }
      
        public DataSet GetSalesLines(String salesOrderString)
        {
            // salesOrderString is sent as one NVarChar(1000) value, and the procedure alone
            // decides how it is split; this differs from GetSalesOrdersByFilter, which sends code
            // lists as dbo.Codes tables.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetSalesLinesBySalesOrderIDs", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_string", SqlDbType.NVarChar, 1000, salesOrderString);
            return ExecuteDataSet(sqlCommand);
        }

        public int InsertInvoice(int invoiceTypeID, int customerID, int currencyID, String documentNumber, String confirmNumber, int? reasonForModificationID, DateTime issuedDate, double totalPrice, double totalTax, double totalAmount, int appUserID)
        {
            // Creates an invoice header and returns its ID from @o_invoice_id, the invoiceID that
            // UpdateSalesLineForInvoice takes. totalAmount is sent separately and is not derived
            // from totalPrice and totalTax here.
            var sqlCommand = GetSqlCommand("USP_Distribution_InsertInvoice", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@invoice_type_id", SqlDbType.Int, invoiceTypeID);
            AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, customerID);
            AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, currencyID);
            AddSqlParameter(sqlCommand, "@document_number", SqlDbType.NVarChar, 50, documentNumber);
            AddSqlParameter(sqlCommand, "@confirm_number", SqlDbType.NVarChar, 50, confirmNumber);
            // reasonForModificationID is int?, so an invoice that does not modify another can be
            // stored without one.
            AddSqlParameter(sqlCommand, "@reason_for_modification_id", SqlDbType.Int, reasonForModificationID);
            AddSqlParameter(sqlCommand, "@issued_date", SqlDbType.DateTime, issuedDate);
            AddSqlParameter(sqlCommand, "@total_price", SqlDbType.Decimal, 18, 4, totalPrice, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@total_tax", SqlDbType.Decimal, 18, 4, totalTax, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@total_amount", SqlDbType.Decimal, 18, 4, totalAmount, ParameterDirection.Input);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, appUserID);
            AddSqlParameter(sqlCommand, "@o_invoice_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            return Convert.ToInt32(sqlCommand.Parameters["@o_invoice_id"].Value);
        }

        public void UpdateSalesLineForInvoice(int invoiceID, int salesLineID, int? inventTransLineID, int salesStatusID, String invoiceType, int invoiceStatusID, int appUserID)
        {
            // Ties one sales line to an invoice and sets the line's sales and invoice statuses;
            // inventTransLineID is optional, and the accepted invoiceType strings are defined by
            // the procedure.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateSalesLineForInvoice", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@invoice_id", SqlDbType.Int, 4, invoiceID);
            AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(sqlCommand, "@invent_trans_line_id", SqlDbType.Int, 4, inventTransLineID);
            AddSqlParameter(sqlCommand, "@sales_status_id", SqlDbType.Int, 4, salesStatusID);
            AddSqlParameter(sqlCommand, "@invoice_type", SqlDbType.NVarChar, 50, invoiceType);
            AddSqlParameter(sqlCommand, "@invoice_status_id", SqlDbType.Int, 4, invoiceStatusID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }
        public void UpdateSalesOrderForInvoice(int salesOrderID, int salesStatusID, String invoiceType, int appUserID)
        {
            // The order-level counterpart to the line update: sets the order's status for an
            // invoice type, with no invoice ID passed.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateSalesOrderForInvoice", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(sqlCommand, "@sales_status_id", SqlDbType.Int, 4, salesStatusID);
            AddSqlParameter(sqlCommand, "@invoice_type", SqlDbType.NVarChar, 50, invoiceType);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        
        public DataSet GetInvoices(int salesOrderID)
        {
            // Returns the invoices for one sales order; a single Int ID is the only parameter
            // sent.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetInvoicesBySalesOrderIDs", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            return ExecuteDataSet(sqlCommand);
        }


        public void UpdateOriginalInvoiceCancelled(int? originalInvoiceID, int appUserID)
        {
            // Marks the invoice given by originalInvoiceID as cancelled; the int? ID is passed
            // through as given.
            var sqlCommand = GetSqlCommand("USP_Distribution_UpdateOriginalInvoiceCancelled", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@invoice_id", SqlDbType.Int, 4, originalInvoiceID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public DataSet GetSalesLinesByExpectedShippingDate(DateTime expectedShippingDate)
        {
            // The full DateTime, including any time of day, is sent; whether the procedure matches
            // on the exact value or only the date part decides whether the time component matters.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetSalesLinesByExpectedShippingDate", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@expected_shipping_date", SqlDbType.DateTime, expectedShippingDate);
            return ExecuteDataSet(sqlCommand);
        }

        //이번 달까지 해당 제품의 매출금액
        public DataSet GetMonthlySalesResults(DateTime baseDate)
        {
            // The reporting window is worked out by the procedure from @base_date; the value is
            // sent as given, with nothing truncated or adjusted here.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetMonthlySalesResults", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@base_date", SqlDbType.DateTime, baseDate);
            return ExecuteDataSet(sqlCommand);
        }

        //고객사 종류별로 매출금액
        public DataSet GetSalesByCustomerType(DateTime baseDate,int customerTypeID)
        {
            // Uses the same base-date input as GetMonthlySalesResults, limited to the customer
            // type given by customerTypeID.
            var sqlCommand = GetSqlCommand("USP_Distribution_GetSalesByCustomerType", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@base_date", SqlDbType.DateTime, baseDate);
            AddSqlParameter(sqlCommand, "@customer_type_id", SqlDbType.Int,4,customerTypeID);
            return ExecuteDataSet(sqlCommand);
        }


    }
}
