/*
 * Declares the data access for the quality check list assigned to a product for each quality check
 * type. Writes identify the row by productID and qualityCheckTypeID, and reads filter by a qAType
 * string.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductQualityCheckListDAL
    {
        DataSet GetProductQualityCheckListByProduct(int productID, string qAType);
        void InsertProductQualityCheckList(int productID, int qualityCheckTypeID, int qualityCheckListID, int appUserID);
        void UpdateProductQualityCheckList(int productID, int qualityCheckTypeID, int qualityCheckListID, int appUserID);
        void DeleteProductQualityCheckList(int productID, int qualityCheckTypeID);
    }
}
