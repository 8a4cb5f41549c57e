/*
 * Holds application-wide settings as a bindable domain object: boolean switches, string folder
 * paths, two default Location values, a Currency, an environment Code, and company and contact
 * strings. Every setter stores the value in its backing field and then calls OnPropertyChanged
 * with the property's name, so listeners hear each change. The constructor that takes an
 * IAppConfigService immediately calls GetLatestAppConfig. That method fetches a config object from
 * the service and copies it into this instance by reflection, one property at a time. The
 * parameterless constructor skips this load and leaves the service unset.
 */
using BELTATRO.Core.Distribution.Models;
using System.Linq;
using BELTATRO.Core.Codes;
using System.Reflection;
using BELTATRO.Core.Infra.Interfaces;

namespace BELTATRO.Core.Infra.Model
{
    /// <summary>
    /// OnPropertyChanged comes from DomainObject, and every setter below relies on it. Because the
    /// reflection copy pulls in every public read/write property, a new property added here is
    /// loaded automatically.
    /// </summary>
    public class AppConfig: Classes.DomainObject
    {
        /// <summary>
        /// Backs the record identifier. Like every other property, it is overwritten by
        /// GetLatestAppConfig because it has both a getter and a setter.
        /// </summary>
        private int _appConfigID;
        public int AppConfigID
        {
            get => _appConfigID;
            set
            {
                _appConfigID = value;
                // The name is passed as a string literal. Renaming the property without updating
                // this literal makes listeners that match on the name miss the change; the same
                // holds for every setter below.
                OnPropertyChanged("AppConfigID");
            }
        }

        /// <summary>
        /// This holds a reference type. The reflection copy assigns the fetched object's instance
        /// here, so both configs point to the same Currency.
        /// </summary>
        private Currency _currency;
        public Currency Currency
        {
            get => _currency;
            set
            {
                _currency = value;
                OnPropertyChanged("Currency");
            }
        }

        private bool _salesPickingList;
        public bool SalesPickingList
        {
            get => _salesPickingList;
            set
            {
                _salesPickingList = value;
                OnPropertyChanged("SalesPickingList");
            }
        }

        private bool _productionNegative;
        public bool ProductionNegative
        {
            get => _productionNegative;
            set
            {
                _productionNegative = value;
                OnPropertyChanged("ProductionNegative");
            }
        }

        private bool _salesOrderNegative;
        public bool SalesOrderNegative
        {
            get => _salesOrderNegative;
            set
            {
                _salesOrderNegative = value;
                OnPropertyChanged("SalesOrderNegative");
            }
        }

        private bool _purchaseOrderNegative;
        public bool PurchaseOrderNegative
        {
            get => _purchaseOrderNegative;
            set
            {
                _purchaseOrderNegative = value;
                OnPropertyChanged("PurchaseOrderNegative");
            }
        }

        private string _customerOrderFolder;
        public string CustomerOrderFolder
        {
            get => _customerOrderFolder;
            set
            {
                _customerOrderFolder = value;
                OnPropertyChanged("CustomerOrderFolder");
            }
        }

        private string _productImageFolder;
        public string ProductImageFolder
        {
            get => _productImageFolder;
            set
            {
                _productImageFolder = value;
                OnPropertyChanged("ProductImageFolder");
            }
        }

        private string _printImageFolder;
        public string PrintImageFolder
        {
            get => _printImageFolder;
            set
            {
                _printImageFolder = value;
                OnPropertyChanged("PrintImageFolder");
            }
        }

        private string _salesIssueReportFolder;
        public string SalesIssueReportFolder
        {
            get => _salesIssueReportFolder;
            set
            {
                _salesIssueReportFolder = value;
                OnPropertyChanged("SalesIssueReportFolder");
            }
        }

        /// <summary>
        /// This field backs OpticalInspectionFolder even though its name differs. The reflection
        /// copy and the change notification both use the property name, so the field name is never
        /// seen outside this class.
        /// </summary>
        private string _visionImageFolder;
        public string OpticalInspectionFolder
        {
            get => _visionImageFolder;
            set
            {
                _visionImageFolder = value;
                OnPropertyChanged("OpticalInspectionFolder");
            }
        }
        
        private string _productionOrderFolder;
        public string ProductionOrderFolder
        {
            get => _productionOrderFolder;
            set
            {
                _productionOrderFolder = value;
                OnPropertyChanged("ProductionOrderFolder");
            }
        }

        private bool _active;
        public bool Active
        {
            get => _active;
            set
            {
                _active = value;
                OnPropertyChanged("Active");
            }
        }

        private bool _oneStepProuctionOrder;
        public bool OneStepProuctionOrder
        {
            get => _oneStepProuctionOrder;
            set
            {
                _oneStepProuctionOrder = value;
                OnPropertyChanged("OneStepProuctionOrder");
            }
        }

        private bool _autoInventTransProuction;
        public bool AutoInventTransProuction
        {
            get => _autoInventTransProuction;
            set
            {
                _autoInventTransProuction = value;
                OnPropertyChanged("AutoInventTransProuction");
            }
        }

        /// <summary>
        /// After GetLatestAppConfig runs, this reference is shared with the fetched config. Editing
        /// the Location through either object is visible through both.
        /// </summary>
        private Location _defaultLocationProduction;
        public Location DefaultLocationProduction
        {
            get => _defaultLocationProduction;
            set
            {
                _defaultLocationProduction = value;
                OnPropertyChanged("DefaultLocationProduction");
            }
        }

        private Location _defaultLocationReceipt;
        public Location DefaultLocationReceipt
        {
            get => _defaultLocationReceipt;
            set
            {
                _defaultLocationReceipt = value;
                OnPropertyChanged("DefaultLocationReceipt");
            }
        }

        private bool _isDevEnvironment;
        public bool IsDevEnvironment
        {
            get => _isDevEnvironment;
            set
            {
                _isDevEnvironment = value;
                OnPropertyChanged("IsDevEnvironment");
            }
        }

        /// <summary>
        /// These four fields are declared together. Each one backs the property of the matching
        /// name directly below.
        /// </summary>
        private string _userID;
        private string _linkID;
        private string _secretKey;
        private string _testEmail;
        public string UserID
        {
            get => _userID;
            set
            {
                _userID = value;
                OnPropertyChanged("UserID");
            }
        }

        public string LinkID
        {
            get => _linkID;
            set
            {
                _linkID = value;
                OnPropertyChanged("LinkID");
            }
        }

        public string SecretKey
        {
            get => _secretKey;
            set
            {
                _secretKey = value;
                OnPropertyChanged("SecretKey");
            }
        }

        public string TestEmail
        {
            get => _testEmail;
            set
            {
                _testEmail = value;
                OnPropertyChanged("TestEmail");
            }
        }

        private string _corporateRegistrationNumber;
        public string CorporateRegistrationNumber
        {
            get => _corporateRegistrationNumber;
            set
            {
                _corporateRegistrationNumber = value;
                OnPropertyChanged("CorporateRegistrationNumber");
            }
        }

        private string _minorBusinessIdentificationNumber;
        public string MinorBusinessIdentificationNumber
        {
            get => _minorBusinessIdentificationNumber;
            set
            {
                _minorBusinessIdentificationNumber = value;
                OnPropertyChanged("MinorBusinessIdentificationNumber");
            }
        }

        private string _corporateName;
        public string CorporateName
        {
            get => _corporateName;
            set
            {
                _corporateName = value;
                OnPropertyChanged("CorporateName");
            }
        }
        
        private string _representativeName;
        public string RepresentativeName
        {
            get => _representativeName;
            set
            {
                _representativeName = value;
                OnPropertyChanged("RepresentativeName");
            }
        }

        private string _address;
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        private string _typeOfBusiness;
        public string TypeOfBusiness
        {
            get => _typeOfBusiness;
            set
            {
                _typeOfBusiness = value;
                OnPropertyChanged("TypeOfBusiness");
            }
        }

        private string _businessCondition;
        public string BusinessCondition
        {
            get => _businessCondition;
            set
            {
                _businessCondition = value;
                OnPropertyChanged("BusinessCondition");
            }
        }

        private string _contactName;
        public string ContactName
        {
            get => _contactName;
            set
            {
                _contactName = value;
                OnPropertyChanged("ContactName");
            }
        }

        private string _contactEmail;
        public string ContactEmail
        {
            get => _contactEmail;
            set
            {
                _contactEmail = value;
                OnPropertyChanged("ContactEmail");
            }
        }

        private string _contactPhoneNumber;
        public string ContactPhoneNumber
        {
            get => _contactPhoneNumber;
            set
            {
                _contactPhoneNumber = value;
                OnPropertyChanged("ContactPhoneNumber");
            }
        }

        private string _contactMobileNumber;
        public string ContactMobileNumber
        {
            get => _contactMobileNumber;
            set
            {
                _contactMobileNumber = value;
                OnPropertyChanged("ContactMobileNumber");
            }
        }
        /// <summary>
        /// Stores a Code instance. The reflection copy shares it by reference, just as it does for
        /// Currency and the Location defaults.
        /// </summary>
        private Code _environment;
        public Code Environment
        {
            get => _environment;
            set
            {
                _environment = value;
                OnPropertyChanged("Environment");
            }
        }

        /// <summary>
        /// Only the service constructor assigns this field. GetLatestAppConfig dereferences it
        /// without a check, so it must be non-null before that method runs.
        /// </summary>
        private IAppConfigService _appConfigService;

        /// <summary>
        /// Leaves _appConfigService null. An object built this way can hold and bind values, but
        /// calling GetLatestAppConfig on it throws a NullReferenceException.
        /// </summary>
        public AppConfig()
        {
        }

        /// <summary>
        /// Stores the service first and then loads from it. This order is required because
        /// GetLatestAppConfig reads the field, so the object is already filled when the caller
        /// receives it.
        /// </summary>
        public AppConfig(IAppConfigService appConfigService)
        {
            _appConfigService = appConfigService;
            GetLatestAppConfig();
        }

        /// <summary>
        /// Refreshes this instance in place instead of returning a new object. It asks the service
        /// for its latest config, then copies each property that has both a getter and a setter,
        /// matched by name, from that object onto this one.
        /// </summary>
        public void GetLatestAppConfig()
        {
            // If the service returns null, the first GetValue call below throws a TargetException.
            // Reflection needs a target object to read an instance property.
            AppConfig lastConfig = _appConfigService.GetLatestAppConfig();

            // GetProperties returns the public properties of AppConfig, including inherited ones.
            // Any public read/write property declared on DomainObject is therefore copied too.
            var getProps = typeof(AppConfig).GetProperties().Where(x => x.CanRead).ToList();
            var setProps = typeof(AppConfig).GetProperties().Where(x => x.CanWrite).ToList();
            foreach (var getProp in getProps)
            {
                // A property is copied only when its name appears in both lists. For example,
                // Currency is readable and writable, so it passes; a get-only property would be
                // left untouched.
                if (setProps.Any(x => x.Name == getProp.Name))
                {
                    var setProp = setProps.First(x => x.Name == getProp.Name);
                    if (setProp.CanWrite)
                    {
                        // Reads the value from lastConfig and writes it through this instance's
                        // setter, so OnPropertyChanged fires once for each copied property.
                        // Strings and booleans end up with equal values. Currency, Location and
                        // Code end up as the same instances held by lastConfig, not copies.
                        setProp.SetValue(this, getProp.GetValue(lastConfig));
                    }
                }
            }
        }
    }
}
