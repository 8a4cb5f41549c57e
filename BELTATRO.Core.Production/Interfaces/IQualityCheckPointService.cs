/*
 * Declares the model-level contract for quality check points. It has two paged reads, one by
 * filter and one by search text, plus lookup by id, add, update and delete.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IQualityCheckPointService
    {
        /// <summary>
        /// Unlike the DAL method of the same name, takes no search text.
        /// GetQualityCheckPointsBySearchText below carries it.
        /// </summary>
        ObservableCollection<QualityCheckPoint> GetQualityCheckPointsByFilter(uint pageNumber, uint pageRowCount,
          ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        QualityCheckPoint GetQualityCheckPointByID(int qualityCheckPointID);
        int InsertQualityCheckPoint(QualityCheckPoint entity, ILoginUser loginUser);
        void UpdateQualityCheckPoint(QualityCheckPoint entity, ILoginUser loginUser);
        /// <summary>
        /// Takes a collection rather than a single point, so several points are passed in one call.
        /// </summary>
        void DeleteQualityCheckPoint(ObservableCollection<QualityCheckPoint> qualityCheckPoint,ILoginUser loginUser);
        ObservableCollection<QualityCheckPoint> GetQualityCheckPointsBySearchText(uint pageNumber, uint pageRowCount, string searchText,
          ref uint numberOfTotalRows, ref uint numberOfFilteredRows);


       
    }
}
