using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Data;
using AppUser = BELTATRO.Core.Interfaces.ILoginUser;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// A product's quality check list over IProductQualityCheckListDAL.
    /// USP_Production_GetProductQualityCheckListByProduct returns two tables: 0 one row of the named
    /// quality check type, quality_check_type_id, quality_check_type_name and the product's
    /// quality_check_list_id (null while the product has none); 1 the check lists of that type,
    /// quality_check_list_id and quality_check_list_name.
    /// </summary>
    public class ProductQualityCheckListService : IProductQualityCheckListService
    {
        private readonly IProductQualityCheckListDAL _productQualityCheckListDAL;

        public ProductQualityCheckListService(IProductQualityCheckListDAL productQualityCheckListDAL)
        {
            _productQualityCheckListDAL = productQualityCheckListDAL;
        }

        /// <summary>
        /// Null when the check type is unknown. A product without a link comes back marked Add.
        /// </summary>
        public ProductQualityCheckList GetProductQualityCheckListByProduct(Product entity, string v)
        {
            DataSet ds = _productQualityCheckListDAL.GetProductQualityCheckListByProduct(entity.ProductID, v);
            if (ds.Tables.Count < 2 || ds.Tables[0].Rows.Count == 0)
                return null;

            DataRow drType = ds.Tables[0].Rows[0];
            int? qualityCheckListID = drType.Field<int?>("quality_check_list_id");
            ProductQualityCheckList productQualityCheckList = new ProductQualityCheckList
            {
                ProductID = entity.ProductID,
                QualityCheckType = new Code { CodeID = drType.Field<int>("quality_check_type_id"), CodeName = drType.Field<string>("quality_check_type_name") }
            };
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                QualityCheckList qualityCheckList = new QualityCheckList { QualityCheckListID = dr.Field<int>("quality_check_list_id"), QualityCheckListName = dr.Field<string>("quality_check_list_name") };
                productQualityCheckList.QualityCheckLists.Add(qualityCheckList);
                if (qualityCheckList.QualityCheckListID == qualityCheckListID)
                    productQualityCheckList.QualityCheckList = qualityCheckList;
            }
            productQualityCheckList.Action = qualityCheckListID.HasValue ? ListAction.Normal : ListAction.Add;
            return productQualityCheckList;
        }

        /// <summary>
        /// Inserts the link the first time, updates it after; without a chosen list nothing is
        /// written.
        /// </summary>
        public void SaveProductionQualityCheckList(ProductQualityCheckList productQualityCheckList, AppUser loginUser)
        {
            if (productQualityCheckList.QualityCheckList == null)
                return;

            if (productQualityCheckList.Action == ListAction.Add)
                _productQualityCheckListDAL.InsertProductQualityCheckList(productQualityCheckList.ProductID, productQualityCheckList.QualityCheckType.CodeID,
                    productQualityCheckList.QualityCheckList.QualityCheckListID, loginUser.AppUserID);
            else
                _productQualityCheckListDAL.UpdateProductQualityCheckList(productQualityCheckList.ProductID, productQualityCheckList.QualityCheckType.CodeID,
                    productQualityCheckList.QualityCheckList.QualityCheckListID, loginUser.AppUserID);
            productQualityCheckList.Action = ListAction.Normal;
        }

        public void DeleteProductionQualityCheckList(ProductQualityCheckList productQualityCheckList)
        {
            _productQualityCheckListDAL.DeleteProductQualityCheckList(productQualityCheckList.ProductID, productQualityCheckList.QualityCheckType.CodeID);
            productQualityCheckList.QualityCheckList = null;
            productQualityCheckList.Action = ListAction.Add;
        }
    }
}
