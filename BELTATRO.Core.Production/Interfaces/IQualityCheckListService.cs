/*
 * Declares the model-level contract for quality check lists. It covers searching with or without
 * paging, loading one list by id, adding, updating and deleting, and reading the QualityValue list
 * tied to a list.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IQualityCheckListService
    {
        ObservableCollection<QualityCheckList> GetQualityCheckLists(string searchText, bool chkDelete);
        /// <summary>
        /// The two ref counters are written back with the page, in the same way as the other paged
        /// lookups in this module.
        /// </summary>
        ObservableCollection<QualityCheckList> GetQualityCheckListsByPageAndSearchText(uint pageNumber, uint pageRowCount, string searchText,
          ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        void DeleteQualityCheckList(int qualityCheckListID);
        QualityCheckList GetQualityCheckListByID(int selectedQualityCheckListID);
        int AddQualityCheckList(QualityCheckList entity, ILoginUser loginUser);
        void UpdateQualityCheckList(QualityCheckList entity, ILoginUser loginUser);
        /// <summary>
        /// Takes no culture argument, where the DAL method of the same name takes one.
        /// </summary>
        ObservableCollection<QualityValue> GetQualityValues(int qualityCheckListID);

    }
}
