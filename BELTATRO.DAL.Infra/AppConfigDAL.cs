/*
 * Reads and writes the application configuration through two stored procedures, using the command
 * and execution helpers inherited from DALBase. GetLatestAppConfig takes no input and returns the
 * procedure's DataSet untouched, so callers read its table and column layout directly.
 * UpdateAppConfig turns its 35 arguments into 35 named procedure parameters, one each, and runs
 * the command without reading a result back. No state is held between calls, because each method
 * builds and runs its own command.
 */
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra.Interfaces;
using BELTATRO.DALBase;

namespace BELTATRO.DAL.Infra
{   
    public class AppConfigDAL : DALBase.DALBase, IAppConfigDAL
    {
        /// <summary>
        /// Runs the parameterless USP_Infra_LatestAppConfig procedure and returns its DataSet
        /// unchanged. Deciding which configuration row counts as the latest, and how the tables are
        /// shaped, is left to the procedure.
        /// </summary>
        public DataSet GetLatestAppConfig()
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_LatestAppConfig", CommandType.StoredProcedure);

            return ExecuteDataSet(sqlCommand);
        }

        public void UpdateAppConfig(int appConfigID, int currencyID, bool salesPickingList, bool oneStepProuctionOrder, bool autoInventTransProuction, bool productionNegative,
                                    bool salesOrderNegative, bool purchaseOrderNegative, string customerOrderFolder, string productImageFolder, string printImageFolder, string salesIssueReportFolder,
                                    string visionImageFolder, string productionOrderFolder, Location defaultLocationProduction, Location defaultLocationReceipt, bool isDevEnvironment, string linkID,
                                    string secretKey, string userID, string testEmail, string corporateRegistrationNumber, string minorBusinessIdentificationNumber, string corporateName, 
                                    string representativeName, string address, string typeOfBusiness, string businessCondition, string contactName, string contactEmail, string contactPhoneNumber, string contactMobileNumber,
                                    int environmentID, bool active, int appUserID)
        {
            // Each argument becomes one named parameter. With CommandType.StoredProcedure, ADO.NET
            // binds parameters by name, not by their order in this method's signature. So each
            // name, SqlDbType and size here must match the procedure's own declaration.
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_UpdateAppConfig", CommandType.StoredProcedure);            
            AddSqlParameter(sqlCommand, "@app_config_id", SqlDbType.Int, 4, appConfigID);
            AddSqlParameter(sqlCommand, "@currency_id", SqlDbType.Int, 4, currencyID);
            AddSqlParameter(sqlCommand, "@sales_picking_list", SqlDbType.Bit, 1, salesPickingList);
            AddSqlParameter(sqlCommand, "@one_step_production_order", SqlDbType.Bit, 1, oneStepProuctionOrder);
            AddSqlParameter(sqlCommand, "@auto_invent_trans_production", SqlDbType.Bit, 1, autoInventTransProuction);
            AddSqlParameter(sqlCommand, "@production_negative", SqlDbType.Bit, 1, productionNegative);
            AddSqlParameter(sqlCommand, "@sales_order_negative", SqlDbType.Bit, 1, salesOrderNegative);
            AddSqlParameter(sqlCommand, "@purchase_order_negative", SqlDbType.Bit, 1, purchaseOrderNegative);
            AddSqlParameter(sqlCommand, "@customer_order_folder", SqlDbType.NVarChar, 100, customerOrderFolder);
            AddSqlParameter(sqlCommand, "@product_image_folder", SqlDbType.NVarChar, 100, productImageFolder);
            AddSqlParameter(sqlCommand, "@print_image_folder", SqlDbType.NVarChar, 100, printImageFolder);
            AddSqlParameter(sqlCommand, "@sales_issue_report_folder", SqlDbType.NVarChar, 100, salesIssueReportFolder);
            AddSqlParameter(sqlCommand, "@vision_image_folder", SqlDbType.NVarChar, 100, visionImageFolder);
            AddSqlParameter(sqlCommand, "@production_order_folder", SqlDbType.NVarChar, 100, productionOrderFolder);            
            // The null-conditional ?.LocationID turns a null Location into a null int? instead of
            // throwing, so either default location may be left unset. Only the id, never the
            // Location object, is sent to the database.
            AddSqlParameter(sqlCommand, "@default_location_production", SqlDbType.Int, 4, defaultLocationProduction?.LocationID);
            AddSqlParameter(sqlCommand, "@default_location_receipt", SqlDbType.Int, 4, defaultLocationReceipt?.LocationID);
            AddSqlParameter(sqlCommand, "@is_dev_environement", SqlDbType.Bit, 1, isDevEnvironment);
            AddSqlParameter(sqlCommand, "@link_id", SqlDbType.NVarChar, 50, linkID);
            AddSqlParameter(sqlCommand, "@secret_key", SqlDbType.NVarChar, 100, secretKey);
            AddSqlParameter(sqlCommand, "@user_id", SqlDbType.NVarChar, 50, userID);
            AddSqlParameter(sqlCommand, "@test_email", SqlDbType.NVarChar, 50, testEmail);
            AddSqlParameter(sqlCommand, "@corporate_registration_number", SqlDbType.NVarChar, 50, corporateRegistrationNumber);
            AddSqlParameter(sqlCommand, "@minor_business_identification_number", SqlDbType.NVarChar, 50, minorBusinessIdentificationNumber);
            AddSqlParameter(sqlCommand, "@corporate_name", SqlDbType.NVarChar, 50, corporateName);
            AddSqlParameter(sqlCommand, "@representative_name", SqlDbType.NVarChar, 50, representativeName);
            AddSqlParameter(sqlCommand, "@address", SqlDbType.NVarChar, 200, address);
            AddSqlParameter(sqlCommand, "@type_of_business", SqlDbType.NVarChar, 50, typeOfBusiness);
            AddSqlParameter(sqlCommand, "@business_condition", SqlDbType.NVarChar, 50, businessCondition);
            AddSqlParameter(sqlCommand, "@contact_name", SqlDbType.NVarChar, 50, contactName);
            AddSqlParameter(sqlCommand, "@contact_email", SqlDbType.NVarChar, 50, contactEmail);
            AddSqlParameter(sqlCommand, "@contact_phone_number", SqlDbType.NVarChar, 20, contactPhoneNumber);
            AddSqlParameter(sqlCommand, "@contact_mobile_number", SqlDbType.NVarChar, 20, contactMobileNumber);
            AddSqlParameter(sqlCommand, "@environment_id", SqlDbType.Int, 4, environmentID);
            AddSqlParameter(sqlCommand, "@active", SqlDbType.Bit, 1, active);
            // @app_user_id carries the id of the acting user. It is separate from the userID
            // string sent above as @user_id.
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            
            // No row count or result is returned to the caller, so the method gives no sign of how
            // many rows changed.
            ExecuteNonQuery(sqlCommand);
        }
    }
}
