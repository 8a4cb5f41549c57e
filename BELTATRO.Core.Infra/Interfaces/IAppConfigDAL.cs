/*
 * Declares data access for application configuration: reading the latest configuration as a
 * DataSet and writing one back as flat fields.
 */
using System.Data;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Infra.Interfaces
{
    public interface IAppConfigDAL
    {
        /// <summary>
        /// Returns raw tables rather than a model, so callers map the columns themselves.
        /// </summary>
        DataSet GetLatestAppConfig();
        /// <summary>
        /// Every setting is a separate positional argument, and many are same-typed bools or
        /// strings, so callers must keep the order exactly; appUserID comes last.
        /// </summary>
        void UpdateAppConfig(int appConfigID, int currencyID, bool salesPickingList, bool oneStepProuctionOrder, bool autoInventTransProuction, bool productionNegative
            , bool salesOrderNegative, bool purchaseOrderNegative
            , string customerOrderFolder, string productImageFolder, string printImageFolder, string salesIssueReportFolder, string visionImageFolder, string productionOrderFolder
            , Location defaultLocationProduction, Location defaultLocationReceipt, bool isDevEnvironment
            , string linkID, string secretKey, string userID, string testEmail, string corporateRegistrationNumber, string minorBusinessIdentificationNumber
            , string corporateName, string representativeName, string address, string typeOfBusiness, string businessCondition
            , string contactName, string contactEmail, string contactPhoneNumber, string contactMobileNumber, int environmentID, bool active, int appUserID);
    }
}
