/*
 * Stores and reads quality check results for production orders, split into a result row per check
 * and detail rows under it. Insert and update methods pass every argument to a stored procedure.
 * Both inserts return the new row's ID through an output parameter, and the result ID is what the
 * detail methods take as productionQualityCheckResultID. Reads return the whole DataSet, except
 * three lookups that return the first DataTable, or null when the procedure yields no result set.
 * Date-range reports pass both bounds unchanged, so whether the bounds are inclusive is decided by
 * the procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Production
{

    /// <summary>
    /// Summary description for ProductionQualityCheckResult
    /// </summary>
    public class ProductionQualityCheckResultDAL : DALBase.DALBase, Core.Production.Interfaces.IProductionQualityCheckResultDAL
    {
        public DataSet GetProductionQualityCheckResultByProductionOrder(int productionOrderID, string qualityCheckType)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityCheckResultByProductionOrder", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            AddSqlParameter(cmd, "@quality_check_type", SqlDbType.NVarChar, 50, qualityCheckType);
            return ExecuteDataSet(cmd);
        }
        /// <summary>
        /// Creates the result row for one check on a production order and returns its new ID, which
        /// the detail insert needs as its parent.
        /// </summary>
        public int InsertProductionQualityCheckResult(int productionOrderID, int qualityCheckTypeID, int qualityCheckListID,
                                                  DateTime qualityCheckDate, double samplingQty, double passedQty, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductionQualityCheckResult", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            AddSqlParameter(cmd, "@quality_check_type_id", SqlDbType.Int, 4, qualityCheckTypeID);
            AddSqlParameter(cmd, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            // DateTime parameters use the AddSqlParameter overload without a size argument.
            AddSqlParameter(cmd, "@quality_check_date", SqlDbType.DateTime, qualityCheckDate);
            AddSqlParameter(cmd, "@sampling_qty", SqlDbType.Decimal, 18, 4, samplingQty, ParameterDirection.Input);
            // Nothing here checks that passedQty is at most samplingQty; 10 sampled with 12 passed
            // is sent unchanged.
            AddSqlParameter(cmd, "@passed_qty", SqlDbType.Decimal, 18, 4, passedQty, ParameterDirection.Input);

            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            AddSqlParameter(cmd, "@o_production_quality_check_result_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);
            // Returns the ID written by the procedure; if the parameter comes back as DBNull,
            // Convert.ToInt32 throws InvalidCastException.
            return Convert.ToInt32(cmd.Parameters["@o_production_quality_check_result_id"].Value);
        }
        /// <summary>
        /// Adds one check-point line under a result row. value and qualityValueID are both nullable
        /// and both always sent, so a line may carry a number, a value ID or neither.
        /// </summary>
        public int InsertProductionQualityCheckResultDetails(int productionQualityCheckResultID, int qualityCheckPointID,
                                                  double qty, double? value, int? qualityValueID, int resultID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductionQualityCheckResultDetails", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_quality_check_result_id", SqlDbType.Int, 4, productionQualityCheckResultID);
            AddSqlParameter(cmd, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            // The nullable double is declared as Decimal like the other quantities; when it has no
            // value it is boxed as null, and how that null is sent is left to AddSqlParameter.
            AddSqlParameter(cmd, "@value", SqlDbType.Decimal, 18, 4, value, ParameterDirection.Input);
            AddSqlParameter(cmd, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            AddSqlParameter(cmd, "@result_id", SqlDbType.Int, 4, resultID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            // Output parameter with a placeholder of 0; its name must match the indexer on the
            // next lines.
            AddSqlParameter(cmd, "@o_production_quality_check_result_details_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@o_production_quality_check_result_details_id"].Value);

        }

        /// <summary>
        /// Resends every field of the result row with its ID first; no output parameter is needed
        /// because the row already exists.
        /// </summary>
        public void UpdateProductionQualityCheckResult(int productionQualityCheckResultID, int productionOrderID, int qualityCheckTypeID, int qualityCheckListID,
                                                  DateTime qualityCheckDate, double samplingQty, double passedQty, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionQualityCheckResult", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_quality_check_result_id", SqlDbType.Int, 4, productionQualityCheckResultID);
            AddSqlParameter(cmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            AddSqlParameter(cmd, "@quality_check_type_id", SqlDbType.Int, 4, qualityCheckTypeID);
            AddSqlParameter(cmd, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(cmd, "@quality_check_date", SqlDbType.DateTime, qualityCheckDate);
            AddSqlParameter(cmd, "@sampling_qty", SqlDbType.Decimal, 18, 4, samplingQty, ParameterDirection.Input);
            AddSqlParameter(cmd, "@passed_qty", SqlDbType.Decimal, 18, 4, passedQty, ParameterDirection.Input);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// Same fields as the detail insert, preceded by the detail row's own ID; the parent result
        /// ID is sent again and is not checked here.
        /// </summary>
        public void UpdateProductionQualityCheckResultDetails(int productionQualityCheckResultDetailsID, int productionQualityCheckResultID, int qualityCheckPointID,
                                              double qty, double? value, int? qualityValueID, int resultID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionQualityCheckResultDetails", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_quality_check_result_details_id", SqlDbType.Int, 4, productionQualityCheckResultDetailsID);
            AddSqlParameter(cmd, "@production_quality_check_result_id", SqlDbType.Int, 4, productionQualityCheckResultID);
            AddSqlParameter(cmd, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            AddSqlParameter(cmd, "@value", SqlDbType.Decimal, 18, 4, value, ParameterDirection.Input);
            AddSqlParameter(cmd, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            AddSqlParameter(cmd, "@result_id", SqlDbType.Int, 4, resultID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// Detail rows have a delete method here, but result rows do not.
        /// </summary>
        public void DeleteProductionQualityCheckResultDetails(int productionQualityCheckResultDetailsID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_DeleteProductionQualityCheckResultDetails", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_quality_check_result_details_id", SqlDbType.Int, 4, productionQualityCheckResultDetailsID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns all detail rows for one result ID as a raw DataSet.
        /// </summary>
        public DataSet GetProductionQualityCheckResultDetailsList(int productionQualityCheckResultID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityCheckResultDetailsList", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_quality_check_result_id", SqlDbType.Int, 4, productionQualityCheckResultID);
            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Both DateTime values go through with their time of day, so a toDate at midnight and one
        /// at 23:59 on the same day are different bounds.
        /// </summary>
        public DataSet GetProductionQualityResultByDates(DateTime fromDate, DateTime toDate)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityResultByDates", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@from_date", SqlDbType.DateTime, fromDate);
            AddSqlParameter(cmd, "@to_date", SqlDbType.DateTime, toDate);
            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Uses the same date window as GetProductionQualityResultByDates but for detail rows; to
        /// get matching result and detail sets, callers must pass identical bounds to both.
        /// </summary>
        public DataSet GetProductionQualityResultDetailsByDates(DateTime fromDate, DateTime toDate)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityResultDetailsByDates", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@from_date", SqlDbType.DateTime, fromDate);
            AddSqlParameter(cmd, "@to_date", SqlDbType.DateTime, toDate);
            return ExecuteDataSet(cmd);
        }

        public DataTable GetProductionQualityCheckResultByProductionQualityCheckResultID(int productionQualityCheckResultID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityCheckResultByProductionQualityCheckResultID", CommandType.StoredProcedure);

            // This Int parameter uses the overload without a size, unlike the sized Int parameters
            // above.
            AddSqlParameter(cmd, "@production_quality_check_result_id", SqlDbType.Int, productionQualityCheckResultID);

            DataSet ds = ExecuteDataSet(cmd);

            // Returns the first table, or null when the procedure gives no result set.
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public DataTable GetProductionQualityCheckResult(int productionOrderID, int qualityCheckTypeID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityCheckResult", CommandType.StoredProcedure);

            // Here the check type is selected by its numeric ID rather than by name.
            AddSqlParameter(cmd, "@production_order_id", SqlDbType.Int, productionOrderID);
            AddSqlParameter(cmd, "@quality_check_type_id", SqlDbType.Int, qualityCheckTypeID);

            DataSet ds = ExecuteDataSet(cmd);

            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public DataTable GetProductionQualityCheckResultPassedQtyByProductionOrderID(int productionOrderID, string qualityCheckType)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionQualityCheckResultPassedQtyByProductionOrderID", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@production_order_id", SqlDbType.Int, productionOrderID);
            // Here the type is matched by name again, with size 50 as in
            // GetProductionQualityCheckResultByProductionOrder.
            AddSqlParameter(cmd, "@quality_check_type", SqlDbType.NVarChar, 50, qualityCheckType);

            DataSet ds = ExecuteDataSet(cmd);

            // A missing result set yields null rather than an empty table, so callers reading the
            // passed quantity must check for null first.
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }
    }
}
