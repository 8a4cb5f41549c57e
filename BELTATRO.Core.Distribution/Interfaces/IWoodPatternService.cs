using System.Collections.Generic;
using System.Collections.ObjectModel;

using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// Contract for the wood pattern catalogue, listed in pages.
    /// </summary>
    public interface IWoodPatternService
    {
        /// <summary>
        /// Both row counts come back by ref.
        /// </summary>
        ObservableCollection<WoodPattern> GetWoodPatternsBySearchText(string searchText, uint pageNumber, uint pageRowCount, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Deletes one pattern and returns the data-access call's result.
        /// </summary>
        int DeleteWoodPattern(WoodPattern woodPattern);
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
    }
}
