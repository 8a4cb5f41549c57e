/*
 * Reads the newest application configuration from the data layer and turns its first row into an
 * AppConfig. Currency, default location and environment IDs are resolved against lookup lists
 * injected at construction. UpdateAppConfig sends every AppConfig field back to the data layer by
 * position, together with the acting user's ID. The two methods share no state beyond the DAL and
 * the lookup objects, so they can be called in any order.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra.Interfaces;
using BELTATRO.Core.Infra.Model;
using BELTATRO.Core.Interfaces;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// 앱 설정 관리 서비스 클래스
    /// 
    /// 주요 역할:
    /// - IAppConfigService 인터페이스 구현
    /// - 앱 설정 조회 및 관리
    /// - 기본 창고/장소 설정 관리
    /// - 외부 서비스 연동 설정 (PopBill 등)
    /// </summary>
    public class AppConfigService : IAppConfigService, INotifyPropertyChanged
    {
        /// <summary>앱 설정 데이터 액세스 객체</summary>
        private IAppConfigDAL _appConfigDAL;
        
        /// <summary>통화 코드 관리</summary>
        private Currencies _currencies;
        
        /// <summary>장소 관리</summary>
        private Locations _locations;
        
        /// <summary>환경 타입 코드 관리</summary>
        private EnvironmentTypeCodes _environmentTypeCodes;

        /// <summary>속성 변경 이벤트</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 앱 설정 서비스 생성자
        /// </summary>
        /// <param name="appConfigDAL">앱 설정 DAL</param>
        /// <param name="currencies">통화 코드 관리</param>
        /// <param name="locations">장소 관리</param>
        /// <param name="environmentTypeCodes">환경 타입 코드 관리</param>
        public AppConfigService(IAppConfigDAL appConfigDAL, Currencies currencies, Locations locations, EnvironmentTypeCodes environmentTypeCodes)
        {
            // The lookup objects are kept by reference, and their lists are read again on every
            // GetLatestAppConfig call, so the mapping uses whatever entries they hold at that
            // moment.
            _appConfigDAL = appConfigDAL;
            _currencies = currencies;
            _locations = locations;
            _environmentTypeCodes = environmentTypeCodes;
        }

        /// <summary>
        /// 최신 앱 설정 조회
        /// </summary>
        public AppConfig GetLatestAppConfig()
        {
            // Stays null when the first table has no rows, so callers receive null rather than an
            // empty AppConfig.
            AppConfig appConfigs = null;
            // Only the first table of the returned DataSet is read, and indexing Tables[0] throws
            // if the DAL returns a DataSet with no tables.
            System.Data.DataSet ds = _appConfigDAL.GetLatestAppConfig();

            System.Data.DataTable dt = ds.Tables[0];
            // The loop only reads the first row: the break after the initializer means any further
            // rows are ignored, so which row counts as latest depends on the order in which the
            // DAL returns them.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Field<int> and Field<bool> throw on a DBNull column, while the string columns
                // and the int? location and environment columns accept nulls. Each lookup builds a
                // list and uses Find, which returns null when no entry matches, so Currency, the
                // two default locations and Environment can come back null without an error.
                // OpticalInspectionFolder is filled from the vision_image_folder column, so a
                // rename must change both sides.
                appConfigs = new AppConfig
                {
                    AppConfigID = dr.Field<int>("app_config_id"),

                    Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id")),
                    SalesPickingList = dr.Field<bool>("sales_picking_list"),
                    OneStepProuctionOrder = dr.Field<bool>("one_step_production_order"),                    
                    AutoInventTransProuction = dr.Field<bool>("auto_invent_trans_production"),
                    ProductionNegative = dr.Field<bool>("production_negative"),
                    SalesOrderNegative = dr.Field<bool>("sales_order_negative"),
                    PurchaseOrderNegative = dr.Field<bool>("purchase_order_negative"),
                    CustomerOrderFolder = dr.Field<string>("customer_order_folder"),
                    ProductImageFolder = dr.Field<string>("product_image_folder"),
                    PrintImageFolder = dr.Field<string>("print_image_folder"),
                    SalesIssueReportFolder = dr.Field<string>("sales_issue_report_folder"),
                    OpticalInspectionFolder = dr.Field<string>("vision_image_folder"),
                    ProductionOrderFolder = dr.Field<string>("production_order_folder"),

                    DefaultLocationProduction = _locations.ListOfLocations.ToList().Find(lo => lo.LocationID == dr.Field<int?>("default_location_production")),
                    DefaultLocationReceipt = _locations.ListOfLocations.ToList().Find(lo => lo.LocationID == dr.Field<int?>("default_location_receipt")),
                    IsDevEnvironment = dr.Field<bool>("is_dev_environement"),
                    LinkID = dr.Field<string>("link_id"),
                    SecretKey = dr.Field<string>("secret_key"),
                    UserID = dr.Field<string>("user_id"),
                    TestEmail = dr.Field<string>("test_email"),

                    CorporateRegistrationNumber = dr.Field<string>("corporate_registration_number"),
                    MinorBusinessIdentificationNumber = dr.Field<string>("minor_business_identification_number"),
                    CorporateName = dr.Field<string>("corporate_name"),
                    RepresentativeName = dr.Field<string>("representative_name"),
                    Address = dr.Field<string>("address"),
                    TypeOfBusiness = dr.Field<string>("type_of_business"),
                    BusinessCondition = dr.Field<string>("business_condition"),
                    ContactName = dr.Field<string>("contact_name"),
                    ContactEmail = dr.Field<string>("contact_email"),
                    ContactPhoneNumber = dr.Field<string>("contact_phone_number"),
                    ContactMobileNumber = dr.Field<string>("contact_mobile_number"),

                    Environment = _environmentTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("environment_id")),

                    Active = dr.Field<bool>("active"),
                };
                // CreatedDate is assigned outside the initializer, and a DBNull created_date makes
                // Field<DateTime> throw InvalidCastException here.
                appConfigs.CreatedDate = dr.Field<System.DateTime>("created_date");
                break;
            }

            return appConfigs;
        }

        /// <summary>
        /// 앱 설정 정보 업데이트
        /// </summary>
        public void UpdateAppConfig(AppConfig appConfig, ILoginUser loginUser)
        {
            // Arguments are matched to the DAL method by position, so adding or reordering a field
            // means changing both lists in the same order. Currency and Environment are
            // dereferenced for their IDs, so both must be non-null or a NullReferenceException is
            // thrown before any DAL call. The default locations are passed as whole objects. No
            // transaction is opened here.
            _appConfigDAL.UpdateAppConfig(appConfig.AppConfigID, appConfig.Currency.CurrencyID, appConfig.SalesPickingList,
                                          appConfig.OneStepProuctionOrder, appConfig.AutoInventTransProuction,
                                          appConfig.ProductionNegative, appConfig.SalesOrderNegative, appConfig.PurchaseOrderNegative,
                                          appConfig.CustomerOrderFolder, appConfig.ProductImageFolder, appConfig.PrintImageFolder,
                                          appConfig.SalesIssueReportFolder, appConfig.OpticalInspectionFolder, appConfig.ProductionOrderFolder,
                                          appConfig.DefaultLocationProduction, appConfig.DefaultLocationReceipt, appConfig.IsDevEnvironment,
                                          appConfig.LinkID, appConfig.SecretKey, appConfig.UserID, appConfig.TestEmail,
                                          appConfig.CorporateRegistrationNumber, appConfig.MinorBusinessIdentificationNumber,
                                          appConfig.CorporateName, appConfig.RepresentativeName, appConfig.Address, appConfig.TypeOfBusiness,
                                          appConfig.BusinessCondition, appConfig.ContactName, appConfig.ContactEmail,
                                          appConfig.ContactPhoneNumber, appConfig.ContactMobileNumber, appConfig.Environment.CodeID,
                                          appConfig.Active,
                                          loginUser.AppUserID);
        }
    }
}
