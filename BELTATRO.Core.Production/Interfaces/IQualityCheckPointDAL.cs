/*
 * Declares the data-access contract for quality check points. It offers a paged search, a lookup
 * by id, insert, update and delete, each working on raw fields and returning DataSets or an int.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IQualityCheckPointDAL
    {
        DataSet GetQualityCheckPointsByFilter(uint pageNumber, uint pageRowCount, string searchText);
        DataSet GetQualityCheckPointByID(int qualityCheckPointID);
        /// <summary>
        /// qualityValueTypeID, toleranceMin and toleranceMax are nullable, so a point may carry a
        /// value type, a numeric tolerance range, both or none. codeID is required.
        /// </summary>
        int InsertQualityCheckPoint(string qualityCheckPointName, string qualityCheckPointInstruction,
                                            int codeID, int? qualityValueTypeID, double? toleranceMin, double? toleranceMax,
                                            bool deletedFlag, int appUserID);
        void UpdateQualityCheckPoint(int qualityCheckPointID, string qualityCheckPointName, string qualityCheckPointInstruction,
                                            int codeID, int? qualityValueTypeID, double? toleranceMin, double? toleranceMax,
                                            bool deletedFlag, int appUserID);
        /// <summary>
        /// Delete takes an appUserID, as the insert and update do.
        /// </summary>
        void DeleteQualityCheckPoint(int qualityCheckPointID, int appUserID);

      
   





    }
}
