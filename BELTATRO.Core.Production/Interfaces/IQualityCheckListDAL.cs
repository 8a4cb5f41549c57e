/*
 * Declares the data-access contract for quality check lists, their links to quality check points,
 * and the quality values of a list. Methods return DataSets and take raw ids and strings. Inserts
 * return an int, and updates take that id back with the same fields.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IQualityCheckListDAL
    {
        /// <summary>
        /// chkDelete is passed together with the search text. The paged variant further down takes
        /// no such flag.
        /// </summary>
        DataSet GetQualityCheckLists(string searchText, bool chkDelete);
        DataSet GetQualityCheckListsByName(string searchText);
        DataSet GetQualityCheckListByID(int qualityCheckListID);
        int InsertQualityCheckList(string qualityCheckListName, string qualityCheckListDescription, bool deletedFlag, int appUserID);

        void UpdateQualityCheckList(int qualityCheckListID, string qualityCheckListName, string qualityCheckListDescription, bool deletedFlag, int appUserID);
        void DeleteQualityCheckList(int qualityCheckListID);

        void InsertQualityCheckListToQualityCheckPoint(int qualityCheckListID, int qualityCheckPointID);
        void DeleteQualityCheckListToQualityCheckPoint(int qualityCheckListID, int qualityCheckPointID);
        /// <summary>
        /// Takes only the list id, unlike DeleteQualityCheckListToQualityCheckPoint, which also
        /// names one point.
        /// </summary>
        void DeleteQualityCheckListToQualityCheckPointByID(int qualityCheckListID);
        DataSet GetQualityCheckListsByPageAndSearchText(uint pageNumber, uint pageRowCount, string searchText);
        /// <summary>
        /// culture is passed as a plain string along with the list id.
        /// </summary>
        DataSet GetQualityValues(int qualityCheckListID, string culture);
    }
}
