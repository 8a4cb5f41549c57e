/*
 * Maps a product's quality check list assignments onto four stored procedures: a read by product
 * and QA type name, plus insert, update and delete keyed by product and numeric quality check
 * type. Each call creates its own command and runs it once, sharing no state.
 */
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Production
{
    public class ProductQualityCheckListDAL : DALBase.DALBase, Core.Production.Interfaces.IProductQualityCheckListDAL
    {
        public DataSet GetProductQualityCheckListByProduct(int productID, string qaType)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductQualityCheckListByProduct", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4,productID);
            AddSqlParameter(cmd, "@qa_type_name", SqlDbType.NVarChar, 50, qaType);
            return ExecuteDataSet(cmd);
        }

        public void InsertProductQualityCheckList(int productID, int qualityCheckTypeID, int qualityCheckListID,  int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductQualityCheckList", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(cmd, "@quality_check_type_id", SqlDbType.Int, 4, qualityCheckTypeID);
            AddSqlParameter(cmd, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Sends exactly the same parameters as the insert and no row ID, so the procedure has to
        /// find the row by productID and qualityCheckTypeID.
        /// </summary>
        public void UpdateProductQualityCheckList(int productID, int qualityCheckTypeID, int qualityCheckListID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductQualityCheckList", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(cmd, "@quality_check_type_id", SqlDbType.Int, 4, qualityCheckTypeID);
            AddSqlParameter(cmd, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }

        public void DeleteProductQualityCheckList(int productID, int qualityCheckTypeID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_DeleteProductQualityCheckList", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(cmd, "@quality_check_type_id", SqlDbType.Int, 4, qualityCheckTypeID);
            ExecuteNonQuery(cmd);        
        }


     }
}
