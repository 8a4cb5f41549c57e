/*
 * Declares the conformity operations: reading the conformities of one sales production as a
 * SalesProduction, inserting them under a login user, deleting a collection of them, and a paged,
 * filtered and sortable search over conformity records.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Production.Models;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IConformityService
    {
        SalesProduction GetConformities(int salesProductionID);
        void InsertConformity(SalesProduction salesProduction, Core.Interfaces.ILoginUser loginUser);
        void DeleteConformity(ObservableCollection<Conformity> conformities);
        /// <summary>
        /// Page number and row count are unsigned, and each sort flag is a nullable bool with three
        /// states; both row counts are passed by ref so the call can hand back totals alongside the
        /// returned page.
        /// </summary>
        ObservableCollection<Conformity> GetConformityRecord(uint pageNumber, uint pageRowCount, DateTime fromConformityDate, DateTime toConformityDate, string salesOrderNumber, Code occurrenceType, Customer customer, Product product, CodeType defectiveType, Code defectiveReason, Code disposalRecord, string workerName, bool? sortConformityDate, bool? sortOccurrenceType, bool? sortCustomer, bool? sortProductName, bool? sortProductNumber, bool? sortDefectiveType, bool? sortDefectiveReason, bool? sortDisposalRecord, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
    }
}
