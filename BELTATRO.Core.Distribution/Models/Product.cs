/*
 * Holds a product master record: identity, names and type codes, unit of measure, inventory and
 * serial-tracking flags, prices and cost, category codes, dimensions, barcodes, a customer and a
 * vendor, attribute lists, attachments and an image. Unlike Price, the setters here only store the
 * value and raise OnPropertyChanged, and they never change Action. Setting ProductType2 also
 * recomputes ProductProductAttributeVisibility. The two collections are created on first read. The
 * two overrides at the end run the base SetInitialization or ResetAction and then carry it to each
 * item of ProductAttributeList.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Linq;

namespace BELTATRO.Core.Distribution.Models
{
    public class Product : DomainObject
    {
        private int _productID;
        /// <summary>
        /// References another Product instance, and the setter stores whatever it is given without
        /// any check.
        /// </summary>
        private Product _endProduct;
        private string _productNumber;
        private string _productName;
        private Code _productType1;
        private Code _productType2;
        private string _productDescription;
        private Code _uom;
        private int _unitDecimalPoint;
        private string _standard;
        private bool _inventoryControlled;
        private bool _serialTracked;
        private double _listPrice;
        private double _currentCost;
        private Currency _currency;
        private bool _taxable;
        private Code _productCategory1;
        private Code _productCategory2;
        private Code _productCategory3;
        private Code _productCategory4;
        private double _height;
        private double _width;
        private double _depth;
        private double _weight;
        private string _barcode;
        private Code _barcodeType;
        private string _manufacturerBarcode;
        private Code _manufacturerBarcodeType;
        private Customer _customer;
        private Vendor _vendor;
        private int _serialBarcodeSizeFrom;
        private int _serialBarcodeSizeTo;
        private bool _lotManaged;
        private ObservableCollection<ProductAttribute> _productAttributeList;
        private bool _hasIntermediateProduct;
        /// <summary>
        /// Typed as object, so any value can be stored. Nothing here restricts its form.
        /// </summary>
        private object _productImage;
        private ObservableCollection<FileAttach> _fileAttachList;
        private bool _deletedFlag;
        private ProductProductAttribute _productProductAttribute;
        private ProductProcessAttribute _productProcessAttribute;
        private Boolean _productProductAttributeVisibility;

        public int ProductID
        {
            get { return _productID; }
            set { _productID = value; OnPropertyChanged("ProductID"); }
        }

        public Product EndProduct
        {
            get { return _endProduct; }
            set { _endProduct = value; OnPropertyChanged("EndProduct"); }
        }

        public string ProductNumber
        {
            get { return _productNumber; }
            set { _productNumber = value; OnPropertyChanged("ProductNumber"); }
        }

        /// <summary>
        /// [Required] on a string rejects null, empty and, by default, whitespace-only names during
        /// validation. The setter itself accepts anything.
        /// </summary>
        [Required]
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; OnPropertyChanged("ProductName"); }
        }

        /// <summary>
        /// ProductType1 is only marked [Required]. Unlike ProductType2, its setter has no side
        /// effect.
        /// </summary>
        [Required]
        public Code ProductType1
        {
            get { return _productType1; }
            set { _productType1 = value; OnPropertyChanged("ProductType1"); }
        }

        [Required]
        public Code ProductType2
        {
            get { return _productType2; }
            set { _productType2 = value;
                // The visibility flag is worked out from the new value before the ProductType2
                // notification, so listeners hear ProductProductAttributeVisibility change first.
                // A code whose CodeName is exactly "Product" turns it on, while null, "product" or
                // any other name turns it off.
                if (_productType2 == null ) ProductProductAttributeVisibility = false;
                else if (ProductType2.CodeName.Equals("Product")) ProductProductAttributeVisibility = true;
                else ProductProductAttributeVisibility = false;
                OnPropertyChanged("ProductType2"); }
        }

        public string ProductDescription
        {
            get { return _productDescription; }
            set { _productDescription = value; OnPropertyChanged("ProductDescription"); }
        }

        [Required]
        public Code UOM
        {
            get { return _uom; }
            set { _uom = value; OnPropertyChanged("UOM"); }
        }

        public int UnitDecimalPoint
        {
            get { return _unitDecimalPoint; }
            set { _unitDecimalPoint = value; OnPropertyChanged("UnitDecimalPoint"); }
        }

        public string Standard
        {
            get { return _standard; }
            set { _standard = value; OnPropertyChanged("Standard"); }
        }

        /// <summary>
        /// InventoryControlled, SerialTracked, LotManaged and Taxable are independent booleans, and
        /// no setter here keeps them consistent with one another.
        /// </summary>
        public bool InventoryControlled
        {
            get { return _inventoryControlled; }
            set { _inventoryControlled = value; OnPropertyChanged("InventoryControlled"); }
        }

        public bool SerialTracked
        {
            get { return _serialTracked; }
            set { _serialTracked = value; OnPropertyChanged("SerialTracked"); }
        }

        public double ListPrice
        {
            get { return _listPrice; }
            set { _listPrice = value; OnPropertyChanged("ListPrice"); }
        }

        public double CurrentCost
        {
            get { return _currentCost; }
            set { _currentCost = value; OnPropertyChanged("CurrentCost"); }
        }

        public Currency Currency
        {
            get { return _currency; }
            set { _currency = value; OnPropertyChanged("Currency"); }
        }

        public bool Taxable
        {
            get { return _taxable; }
            set { _taxable = value; OnPropertyChanged("Taxable"); }
        }

        public Code ProductCategory1
        {
            get { return _productCategory1; }
            set { _productCategory1 = value; OnPropertyChanged("ProductCategory1"); }
        }

        public Code ProductCategory2
        {
            get { return _productCategory2; }
            set { _productCategory2 = value; OnPropertyChanged("ProductCategory2"); }
        }

        public Code ProductCategory3
        {
            get { return _productCategory3; }
            set { _productCategory3 = value; OnPropertyChanged("ProductCategory3"); }
        }

        public Code ProductCategory4
        {
            get { return _productCategory4; }
            set { _productCategory4 = value; OnPropertyChanged("ProductCategory4"); }
        }

        /// <summary>
        /// Height, Width, Depth and Weight are plain doubles with no unit or range check in their
        /// setters, so a negative value is stored as given.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set { _height = value; OnPropertyChanged("Height"); }
        }

        public double Width
        {
            get { return _width; }
            set { _width = value; OnPropertyChanged("Width"); }
        }

        public double Depth
        {
            get { return _depth; }
            set { _depth = value; OnPropertyChanged("Depth"); }
        }

        public double Weight
        {
            get { return _weight; }
            set { _weight = value; OnPropertyChanged("Weight"); }
        }

        /// <summary>
        /// Barcode and ManufacturerBarcode are free strings. Their BarcodeType and
        /// ManufacturerBarcodeType codes are set separately, and nothing here checks that the text
        /// matches the type.
        /// </summary>
        public string Barcode
        {
            get { return _barcode; }
            set { _barcode = value; OnPropertyChanged("Barcode"); }
        }

        public Code BarcodeType
        {
            get { return _barcodeType; }
            set { _barcodeType = value; OnPropertyChanged("BarcodeType"); }
        }

        public string ManufacturerBarcode
        {
            get { return _manufacturerBarcode; }
            set { _manufacturerBarcode = value; OnPropertyChanged("ManufacturerBarcode"); }
        }

        public Code ManufacturerBarcodeType
        {
            get { return _manufacturerBarcodeType; }
            set { _manufacturerBarcodeType = value; OnPropertyChanged("ManufacturerBarcodeType"); }
        }

        /// <summary>
        /// SoldTo and BoughtFrom are backed by _customer and _vendor. The notifications carry the
        /// property names, so bindings must use SoldTo and BoughtFrom.
        /// </summary>
        public Customer SoldTo
        {
            get { return _customer; }
            set { _customer = value; OnPropertyChanged("SoldTo"); }
        }

        public Vendor BoughtFrom
        {
            get { return _vendor; }
            set { _vendor = value; OnPropertyChanged("BoughtFrom"); }
        }

        /// <summary>
        /// Stored independently of SerialBarcodeSizeTo, and no ordering between the two is enforced
        /// here.
        /// </summary>
        public int SerialBarcodeSizeFrom
        {
            get { return _serialBarcodeSizeFrom; }
            set { _serialBarcodeSizeFrom = value; OnPropertyChanged("SerialBarcodeSizeFrom"); }
        }

        public int SerialBarcodeSizeTo
        {
            get { return _serialBarcodeSizeTo; }
            set { _serialBarcodeSizeTo = value; OnPropertyChanged("SerialBarcodeSizeTo"); }
        }

        public bool LotManaged
        {
            get { return _lotManaged; }
            set { _lotManaged = value; OnPropertyChanged("LotManaged"); }
        }

        /// <summary>
        /// The getter never returns null. The first read, or the first read after null has been
        /// assigned, creates an empty collection and stores it without raising OnPropertyChanged.
        /// Only assigning a collection through the setter raises the notification.
        /// </summary>
        public ObservableCollection<ProductAttribute> ProductAttributeList
        {
            get
            {
                if (_productAttributeList == null)
                    _productAttributeList = new ObservableCollection<ProductAttribute>();
                return _productAttributeList;
            }
            set { _productAttributeList = value; OnPropertyChanged("ProductAttributeList"); }
        }

        public bool HasIntermediateProduct
        {
            get { return _hasIntermediateProduct; }
            set { _hasIntermediateProduct = value; OnPropertyChanged("HasIntermediateProduct"); }
        }

        public object ProductImage
        {
            get { return _productImage; }
            set { _productImage = value; OnPropertyChanged("ProductImage"); }
        }

        /// <summary>
        /// Created lazily in the same way as ProductAttributeList. Unlike that list, its items are
        /// not reached by the overrides below.
        /// </summary>
        public ObservableCollection<FileAttach> FileAttachList
        {
            get {
                if (_fileAttachList == null)
                    _fileAttachList = new ObservableCollection<FileAttach>();
                return _fileAttachList; }
            set { _fileAttachList = value; OnPropertyChanged("FileAttachList"); }
        }

        /// <summary>
        /// A plain flag: setting it neither removes the product nor changes Action here.
        /// </summary>
        public bool DeletedFlag
        {
            get { return _deletedFlag; }
            set { _deletedFlag = value; OnPropertyChanged("DeletedFlag");  }
        }

        /// <summary>
        /// Neither attribute object is created lazily, so both stay null until assigned.
        /// </summary>
        public ProductProductAttribute ProductProductAttribute
        {
            get { return _productProductAttribute; }
            set { _productProductAttribute = value; OnPropertyChanged("ProductProductAttribute"); }
        }

        public ProductProcessAttribute ProductProcessAttribute
        {
            get { return _productProcessAttribute; }
            set { _productProcessAttribute = value; OnPropertyChanged("ProductProcessAttribute"); }
        }

        /// <summary>
        /// ProductType2 overwrites this on every set, so a value assigned directly lasts only until
        /// ProductType2 is next set.
        /// </summary>
        public Boolean ProductProductAttributeVisibility
        {
            get { return _productProductAttributeVisibility; }
            set { _productProductAttributeVisibility = value; OnPropertyChanged("ProductProductAttributeVisibility");  }
        }

        #region [param ChildEntityDomainObject]

        /// <summary>
        /// Runs the base initialization first, then calls SetInitialization on each
        /// ProductAttribute. Reading ProductAttributeList here creates an empty list if none
        /// exists, so the loop never meets null.
        /// </summary>
        public override void SetInitialization()
        {
            base.SetInitialization();

            // ToList takes a copy, so the loop walks a snapshot of the collection and can use
            // List.ForEach. Only the attribute items are reached, not FileAttachList, EndProduct
            // or the other referenced objects.
            ProductAttributeList.ToList().ForEach(pa => pa.SetInitialization());
        }

        /// <summary>
        /// Mirrors SetInitialization: the base ResetAction runs first, then each ProductAttribute
        /// resets its own Action, so one call resets the product and all its attributes together.
        /// </summary>
        public override void ResetAction()
        {
            base.ResetAction();

            ProductAttributeList.ToList().ForEach(pa => pa.ResetAction());
        }

        #endregion [param ChildEntityDomainObject]
    }
}
