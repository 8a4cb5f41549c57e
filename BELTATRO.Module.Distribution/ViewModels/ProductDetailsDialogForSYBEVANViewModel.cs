/*
 * Backs a Prism dialog that creates or edits one product, together with its attribute rows, image
 * and QR barcode. OnDialogOpened must run before LoadedCommand fires: it stores the mode, product
 * id and hash code that OnLoad uses to pick a new or a fetched Product. Attribute rows carry a
 * ListAction state. New rows are Create, removed stored rows are Delete, and the Filter predicate
 * hides Delete rows from ProductAttributeCollection. Saving, cancelling and loading call
 * SetInitialization to reset that state, and each outcome is published as a ProductUpdatedEvent
 * tagged with the dialog's hash code. Image and barcode bytes are converted between System.Drawing
 * images and WPF BitmapImages through memory streams.
 */
using System;
using System.IO;

using Microsoft.Win32;

using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;

using System.ComponentModel;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using ZXing;
using ZXing.Common;

using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;

namespace BELTATRO.Module.Distribution.ViewModels {
    /// <summary>
    /// Dialog view model that keeps the product being edited in the base class's Entity and talks
    /// to the product service, event aggregator and dialog service.
    /// </summary>
    public class ProductDetailsDialogForSYBEVANViewModel : SelfEnableDetailsViewModelBase<Product, IProductService>, IDialogAware {
        private DelegateCommand<string> _closeDialogCommand;

        /// <summary>
        /// Opens the customer, vendor, attribute, information and confirmation dialogs.
        /// </summary>
        private IDialogService _dialogService;

        /// <summary>
        /// The injected code lists are stored as given and exposed through the bindable properties
        /// below.
        /// </summary>
        private ProductType1Codes _productType1Codes;
        private ProductType2Codes _productType2Codes;
        private UOMCodes          _uomCodes;
        private ProductCategory1Codes _productCategory1Codes;
        private ProductCategory2Codes _productCategory2Codes;
        private BarcodeTypeCodes      _barcodeTypeCodes;
        private Currencies            _currencies;
        /// <summary>
        /// Set from the "mode" dialog parameter. OnLoad acts only on Mode.New and Mode.Edit, and
        /// does nothing for any other value.
        /// </summary>
        private Mode                  _mode;
        private Locations             _locations;
        
        /// <summary>
        /// Id that OnLoad fetches in Edit mode, taken from the "product_id" dialog parameter.
        /// </summary>
        private int          _productID;
        // barcode
        private BitmapImage barcodeImg;
        // Image
        private string _strName;
        /// <summary>
        /// Full path from the last browse. OnSaveProductImage checks it before encoding the image.
        /// </summary>
        private string _imageName;
        // ProductAttribute
        private ProductAttributeCodes _productAttributeCodes;
        /// <summary>
        /// Filtered view over Entity.ProductAttributeList. It is rebuilt after load, cancel, new
        /// and delete, because the list or its filter changes there.
        /// </summary>
        private ICollectionView       _productAttributeCollection;

        /// <summary>
        /// Built on first use. The string argument decides the dialog result (see CloseDialog).
        /// </summary>
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));

        public DelegateCommand LoadedCommand { get; private set; }
        
        public DelegateCommand<object> CustomerLookupCommand { get; private set; }
        
        public DelegateCommand<object> VendorLookupCommand { get; private set; }

        public DelegateCommand NewCommand    { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand RefreshCommand { get; private set; }

        #region Image
        public DelegateCommand BrowseProductImageCommand { get; private set; }
        public DelegateCommand SaveProductImageCommand { get; private set; }
        public DelegateCommand LoadProductImageCommand { get; private set; }
        #endregion
        /// <summary>
        /// Holds the QR image built by OnMakeBarcodeImage, or stays at its last value when the
        /// product has no barcode.
        /// </summary>
        public BitmapImage BarcodeImg
        {
            get { return barcodeImg; }
            set
            {
                SetProperty(ref barcodeImg, value);
            }
        }

        public ProductType1Codes FirstProductTypes {
            get { return _productType1Codes; }
            set
            {
                SetProperty(ref _productType1Codes, value);
            }
        }

        public ProductType2Codes SecondProductTypes
        {
            get { return _productType2Codes; }
            set
            {
                SetProperty(ref _productType2Codes, value);
            }
        }

        public Locations DefaultLocation
        {
            get { return _locations; }
            set
            {
                SetProperty(ref _locations, value);
            }
        }

        public UOMCodes UOMs
        {
            get { return _uomCodes; }
            set
            {
                SetProperty(ref _uomCodes, value);
            }
        }

        public ProductCategory1Codes FirstProductCategories
        {
            get { return _productCategory1Codes; }
            set
            {
                SetProperty(ref _productCategory1Codes, value);
            }
        }

        public ProductCategory2Codes SecondProductCategories
        {
            get { return _productCategory2Codes; }
            set
            {
                SetProperty(ref _productCategory2Codes, value);
            }
        }

        public BarcodeTypeCodes BarcodeTypes
        {
            get { return _barcodeTypeCodes; }
            set
            {
                SetProperty(ref _barcodeTypeCodes, value);
            }
        }

        public Currencies PriceCurrencies
        {
            get { return _currencies; }
            set
            {
                SetProperty(ref _currencies, value);
            }
        }

        /// <summary>
        /// Replacing the view raises a property change, so the bound grid switches to the new view.
        /// </summary>
        public ICollectionView ProductAttributeCollection
        {
            get { return _productAttributeCollection; }
            set
            {
                SetProperty(ref _productAttributeCollection, value);
            }
        }

        /// <summary>
        /// View filter that hides rows marked Delete. They stay in the entity's list, but the user
        /// no longer sees them.
        /// </summary>
        private bool Filter(object productAttribute)
        {
            ProductAttribute pa = productAttribute as ProductAttribute;
            
            if (pa.Action == ListAction.Delete) return false;
            
            return true;
        }

        public string Message { get; set; }
        public string Title   { get; set; }

        /// <summary>
        /// Only stores dependencies and wires commands. Data is loaded later by OnLoad, after
        /// OnDialogOpened has supplied the mode and id.
        /// </summary>
        public ProductDetailsDialogForSYBEVANViewModel(IProductService productService, ILoginUser loginUser, IEventAggregator ea, 
                                                   IDialogService dialogService, ProductType1Codes productType1Codes, ProductType2Codes productType2Codes, UOMCodes uomCodes, ProductCategory1Codes productCategory1Codes, ProductCategory2Codes productCategory2Codes, BarcodeTypeCodes barcodeTypeCodes, Currencies currencies, 
                                                   Locations locations,
                                                   ProductAttributeCodes productAttributeCodes) : base(productService, loginUser, ea) 
        {
            _dialogService = dialogService;
            _productType1Codes = productType1Codes;
            _productType2Codes = productType2Codes;
            _uomCodes = uomCodes;
            _productCategory1Codes = productCategory1Codes;
            _productCategory2Codes = productCategory2Codes;
            _barcodeTypeCodes = barcodeTypeCodes;
            _currencies = currencies;
            _locations = locations;

            _productAttributeCodes = productAttributeCodes;
            
            LoadedCommand        = new DelegateCommand(OnLoad);
            CustomerLookupCommand = new DelegateCommand<object>(OnCustomerLookup);
            VendorLookupCommand   = new DelegateCommand<object>(OnVendorLookup);

            NewCommand           = new DelegateCommand(OnNew);
            DeleteCommand        = new DelegateCommand(OnDelete);
            RefreshCommand       = new DelegateCommand(OnRefresh);

            BrowseProductImageCommand = new DelegateCommand(OnBrowseProductImage);
            SaveProductImageCommand = new DelegateCommand(OnSaveProductImage);
            LoadProductImageCommand = new DelegateCommand(OnLoadProductImage);

            // Determine Dialog Caption
            Title = (string)Application.Current.Resources["Title.Product"];
        }

        // Lookup Customer
        private void OnCustomerLookup(object parameter)
        {
            // Places the lookup popup right under the clicked control: its top-left corner is
            // turned into screen pixels, then into device-independent units.
            IDialogParameters parameters = new DialogParameters();

            Point relativeLocation = ((Control)parameter).PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual((Control)parameter);
            // TransformFromDevice undoes DPI scaling. For example, screen pixel (300,200) at 150%
            // scaling becomes (200,133.3).
            Point wpfpoint = source.CompositionTarget.TransformFromDevice.Transform(relativeLocation);

            double x = wpfpoint.X;
            double y = wpfpoint.Y;

            parameters.Add("X", x);
            // Adding the control's height moves the popup below it. With a height of 24, Y becomes
            // 157.3 in the example above.
            parameters.Add("Y", y + ((Control)parameter).Height);

            // Only an OK result changes the sold-to customer. A cancelled lookup leaves it as it
            // was.
            _dialogService.ShowDialog("CustomerLookupDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                    Entity.SoldTo = r.Parameters.GetValue<Customer>("SelectedCustomer");
            });
        }

        // Lookup Vendor
        private void OnVendorLookup(object parameter)
        {
            // Same placement as the customer lookup, but anchored to the vendor control.
            IDialogParameters parameters = new DialogParameters();

            Point relativeLocation = ((Control)parameter).PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual((Control)parameter);
            Point wpfpoint = source.CompositionTarget.TransformFromDevice.Transform(relativeLocation);

            double x = wpfpoint.X;
            double y = wpfpoint.Y;

            parameters.Add("X", x);
            parameters.Add("Y", y + ((Control)parameter).Height);

            // On OK, the chosen vendor becomes the product's bought-from vendor.
            _dialogService.ShowDialog("VendorLookupDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                    Entity.BoughtFrom = r.Parameters.GetValue<Vendor>("SelectedVendor");
            });
        }

        // New 
        private void OnNew()
        {
            // Opens the attribute picker and merges the code types the user picks into the
            // attribute list.
            IDialogParameters parameters = new DialogParameters();

            // Code types of the rows still visible are passed as "Filters" to the picker, so rows
            // marked Delete do not count as already present.
            List<CodeType> productAttribute = Entity.ProductAttributeList.Where(p => p.Action != ListAction.Delete).Select(pa => pa.SubCodeType).ToList();
            parameters.Add("Filters", productAttribute);

            _dialogService.ShowDialog("ProductAttributeDialog", parameters, r => {
                if (r.Result == ButtonResult.OK)
                {
                    IDialogParameters parameter = r.Parameters;

                    if (Entity.ProductAttributeList == null) Entity.ProductAttributeList = new ObservableCollection<ProductAttribute>();

                    List<CodeType> codeTypes = parameter.GetValue<List<CodeType>>("SelectedCodeTypes");
                    
                    // Merge rule: a picked code type that matches any existing row by CodeTypeID
                    // puts that row back to Read, which also revives a Delete row. Any other code
                    // type becomes a new Create row. Example: rows A(Read) and B(Delete) with
                    // picks B and C give B(Read) and a new C(Create).
                    foreach (CodeType ct in codeTypes)
                    {
                        bool exist = false;
                        foreach (ProductAttribute pa in Entity.ProductAttributeList)
                        {
                            if (pa.SubCodeType.CodeTypeID.Equals(ct.CodeTypeID))
                            {
                                exist = true;
                                pa.Action = ListAction.Read;
                            }
                        }

                        if (!exist)
                        {
                            ProductAttribute newPa = new ProductAttribute();
                            newPa.Action = ListAction.Create;
                            newPa.SubCodeType = ct;

                            // Each new row gets its own view over the shared attribute code list,
                            // filtered by the row's own Filter, so its value choices are narrowed
                            // per row.
                            newPa.ProductAttributeValues = new CollectionViewSource() { Source = _productAttributeCodes.ListOfCodes }.View;
                            newPa.ProductAttributeValues.Filter = newPa.Filter;

                            Entity.ProductAttributeList.Add(newPa);
                        }
                        exist = false;
                    }
                    // Marks the entity and rows as freshly read after the merge, while the new
                    // rows keep their Create action.
                    SetInitialization();

                    // Uses the list's default view, so other bindings to the same list share this
                    // filter.
                    ProductAttributeCollection = CollectionViewSource.GetDefaultView(Entity.ProductAttributeList);
                    ProductAttributeCollection.Filter = Filter;
                    // Notifies bindings on "DetailList" so views bound to that name re-read.
                    OnPropertyChanged(new PropertyChangedEventArgs("DetailList"));
                }
            });
        }

        // Delete
        private void OnDelete()
        {
            // With nothing selected, only an information message is shown and no row changes.
            if (!Entity.ProductAttributeList.Any(mt => mt.IsSelected))
            {
                IDialogParameters parameters = new DialogParameters();
                string msg = (string)Application.Current.Resources["Information.NotSelected"];
                parameters.Add("Message", msg);

                _dialogService.ShowDialog("InformationDialog", parameters, r => { });
            }
            else
            {
                // Walks backwards, so removing a row does not shift the rows still to be visited.
                for (int i = Entity.ProductAttributeList.Count - 1; i >= 0; i--)
                {
                    ProductAttribute pa = Entity.ProductAttributeList[i];
                    if (pa.IsSelected)
                    {
                        // Stored rows (Read) are only marked Delete and hidden by the filter. Rows
                        // added in this session (Create) are removed outright. Selected rows in
                        // any other state are left as they are.
                        if (pa.Action == ListAction.Read)
                        {
                            pa.Action = ListAction.Delete;
                            pa.IsSelected = false;		// 입력 후 바로 삭제시 IsSelected는 그대로 TRUE이므로	
                        } else if (pa.Action == ListAction.Create)
                        {
                            Entity.ProductAttributeList.Remove(pa);
                        }
                    }
                }

                // Rebuilds the view so the filter is applied to the changed list.
                ProductAttributeCollection = new CollectionViewSource { Source = Entity.ProductAttributeList }.View;
                ProductAttributeCollection.Filter = Filter;
            }
        }

        private void OnRefresh()
        {
            // Re-runs the filter, for example after a row's Action changed without the view seeing
            // it.
            ProductAttributeCollection.Refresh();
        }

        /// <summary>
        /// Runs from LoadedCommand, after OnDialogOpened has set _mode and _productID.
        /// </summary>
        protected void OnLoad()
        {
            Product p1 = null;

            switch (_mode)
            {
                // New mode starts editable and already counted as changed, so cancelling asks for
                // confirmation.
                case Mode.New:
                    // New Mode
                    Entity = new Product();
                    IsReadOnly = false;
                    IsChanged = true;
                    break;
                // Edit mode shows the stored product read-only and unchanged, with its QR image if
                // it has a barcode.
                case Mode.Edit:
                    // Read Data
                    p1 = _entityService.GetProductByID(_productID);

                    Entity = p1;
                    // Attaches the base class's change handler to the freshly fetched entity, so
                    // edits to it are noticed.
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    if (!string.IsNullOrEmpty(Entity.Barcode))
                    {
                        OnMakeBarcodeImage();
                    }

                    Nothing = false;
                    IsReadOnly = true;
                    IsChanged = false;
                    SetInitialization();
                    ProductAttributeCollection = new CollectionViewSource { Source = Entity.ProductAttributeList }.View;
                    break;
            }
        }

        /// <summary>
        /// Throws away edits. A product that was never saved is cancelled through an event, and a
        /// stored one is fetched again.
        /// </summary>
        protected sealed override void OnCancel()
        {
            bool proceed = true;

            // Asks for confirmation when the flag is set or when the entity's action shows a
            // pending create, update or delete.
            if (IsChanged || (Entity != null && (Entity.Action == ListAction.Update || Entity.Action == ListAction.Create || Entity.Action == ListAction.Delete)))
            {
                IDialogParameters parameters = new DialogParameters();
                string msg = (string)Application.Current.Resources["Question.ProceedEvenDataChanged"];
                parameters.Add("Message", msg);

                // Prism's ShowDialog is modal, so the callback has set proceed before the check
                // below runs. Only an explicit No stops the cancel.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        proceed = false;
                });
            }

            if (proceed)
            {
                // For New Mode
                if (Entity.ProductID == 0)
                {
                    _eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("CANCEL", 0, _hashcode));
                }
                else
                {
                    Product p1 = null;

                    // Read Data
                    p1 = _entityService.GetProductByID(Entity.ProductID);

                    Entity = p1;
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    if (!string.IsNullOrEmpty(Entity.Barcode))
                    {
                        OnMakeBarcodeImage();
                    }
                    Nothing = false;
                    IsReadOnly = true;
                    IsChanged = false;
                    SetInitialization();

                    ProductAttributeCollection = new CollectionViewSource { Source = Entity.ProductAttributeList }.View;

                }
            }

        }

        /// <summary>
        /// Returns true when validation finds errors, which tells OnSave to stop.
        /// </summary>
        private bool ChkValidate()
        {
            bool rt = false;

            Entity.ValidateProperties();
            if (Entity.HasErrors)
                rt = true;
            return rt;
        }

        /// <summary>
        /// Validates the entity, rejects duplicates, then adds or updates the product and publishes
        /// the result.
        /// </summary>
        protected sealed override void OnSave()
        {
            if (ChkValidate())
                return;

            Product p = null;
            int newKey;
            
            // When the service reports a duplicate, only a fixed information message is shown and
            // nothing is saved.
            bool chk = _entityService.ChkProduct(_entity, _loginUser);
            
            if (chk)
            {
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("Message", "중복 된 규격이 존재합니다.");
                _dialogService.ShowDialog("InformationDialog",
                                            parameters,
                                            null);
            } else
            {
                // Id 0 means a new product. AddProduct returns the new key, and 0 is treated as
                // failure.
                if (_entity.ProductID == 0)
                {
                    // For New
                    newKey = _entityService.AddProduct(_entity, _loginUser);
                    // 성공
                    if (newKey != 0)
                    {
                        // Storing the key turns later saves of this entity into updates.
                        _entity.ProductID = newKey;
                        p = _entity;

                        IsReadOnly = true;
                        IsChanged = false;

                        // For Summary's Content Changing
                        _eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("NEW", newKey, _hashcode));
                    }
                }
                else
                {
                    // For Update
                    _entityService.UpdateProduct(_entity, _loginUser);

                    IsReadOnly = true;
                    IsChanged = false;

                    // For Summary's Content Changing
                    _eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.ProductID, _hashcode));
                }
                // Runs after an add or an update, including a failed add, and resets every action
                // to Read.
                SetInitialization();

                Nothing = false;

                // Rebuilds the QR image in case the barcode changed.
                if (!string.IsNullOrEmpty(Entity.Barcode))
                {
                    OnMakeBarcodeImage();
                }
            }
        }

        // Browsing Product Image
        private void OnBrowseProductImage()
        {
            // Lets the user pick a picture file and shows it at once. The picture is not stored
            // until SaveProductImageCommand runs.
            FileDialog oFileDialog;

            oFileDialog = new OpenFileDialog();
            oFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            oFileDialog.Filter = "Image File (*.jpg;*.bmp;*.gif;*.png)|*.jpg;*.bmp;*.gif;*.png";

            // The dialog's result is ignored, so a cancelled pick relies on FileName being empty
            // to leave the image alone.
            oFileDialog.ShowDialog();

            _strName = oFileDialog.SafeFileName;
            _imageName = oFileDialog.FileName;

            ImageSourceConverter isc = new ImageSourceConverter();

            if (!string.IsNullOrEmpty(_imageName))
            {
                // Loads the picture from its path with ImageSourceConverter.
                Entity.ProductImage = isc.ConvertFromString(_imageName);
            }
            oFileDialog = null;
        }

        // Save Image
        private void OnSaveProductImage()
        {
            // Needs an image and a product that is already stored, because the image is saved
            // against the product's id.
            if (Entity.ProductImage == null)
            {
                return;
            }

            if (Entity.ProductID == 0)
            {
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("Message", "기본정보를 저장 한 후에 이미지를 등록하세요.");
                _dialogService.ShowDialog("InformationDialog",
                                            parameters,
                                            null);
                return;
            }

            // Re-encodes the shown image as PNG in memory and sends the bytes to the service. The
            // image must be a BitmapSource for the cast to work.
            if (_imageName != "" && Entity.ProductID != 0)
            {
                MemoryStream memoryStream = new MemoryStream();
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create((BitmapSource)Entity.ProductImage));
                encoder.Save(memoryStream);

                memoryStream.Flush();

                _entityService.SaveProductImage(Entity, memoryStream.ToArray(), _loginUser);
            }
        }

        // Read Image
        private void OnLoadProductImage()
        {
            // A null result leaves the current image unchanged.
            byte[] array = _entityService.LoadProductImage(Entity);

            if (array != null)
            {
                MemoryStream stream = new MemoryStream();
                stream.Write(array, 0, array.Length);
                stream.Position = 0;

                // The stored bytes are decoded with System.Drawing and then re-encoded as PNG into
                // a second stream, which the BitmapImage reads.
                System.Drawing.Image img = System.Drawing.Image.FromStream(stream);

                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                MemoryStream ms = new MemoryStream();
                img.Save(ms, ImageFormat.Png);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                bi.StreamSource = ms;
                bi.EndInit();

                Entity.ProductImage = bi;
            }
        }

        private void SetInitialization()
        {
            // Marks the entity and its attribute rows as freshly read, so later edits count as
            // changes from this point.
            Entity.Action = ListAction.Read;
            Entity.SetInitialization();
        }

        #region IDialogAware

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// The strings "true" and "false" give OK and Cancel in any letter case. Any other value,
        /// or null, gives None. The current product is always returned as "Product".
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;

            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            IDialogParameters pars = new DialogParameters();
            pars.Add("Product", _entity);
            RaiseRequestClose(new DialogResult(result, pars));
        }

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }

        /// <summary>
        /// The dialog can always be closed.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        /// <summary>
        /// Stores the opening parameters. OnLoad depends on _mode and _productID, and every
        /// ProductUpdatedEvent from this dialog carries _hashcode.
        /// </summary>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");

            _mode = parameters.GetValue<Mode>("mode");
            _productID = (int)parameters.GetValue<int>("product_id");
            _hashcode = parameters.GetValue<int>("HashCode");
        }

        #endregion IDialogAware

        // BarCode
        private void OnMakeBarcodeImage()
        {
            // Renders Entity.Barcode as a fixed 120x120 QR code whatever barcode type is chosen.
            // Any error is shown in a message box instead of being thrown.
            try
            {
                System.Drawing.Image image = null;
                BitmapImage src = new BitmapImage();

                using (MemoryStream memory = new MemoryStream())
                {
                    // PureBarcode leaves out the text under the code, so the image holds only the
                    // symbol.
                    ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
                    {
                        Format = BarcodeFormat.QR_CODE,
                        Options = new EncodingOptions
                        {
                            Height = 120,
                            Width = 120,
                            PureBarcode = true
                        }
                    };

                    image = writer.Write(Entity.Barcode);
                    // The bitmap is written as JPEG into memory and rewound, so the BitmapImage
                    // reads it from the start.
                    image.Save(memory, ImageFormat.Jpeg);
                    memory.Position = 0;

                    src.BeginInit();
                    src.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    // OnLoad makes EndInit read the whole stream at once, so the stream can be
                    // disposed when the using block ends.
                    src.CacheOption = BitmapCacheOption.OnLoad;
                    src.UriSource = null;
                    src.StreamSource = memory;
                    src.EndInit();

                    BarcodeImg = src;
                }
            }
            catch (Exception result)
            {
                MessageBox.Show(result.Message);
            }
        }
    }
}
