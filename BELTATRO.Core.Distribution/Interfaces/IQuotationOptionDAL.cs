/*
 * Declares data access for quotation options: a list read filtered by visibleRecord, and insert,
 * update and delete. Insert and update return nothing, and delete takes only the ID.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IQuotationOptionDAL
    {
        DataTable GetQuotationOptions(bool visibleRecord);

        void InsertQuotationOption(QuotationOption quotationOption, ILoginUser loginUser);

        void UpdateQuotationOption(QuotationOption quotationOption, ILoginUser loginUser);

        void DeleteQuotationOption(int quotationOptionID);
    }
}
