/*
 * Declares data access for sales orders. It covers paged filtered lists, order reads, and insert,
 * update and delete for orders, contacts, shipping infos and lines. It also covers order files,
 * cancellation, invoices and date-based sales reads. Writes take flat columns and an appUserID;
 * child inserts take the parent salesOrderID, while contact, shipping info and line deletes take
 * only their ID. Reads return DataSet objects, and CancelOrder returns a QueryResult.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Models;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface ISalesOrderDAL
    {
        /// <summary>
        /// Sales type and status filters are the DataTables tSTF and tSSF, and the date range ends
        /// are nullable. Totals return through the two ref counters.
        /// </summary>
        DataSet GetSalesOrdersByFilter(uint pageNumber, uint pageRowCount,
            String salesOrderNumberFilter, String customerNameFilter, DataTable tSTF,
            DataTable tSSF, DateTime? orderedDateFromFilter, DateTime? orderedDateToFilter,
            bool? sortByDescSalesOrderNumber, bool? sortByDescCustomerName, bool? sortByDescSalesType,
            bool? sortByDescSalesStatus, bool? sortByDescOrderedDate,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        DataSet GetSalesOrderByID(int salesOrderID);

        int DeleteSalesOrder(int salesOrderID);

        /// <summary>
        /// The order number is an argument here, not produced by this call;
        /// GenerateSalesOrderNumber is declared separately. OriginalOrderID, CancelReasonID, the
        /// payment IDs, deliveryMethodID and the two dates may be null. The method returns an int.
        /// </summary>
        int InsertSalesOrder(String salesOrderNumber, String customerOrderNumber, int? OriginalOrderID, int customerID, DateTime orderedDate, DateTime? requestedDeliveryDate, int SalesTypeID, int SalesStatusID,
                           int? CancelReasonID, int? PaymentTermsID, int? PaymentMethodID, double totalPrice, double totalTax,
                           int currencyID, bool taxable, int? deliveryMethodID, DateTime? shippingExpectedDate,
                           int appUserID);

        /// <summary>
        /// Contact and shipping info inserts take the parent salesOrderID and return an int; their
        /// updates take the child ID instead.
        /// </summary>
        int InsertSalesContact(int salesOrderID, String contactPersonName, String title, String phoneNumber, String mobileNumber, String faxNumber, String email, int appUserID);

        void UpdateSalesContact(int salesContactID, String contactPersonName, String title, String phoneNumber, String mobileNumber, String faxNumber, String email, int appUserID);

        void DeleteSalesContact(int salesContactID);

        int InsertShippingInfo(int salesOrderID, String consigneeName, String postalCode, String shippingAddress, String phoneNumber, String shippingInstruction, int appUserID);

        void UpdateShippingInfo(int shippingInfoID, String consigneeName, String postalCode, String shippingAddress, String phoneNumber, String shippingInstruction, int appUserID);

        void DeleteShippingInfo(int shippingInfoID);

        /// <summary>
        /// Each line carries its own status, currency, tax and invoice status. shippingInfoID and
        /// expectedShippingDate are nullable.
        /// </summary>
        int InsertSalesLine(int salesOrderID,int SalesStatusID, int productID, int ItemTypeID, double qty, int UOMID, double backOrderQty, double unitPrice, int currencyID, double totalTax, double totalPrice,
                      int? shippingInfoID, int invoiceStatusID, DateTime? expectedShippingDate, int appUserID);

        void UpdateSalesLine(int salesLineID, int SalesStatusID, int productID, int ItemTypeID, double qty, int UOMID, double backOrderQty, double unitPrice, int currencyID, double totalTax, double totalPrice, int? shippingInfoID,
                      int invoiceStatusID, DateTime? expectedShippingDate, int appUserID);

        void DeleteSalesLine(int salesLineID);

        /// <summary>
        /// Takes the same column list as InsertSalesOrder, preceded by salesOrderID, and returns
        /// nothing.
        /// </summary>
        void UpdateSalesOrder(int salesOrderID, String salesOrderNumber, String customerOrderNumber, int? OriginalOrderID, int customerID, DateTime orderedDate, DateTime? requestedDeliveryDate, int SalesTypeID, int SalesStatusID,
                           int? CancelReasonID, int? PaymentTermsID, int? PaymentMethodID, double totalPrice, double totalTax,
                           int currencyID, bool taxable, int? deliveryMethodID, DateTime? shippingExpectedDate,
                           int appUserID);

        string GenerateSalesOrderNumber();

        /// <summary>
        /// Both the insert and the delete of an order file take the salesOrderID together with the
        /// FileAttach.
        /// </summary>
        int InsertOrderFile(int salesOrderID, FileAttach fileAttach, int appUserID);

        void DeleteOrderFile(int salesOrderID, FileAttach fileAttach, int appUserID);

        /// <summary>
        /// Paged by pageNumber and pageRowCount but with no ref row counters.
        /// </summary>
        DataSet GetCustomersBySearchText(uint pageNumber, uint pageRowCount, string searchText);

        QueryResult CancelOrder(int salesOrderID, int appUserID);

        /// <summary>
        /// Takes a single string, not an ID.
        /// </summary>
        DataSet GetSalesLines(string salesOrderString);

        /// <summary>
        /// No sales order or sales line ID is among the arguments; UpdateSalesLineForInvoice and
        /// UpdateSalesOrderForInvoice take the invoice type as a string. reasonForModificationID is
        /// the only nullable ID.
        /// </summary>
        int InsertInvoice(int invoiceTypeID, int customerID, int currencyID, string documentNumber, string confirmNumber, int? reasonForModificationID,
            DateTime issuedDate, double totalPrice, double totalTax, double totalAmount, int appUserID);

        /// <summary>
        /// Takes the invoiceID together with the sales line; inventTransLineID may be null.
        /// </summary>
        void UpdateSalesLineForInvoice(int invoiceID, int salesLineID, int? inventTransLineID, int salesStatusID, string invoiceType, int invoiceStatusID, int appUserID);

        void UpdateSalesOrderForInvoice(int salesOrderID, int salesStatusID, string invoiceType, int appUserID);

        DataSet GetInvoices(int salesOrderID);

        /// <summary>
        /// originalInvoiceID is nullable.
        /// </summary>
        void UpdateOriginalInvoiceCancelled(int? originalInvoiceID, int appUserID);

        /// <summary>
        /// The three report reads each take a date; GetSalesByCustomerType also takes a
        /// customerTypeID.
        /// </summary>
        DataSet GetSalesLinesByExpectedShippingDate(DateTime expectedShippingDate);

        DataSet GetMonthlySalesResults(DateTime baseDate);

        DataSet GetSalesByCustomerType(DateTime baseDate, int customerTypeID);
    }
}
