/*
 * Shows one product, read-only, in a navigation region, together with nine code lists that are
 * exposed as properties. OnNavigatedTo drives the work. It first stores the incoming HashCode.
 * Then, only for the "Show" command, it fetches the product by ID through the product service and
 * resets Nothing, IsReadOnly and IsChanged. Any other command updates only the hash code. The
 * other two INavigationAware members are explicit implementations that pass straight to the base
 * class's methods of the same name.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Regions;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Read-only details of the product selected in ProductList, shown in the "ProductDetails"
    /// region: the list navigates here with Command "Show", EntityCount, ProductID and HashCode.
    /// New and changed products are edited in ProductDetailsDialog.
    /// </summary>
    public class ProductDetailsViewModel : SimpleDetailsViewModelBase<Product, IProductService>, INavigationAware
    {
        #region 생성자, 소멸자
        /// <summary>
        /// The service, login user and event aggregator go to the base class. The nine code lists
        /// are kept only to expose them as properties.
        /// </summary>
        public ProductDetailsViewModel(IProductService productService, ILoginUser loginUser, IEventAggregator eventAggregator,
                                       ProductCategory1Codes productCategory1Codes, MaterialTypeCodes materialTypeCodes,
                                       BackSheetTypeCodes backSheetTypeCodes, AdhesiveTypeCodes adhesiveTypeCodes,
                                       CoatingTypeCodes coatingTypeCodes, PaperTubeTypeCodes paperTubeTypeCodes,
                                       EngravingTypeCodes engravingTypeCodes, PrintingResolutionCodes printingResolutionCodes,
                                       DotDensityCodes dotDensityCodes)
            : base(productService, loginUser, eventAggregator)
        {
            FirstProductCategories = productCategory1Codes;
            MaterialTypes = materialTypeCodes;
            BackSheetTypes = backSheetTypeCodes;
            AdhesiveTypes = adhesiveTypeCodes;
            CoatingTypes = coatingTypeCodes;
            PaperTubeTypes = paperTubeTypeCodes;
            EngravingTypes = engravingTypeCodes;
            PrintingResolutions = printingResolutionCodes;
            DotDensities = dotDensityCodes;
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// Each code list is set once in the constructor, and the private setter stops outside code
        /// from replacing it.
        /// </summary>
        public ProductCategory1Codes FirstProductCategories { get; private set; }
        public MaterialTypeCodes MaterialTypes { get; private set; }
        public BackSheetTypeCodes BackSheetTypes { get; private set; }
        public AdhesiveTypeCodes AdhesiveTypes { get; private set; }
        public CoatingTypeCodes CoatingTypes { get; private set; }
        public PaperTubeTypeCodes PaperTubeTypes { get; private set; }
        public EngravingTypeCodes EngravingTypes { get; private set; }
        public PrintingResolutionCodes PrintingResolutions { get; private set; }
        public DotDensityCodes DotDensities { get; private set; }
        #endregion

        #region INavigationAware
        /// <summary>
        /// These explicit implementations forward to the base class's matching methods, while
        /// OnNavigatedTo is implemented publicly here.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext) => base.IsNavigationTarget(navigationContext);

        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext) => base.OnNavigatedFrom(navigationContext);

        /// <summary>
        /// Without a ProductID (an empty list sends EntityCount 0 and none) nothing is shown;
        /// otherwise the product is read again. The list's delete sends a ProductID but no
        /// EntityCount, so the ID decides.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // HashCode is read before the Command check, so a navigation that is not "Show" still
            // updates it.
            _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");
            if (navigationContext.Parameters.GetValue<string>("Command") != "Show")
                return;

            int productID = navigationContext.Parameters.GetValue<int>("ProductID");
            // On every Show, a non-zero ID is fetched again from the service rather than taken as
            // an object from the caller, and ID 0 skips the call and clears Entity.
            Entity = productID == 0 ? null : _entityService.GetProductByID(productID);
            // Nothing is true both for ID 0 and when the service returns null for a non-zero ID.
            Nothing = Entity == null;
            // Read-only and unchanged are forced on every Show, so edit state from a previous
            // product does not carry over.
            IsReadOnly = true;
            IsChanged = false;
        }
        #endregion
    }
}
