using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;


namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// Contract for sales order reads, writes, attachments, invoices and statistics. The service
    /// layer takes and returns model objects and collections, while the data-access contracts
    /// beside it deal in table data.
    /// </summary>
    public interface ISalesOrderService
    {
        //------------------------------------------------------------------------------
        /// <summary>
        ///     Get SalesOrders By Filter
        /// <summary>
        /// <param name="pageNumber">Page Number</param>
        /// <param name="pageRowCount">Page Row Count</param>
        /// <param name="salesOrderNumberFilter">Sales Order Number Filter</param>
        /// <param name="customerNameFilter">Customer Name Filter</param>
        /// <param name="salesTypeFilter">Sales Type Filter</param>
        /// <param name="salesStatusFilter">Sales Status Filter</param>
        /// <param name="orderedDateFromFilter">Ordered Date From Filter</param>
        /// <param name="orderedDateToFilter">Ordered Date To Filter</param>
        /// <param name="sortByDescSalesOrderNumber">Sort By Desc Sales Order Number</param>
        /// <param name="sortByDescCustomerName">Sort By Desc Customer Name</param>
        /// <param name="sortByDescSalesType">Sort By Desc Sales Type</param>
        /// <param name="sortByDescSalesStatus">Sort By Desc Sales Status</param>
        /// <param name="sortByDescOrderedDate">Sort By Desc Ordered Date</param>
        /// <param name="numberOfTotalRows">NumberOf Total Rows</param>
        /// <param name="numberOfFilteredRows">Number Of Filtered Rows</param>        
        /// <returns>Sales Order List</returns>
        //------------------------------------------------------------------------------
       ObservableCollection<SalesOrder> GetSalesOrdersByFilter(uint pageNumber, uint pageRowCount,
                                        string salesOrderNumberFilter,
                                        string customerNameFilter,
                                        ObservableCollection<Code> salesTypeFilter,
                                        ObservableCollection<Code> salesStatusFilter,
                                        DateTime? orderedDateFromFilter, DateTime? orderedDateToFilter,
                                        bool? sortByDescSalesOrderNumber, bool? sortByDescCustomerName,
                                        bool? sortByDescSalesType, bool? sortByDescSalesStatus,
                                        bool? sortByDescOrderedDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Get SalesOrder By ID
        /// <summary>
        /// <param name="sasleOrderID">Sales Order ID</param>        
        /// <returns>SalesOrder</returns>
        //------------------------------------------------------------------------------
        SalesOrder GetSalesOrderByID(int sasleOrderID);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Add SalesOrder
        /// <summary>
        /// <param name="salesOrder">Sales Order</param>
        /// <param name="salesLineProcessAttributes">Sales Line Process Attributes</param>
        /// <param name="LoginUser">LoginUser</param>        
        /// <returns>SalesOrder ID</returns>
        //------------------------------------------------------------------------------
        int AddSalesOrder(SalesOrder salesOrder, ObservableCollection<SalesLineProcessAttribute> salesLineProcessAttributes, ILoginUser LoginUser);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Update SalesOrder
        /// <summary>
        /// <param name="salesOrder">Sales Order</param>
        /// <param name="salesLineProcessAttributes">Sales Line Process Attributes</param>
        /// <param name="loginUser">LoginUser</param>        
        /// <returns></returns>
        //------------------------------------------------------------------------------
        void UpdateSalesOrder(SalesOrder salesOrder, ObservableCollection<SalesLineProcessAttribute> salesLineProcessAttributes, ILoginUser loginUser);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Get Monthly Sales Results
        /// <summary>
        /// <param name="baseDate">Base Date</param>        
        /// <returns>Monthly Sales Results</returns>
        //------------------------------------------------------------------------------
        ObservableCollection<MonthlySalesResults> GetMonthlySalesResults(DateTime baseDate);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Delete SalesOrders
        /// <summary>
        /// <param name="sasleOrders">Sales Orders</param>        
        /// <returns>Number of Deleted Sales Orders</returns>
        //------------------------------------------------------------------------------
        int DeleteSalesOrders(ObservableCollection<SalesOrder> sasleOrders);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Delete SalesOrder
        /// <summary>
        /// <param name="sasleOrder">Sales Order</param>        
        /// <returns>Number of Deleted Sales Order</returns>
        //------------------------------------------------------------------------------
        int DeleteSalesOrder(SalesOrder sasleOrder);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Get Sales By Customer Type
        /// <summary>
        /// <param name="baseDate">Base Date</param>
        /// <param name="customerTypeID">Customer Type ID</param>        
        /// <returns>Customer Sales Results</returns>
        //------------------------------------------------------------------------------
        ObservableCollection<CustomerSalesResults> GetSalesByCustomerType(DateTime baseDate, int customerTypeID);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Add Order File
        /// <summary>
        /// <param name="salesOrderID">Sales Order ID</param>        
        /// <param name="fileAttach">File Attach</param>        
        /// <param name="loginUser">Login User</param>        
        /// <returns>true/false</returns>
        //------------------------------------------------------------------------------
        bool AddOrderFile(int salesOrderID, FileAttach fileAttach, ILoginUser loginUser);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Delete Order File
        /// <summary>
        /// <param name="salesOrderID">Sales Order ID</param>        
        /// <param name="fileAttach">File Attach</param>        
        /// <param name="loginUser">Login User</param>        
        /// <returns></returns>
        //------------------------------------------------------------------------------
        void DeleteOrderFile(int salesOrderID, FileAttach fileAttach, ILoginUser loginUser);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Get Sales Lines By ExpectedShippingDate
        /// <summary>
        /// <param name="expectedShippingDate">ExpectedShippingDate</param>   
        /// <returns>Sales Lines</returns>
        //------------------------------------------------------------------------------
        ObservableCollection<SalesLineForShipping> GetSalesLinesByExpectedShippingDate(DateTime expectedShippingDate);

        /// <summary>
        /// Paged free-text search over sales orders. Like the filtered query, it passes both row
        /// counts back by ref, so callers must supply initialised variables and read them after the
        /// call.
        /// </summary>
        ObservableCollection<SalesOrder> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        /// <summary>
        /// Cancellation returns a QueryResult rather than void or a count. Callers should check
        /// that result instead of assuming the order was cancelled.
        /// </summary>
        QueryResult CancelOrder(SalesOrder entity, ILoginUser loginUser);



        /// <summary>
        /// Collects invoiceable lines across several orders at once. The parameter is a List,
        /// unlike the ObservableCollection used elsewhere in this contract.
        /// </summary>
        ObservableCollection<SalesLineForInvoice> GetSalesLines(List<SalesOrder> salesOrders);
        /// <summary>
        /// Returns the invoices recorded against a single sales order.
        /// </summary>
        ObservableCollection<Invoice> GetInvoices(SalesOrder salesOrder);

        /// <summary>
        /// The nullable originalInvoiceID allows an invoice to be inserted with or without a link
        /// to an earlier invoice. Null means there is no such link.
        /// </summary>
        void InsertInvoice(Invoice invoice, int? originalInvoiceID, ILoginUser loginUser);
    }
}
