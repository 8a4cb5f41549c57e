/*
 * Model-level quotation option contract: a list read and one save call that takes the whole edited
 * list.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IQuotationOptionService
    {
        ObservableCollection<QuotationOption> GetQuotationOptions(bool visibleRecord);

        /// <summary>
        /// Receives both the current list and beginningQuotationOptions; no separate insert, update
        /// or delete method is declared. ILoginUser is passed once for the whole save.
        /// </summary>
        void SaveQuotationOption(ObservableCollection<QuotationOption> quotationOptions, ObservableCollection<QuotationOption> beginningQuotationOptions, ILoginUser loginUser);
    }
}
