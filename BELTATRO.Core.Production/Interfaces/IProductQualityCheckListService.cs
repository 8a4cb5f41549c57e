/*
 * Declares product quality check list operations on the model: a read by product and a string
 * argument, a save under the login user, and a delete that takes no user.
 */
using BELTATRO.Core.Production.Models;
using AppUser = BELTATRO.Core.Interfaces.ILoginUser;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductQualityCheckListService
    {
        ProductQualityCheckList GetProductQualityCheckListByProduct(Distribution.Models.Product entity, string v);
        void SaveProductionQualityCheckList(ProductQualityCheckList productQualityCheckList, AppUser loginUser);
        void DeleteProductionQualityCheckList(ProductQualityCheckList productQualityCheckList);
    }
}
