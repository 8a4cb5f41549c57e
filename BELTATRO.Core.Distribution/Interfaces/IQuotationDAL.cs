/*
 * Declares data access for quotations and their lines. It covers a paged filtered list, a by-ID
 * read, and insert, update and delete, with writes taking Quotation or QuotationLine objects and
 * the acting ILoginUser. It also declares a material price lookup and a quotation record lookup by
 * customer and material type.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IQuotationDAL
    {
        /// <summary>
        /// The quotationID filter is a String here, currencyID is nullable, and the statuses arrive
        /// as a DataTable. Totals return through the two ref counters.
        /// </summary>
        DataSet GetQuotationsByFilter(uint pageNumber, uint pageRowCount,
            String quotationID, String customerName, DateTime? quotationDateFrom,
            DateTime? quotationDateTo, int? currencyID, DataTable quotationStatuses,
            bool? sortQuotationID, bool? sortCustomerName, bool? sortQuotationDate,
            bool? sortCurrency, bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice,
            bool? sortQuotationStatus,
            ref uint _numberOfTotalRows, ref uint _numberOfFilteredRows);

        DataSet GetQuotationByID(int quotationID);

        int InsertQuotation(Quotation quotation, ILoginUser loginUser);

        int UpdateQuotation(Quotation quotation, ILoginUser loginUser);

        /// <summary>
        /// Takes the line first and the parent quotationID second.
        /// </summary>
        int InsertQuotationLine(QuotationLine quotation, int quotationID, ILoginUser loginUser);

        int UpdateQuotationLine(QuotationLine quotation, ILoginUser loginUser);

        /// <summary>
        /// Quotation delete returns an int; line delete returns nothing; neither takes an
        /// ILoginUser.
        /// </summary>
        int DeleteQuotation(int quotationID);

        void DeleteQuotationLine(int quotationLineID);

        /// <summary>
        /// Takes whole Code objects instead of IDs, plus a non-nullable quotationDate. The service
        /// counterpart returns a single MaterialPrice in place of this DataTable.
        /// </summary>
        DataTable GetMaterialPrice(Code materialType, Code backSheetType, Code adhesiveType, DateTime quotationDate);

        DataTable GetQuotationRecords(int customerID, int materialTypeID);
    }
}
