using System.Collections.Generic;
using System.Collections.ObjectModel;

using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// Contract for the wood pattern catalogue, which offers both paged and unpaged lookups.
    /// </summary>
    public interface IWoodPatternService
    {
        /// <summary>
        /// disposedFlag is forwarded to the data-access query and selects which patterns are
        /// listed. Both row counts come back by ref.
        /// </summary>
        ObservableCollection<WoodPattern> GetWoodPatternsBySearchText(string searchText, bool disposedFlag, uint pageNumber, uint pageRowCount, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Deletes the given patterns in bulk. The data-access call deletes one ID at a time and
        /// returns an int, so the result here is presumably built from those per-row calls.
        /// </summary>
        int DeleteWoodPattern(ObservableCollection<WoodPattern> woodPatterns);
        /// <summary>
        /// Should be called before saving. The data-access check compares the pattern ID against
        /// the pattern code, so a record is not reported as duplicating itself.
        /// </summary>
        bool ChkWoodPatternForDuplication(WoodPattern woodPattern);
        /// <summary>
        /// Saves a batch of patterns. The data-access layer offers separate insert and update calls
        /// for each row.
        /// </summary>
        void SaveWoodPattern(ObservableCollection<WoodPattern> entityList, ILoginUser loginUser);

        ObservableCollection<WoodPattern> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        /// <summary>
        /// Returns a List rather than an ObservableCollection, and is not paged.
        /// </summary>
        List<WoodPattern> GetWoodPatterns(string searchCustomerText, bool v);

        /// <summary>
        /// Builds pattern entries from the receipts of one purchase order.
        /// </summary>
        ObservableCollection<WoodPattern> GetPurchaseReceiptToWoodPattern(int purchaseOrderID);

        void InsertWoodPattern(ObservableCollection<WoodPattern> woodPatterns, ILoginUser loginUser);
        ObservableCollection<WoodPattern> GetWoodPatternsByWoodPatternTypeID(Code woodPatternType);
    }
}
