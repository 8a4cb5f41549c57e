/*
 * Model-level quotation contract. It declares a paged filtered list, a by-ID read, and one save
 * method in place of the DAL's separate insert and update. It also declares deletes, a material
 * price lookup and past quotation lines for a customer and material type. Status filters are Code
 * collections.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IQuotationService
    {
        /// <summary>
        /// Takes the same filters, sort flags and ref counters as
        /// IQuotationDAL.GetQuotationsByFilter, except that statuses come as Code objects instead
        /// of a DataTable.
        /// </summary>
        ObservableCollection<Quotation> GetQuotationsByFilter(uint _pageNumber, uint _pageRowCount,
            String quotationID, String customerName, DateTime? quotationDateFrom,
            DateTime? quotationDateTo, int? currencyID, ObservableCollection<Code> quotationStatuses,
            bool? sortQuotationID, bool? sortCustomerName, bool? sortQuotationDate,
            bool? sortCurrency, bool? sortSupplyPrice, bool? sortVat, bool? sortTotalPrice,
            bool? sortQuotationStatus,
            ref uint _numberOfTotalRows, ref uint _numberOfFilteredRows);

        Quotation GetQuotationByID(int quotationID);

        /// <summary>
        /// One call for a whole Quotation; it returns an int.
        /// </summary>
        int SaveQuotation(Quotation quotation, ILoginUser loginUser);

        int DeleteQuotation(int quotationID);

        void DeleteQuotationLine(int quotationLineID);

        /// <summary>
        /// Returns one MaterialPrice where the DAL returns a DataTable.
        /// </summary>
        MaterialPrice GetMaterialPrice(Code materialType, Code backSheetType, Code adhesiveType, DateTime quotationDate);

        ObservableCollection<QuotationLine> GetQuotationRecords(int customerID, int materialTypeID);
    }
}
