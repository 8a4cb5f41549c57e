/*
 * Loads, edits and saves one product in a dialog, together with its material and process attribute
 * rows, its image attachments and its manufacturing processes. OnDialogOpened reads the mode and
 * product ID and calls Load; saves and cancels go back through Load as well, keyed by _productID,
 * which comes from the parameters or from the first insert. Lookups open other dialogs below the
 * clicked control and write the chosen customer or vendor into the product. A browsed image stays
 * pending until a separate image save, which needs the product to have an ID.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Production.Models;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Dialog of one product, opened by ProductList: mode New starts an empty product, mode Show
    /// (or Edit) loads the one whose "product_id" is passed. It edits the product with its material
    /// and process attributes, keeps its image attachments and shows its manufacturing route.
    /// Closing with "true" returns the saved product as "Product".
    /// </summary>
    public class ProductDetailsDialogViewModel : SelfEnableDetailsViewModelBase<Product, IProductService>, IDialogAware
    {
        #region 변수
        private readonly IDialogService _dialogService;
        private readonly IProductManufacturingProcessService _productManufacturingProcessService;
        private readonly FileAttachTypeCodes _fileAttachTypeCodes;
        /// <summary>
        /// ID of the product being edited. It comes from the dialog parameters or from AddProduct
        /// on the first save, and Load and the image list read it.
        /// </summary>
        private int _productID;
        /// <summary>
        /// An image picked by browsing but not stored yet. A successful image save clears it, and
        /// so does Load.
        /// </summary>
        private FileAttach _newProductImage;
        private ObservableCollection<FileAttach> _productImages;
        private ObservableCollection<ProductManufacturingProcess> _productManufacturingProcessList;
        #endregion

        #region 생성자
        public ProductDetailsDialogViewModel(IProductService productService, ILoginUser loginUser, IEventAggregator eventAggregator, IDialogService dialogService,
                                             IProductManufacturingProcessService productManufacturingProcessService,
                                             ProductType1Codes productType1Codes, ProductType2Codes productType2Codes, UOMCodes uomCodes,
                                             ProductCategory1Codes productCategory1Codes, MaterialTypeCodes materialTypeCodes,
                                             BackSheetTypeCodes backSheetTypeCodes, AdhesiveTypeCodes adhesiveTypeCodes,
                                             CoatingTypeCodes coatingTypeCodes, PaperTubeTypeCodes paperTubeTypeCodes,
                                             EngravingTypeCodes engravingTypeCodes, PrintingResolutionCodes printingResolutionCodes,
                                             DotDensityCodes dotDensityCodes, FileAttachTypeCodes fileAttachTypeCodes)
            : base(productService, loginUser, eventAggregator)
        {
            _dialogService = dialogService;
            _productManufacturingProcessService = productManufacturingProcessService;
            _fileAttachTypeCodes = fileAttachTypeCodes;
            // Injected code lists, exposed for binding the product's choice fields.
            FirstProductTypes = productType1Codes;
            SecondProductTypes = productType2Codes;
            UOMs = uomCodes;
            FirstProductCategories = productCategory1Codes;
            MaterialTypes = materialTypeCodes;
            BackSheetTypes = backSheetTypeCodes;
            AdhesiveTypes = adhesiveTypeCodes;
            CoatingTypes = coatingTypeCodes;
            PaperTubeTypes = paperTubeTypeCodes;
            EngravingTypes = engravingTypeCodes;
            PrintingResolutions = printingResolutionCodes;
            DotDensities = dotDensityCodes;

            // Each lookup writes only on OK, into the product or into its material attribute row,
            // which Load always creates when it is missing.
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
            CustomerLookupCommand = new DelegateCommand<object>(p => Lookup(p, "CustomerLookupDialog", r => Entity.SoldTo = r.GetValue<Customer>("SelectedCustomer")));
            VendorLookupCommand = new DelegateCommand<object>(p => Lookup(p, "VendorLookupDialog", r => Entity.BoughtFrom = r.GetValue<Vendor>("SelectedVendor")));
            Material1VendorLookupCommand = new DelegateCommand<object>(p => Lookup(p, "VendorLookupDialog", r => Entity.ProductProductAttribute.Material1Vendor = r.GetValue<Vendor>("SelectedVendor")));
            Material2VendorLookupCommand = new DelegateCommand<object>(p => Lookup(p, "VendorLookupDialog", r => Entity.ProductProductAttribute.Material2Vendor = r.GetValue<Vendor>("SelectedVendor")));
            BrowseProductImageCommand = new DelegateCommand(OnBrowseProductImage);
            SaveProductImageCommand = new DelegateCommand(OnSaveProductImage);
            DeleteProductImagesCommand = new DelegateCommand(OnDeleteProductImages);

            Title = (string)Application.Current.Resources["Title.Product"];
        }
        #endregion

        #region 명령
        public DelegateCommand<string> CloseDialogCommand { get; private set; }
        public DelegateCommand<object> CustomerLookupCommand { get; private set; }
        public DelegateCommand<object> VendorLookupCommand { get; private set; }
        public DelegateCommand<object> Material1VendorLookupCommand { get; private set; }
        public DelegateCommand<object> Material2VendorLookupCommand { get; private set; }
        public DelegateCommand BrowseProductImageCommand { get; private set; }
        public DelegateCommand SaveProductImageCommand { get; private set; }
        public DelegateCommand DeleteProductImagesCommand { get; private set; }
        #endregion

        #region 프로퍼티
        public string Title { get; private set; }
        public ProductType1Codes FirstProductTypes { get; private set; }
        public ProductType2Codes SecondProductTypes { get; private set; }
        public UOMCodes UOMs { get; private set; }
        public ProductCategory1Codes FirstProductCategories { get; private set; }
        public MaterialTypeCodes MaterialTypes { get; private set; }
        public BackSheetTypeCodes BackSheetTypes { get; private set; }
        public AdhesiveTypeCodes AdhesiveTypes { get; private set; }
        public CoatingTypeCodes CoatingTypes { get; private set; }
        public PaperTubeTypeCodes PaperTubeTypes { get; private set; }
        public EngravingTypeCodes EngravingTypes { get; private set; }
        public PrintingResolutionCodes PrintingResolutions { get; private set; }
        public DotDensityCodes DotDensities { get; private set; }

        public ObservableCollection<FileAttach> ProductImages
        {
            get { return _productImages; }
            set { SetProperty(ref _productImages, value); }
        }

        public ObservableCollection<ProductManufacturingProcess> ProductManufacturingProcessList
        {
            get { return _productManufacturingProcessList; }
            set { SetProperty(ref _productManufacturingProcessList, value); }
        }
        #endregion

        #region 명령구현
        /// <summary>
        /// Opens a lookup dialog below the clicked control (in device-independent units) and hands
        /// its result to setValue when the user picks one.
        /// </summary>
        private void Lookup(object parameter, string dialogName, Action<IDialogParameters> setValue)
        {
            // The command parameter has to be the clicked control, since it is cast to Control.
            Control control = (Control)parameter;
            // PointToScreen gives device pixels, and TransformFromDevice turns them into
            // device-independent units. For example, at 150% scaling a corner at (300, 150)
            // becomes (200, 100).
            Point point = PresentationSource.FromVisual(control).CompositionTarget.TransformFromDevice.Transform(control.PointToScreen(new Point(0, 0)));
            var parameters = new DialogParameters();
            parameters.Add("X", point.X);
            // Y is moved down by the control's height so that the lookup opens just below the
            // control.
            parameters.Add("Y", point.Y + control.ActualHeight);
            _dialogService.ShowDialog(dialogName, parameters, r =>
            {
                // Only OK applies the pick; any other result leaves the product unchanged.
                if (r.Result == ButtonResult.OK)
                    setValue(r.Parameters);
            });
        }

        /// <summary>
        /// A new product is inserted, a loaded one updated; the product is then read again, so its
        /// attribute rows carry their IDs for the next save.
        /// </summary>
        protected sealed override void OnSave()
        {
            // Invalid input stops the save before anything is written.
            Entity.ValidateProperties();
            if (Entity.HasErrors)
                return;

            // A ProductID of 0 marks a product that has never been saved.
            if (Entity.ProductID == 0)
                _productID = _entityService.AddProduct(Entity, _loginUser);
            else
                _entityService.UpdateProduct(Entity, _loginUser);

            // The form reloads only with a known ID: the new ID after an insert, or the ID the
            // dialog was opened with after an update. The reload also sets the form back to
            // read-only. If AddProduct returns 0, the form stays as it is.
            if (_productID != 0)
                Load(Mode.Edit);
        }

        protected sealed override void OnCancel()
        {
            // Without changes, the form is reloaded at once.
            bool proceed = true;
            if (IsChanged)
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // Prism's ShowDialog waits for the dialog to close, so proceed is set before it is
                // checked. Only No keeps the edits.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r => proceed = r.Result != ButtonResult.No);
            }
            if (proceed)
                Load(_productID == 0 ? Mode.New : Mode.Edit);
        }

        private void OnBrowseProductImage()
        {
            OpenFileDialog fileDialog = new OpenFileDialog { Filter = "Image File (*.jpg;*.bmp;*.gif;*.png)|*.jpg;*.bmp;*.gif;*.png" };
            if (fileDialog.ShowDialog() != true)
                return;

            FileInfo file = new FileInfo(fileDialog.FileName);
            // The parent attachment carries the type and the name without its extension; its one
            // child carries the folder, file name, extension and size.
            _newProductImage = new FileAttach
            {
                FileAttachType = _fileAttachTypeCodes.ListOfCodes.FirstOrDefault(c => c.CodeName == "ProductImage"),
                FileName = Path.GetFileNameWithoutExtension(file.Name)
            };
            _newProductImage.FileAttachList.Add(new FileAttach { FilePath = file.DirectoryName + Path.DirectorySeparatorChar, OriginalFileName = file.Name, Extension = file.Extension, FileSize = file.Length });
            // This is only a preview; nothing is stored until OnSaveProductImage runs.
            Entity.ProductImage = new BitmapImage(new Uri(file.FullName));
        }

        /// <summary>
        /// The image is stored against the product, so the product has to be saved first.
        /// </summary>
        private void OnSaveProductImage()
        {
            // Nothing has been browsed since the last image save or load.
            if (_newProductImage == null)
                return;
            if (Entity.ProductID == 0)
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Information.SaveProductBeforeImage"]);
                _dialogService.ShowDialog("InformationDialog", parameters, null);
                return;
            }
            // On a result of 0 the pending image is kept so the save can be tried again. The list
            // is read again either way.
            if (_entityService.SaveProductImage(Entity, _newProductImage, _loginUser) != 0)
                _newProductImage = null;
            ProductImages = _entityService.GetProductImageListByProductID(Entity.ProductID);
        }

        private void OnDeleteProductImages()
        {
            // Without a selection, the service is not called.
            if (ProductImages == null || !ProductImages.Any(f => f.IsSelected))
                return;
            // The whole list goes to the service, with the selection flags as the user set them.
            _entityService.DeleteProductImages(ProductImages);
            ProductImages = _entityService.GetProductImageListByProductID(Entity.ProductID);
        }

        /// <summary>
        /// Material and process attributes the product does not have yet start as new rows, so
        /// that a save inserts them; loaded ones are marked initialized, so an edit marks them for
        /// update.
        /// </summary>
        private void Load(Mode mode)
        {
            // Show and Edit both read the product by _productID; only New builds an empty one.
            Product product = mode == Mode.New ? new Product() : _entityService.GetProductByID(_productID);
            if (product.ProductProductAttribute == null)
                product.ProductProductAttribute = new ProductProductAttribute { Action = ListAction.Add };
            else
                product.ProductProductAttribute.SetInitialization();
            if (product.ProductProcessAttribute == null)
                product.ProductProcessAttribute = new ProductProcessAttribute { Action = ListAction.Add };
            else
                product.ProductProcessAttribute.SetInitialization();

            // A loaded product is marked initialized and its Action is reset, so only edits made
            // after this point count.
            if (mode != Mode.New)
            {
                product.SetInitialization();
                product.ResetAction();
            }
            // Property changes of the new product are routed to the base's handler.
            product.setEventHandler(_propertyChangedEventHandler);
            Entity = product;
            // A new product starts with an empty image list and no manufacturing processes.
            ProductImages = mode == Mode.New ? new ObservableCollection<FileAttach>() : _entityService.GetProductImageListByProductID(_productID);
            ProductManufacturingProcessList = mode == Mode.New ? null : _productManufacturingProcessService.GetProductManufacturingProcessByProductID(_productID);
            _newProductImage = null;
            // A loaded product opens read-only, while a new one is editable at once.
            IsReadOnly = mode != Mode.New;
            IsChanged = false;
        }
        #endregion

        #region IDialogAware
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// "true" returns OK with the product, once it has been saved; anything else closes with
        /// Cancel.
        /// </summary>
        private void CloseDialog(string parameter)
        {
            // The product is returned in the parameters even on Cancel.
            var parameters = new DialogParameters();
            parameters.Add("Product", Entity);
            // OK needs both "true", in any letter case, and a saved product; an unsaved product
            // closes as Cancel.
            ButtonResult result = parameter?.ToLower() == "true" && Entity.ProductID != 0 ? ButtonResult.OK : ButtonResult.Cancel;
            RequestClose?.Invoke(new DialogResult(result, parameters));
        }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // The opener supplies the mode and the ID, and Load then fills the form from them.
            _mode = parameters.GetValue<Mode>("mode");
            _productID = parameters.GetValue<int>("product_id");
            Load(_mode);
        }
        #endregion
    }
}
