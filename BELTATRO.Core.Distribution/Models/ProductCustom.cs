/*
 * Holds one set of custom specification values for a product as an object that announces its
 * changes. Each public property wraps a private field, and every setter stores the new value and
 * then calls OnPropertyChanged, inherited from DomainObject, with that property's own name. No
 * setter compares the old and new values, so assigning the same value again still raises a
 * notification. Nothing here validates, links or computes values; the fields hold only what
 * callers assign.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;

namespace BELTATRO.Core.Distribution.Models
{
    public class ProductCustom : DomainObject
    {
        /// <summary>
        /// Fields start as zero, null or false until assigned. The nullable doubles and int keep
        /// null apart from zero, so an unset size or count is not mistaken for a real zero.
        /// </summary>
        private int _productCustomID;
        private int _productID;
        private Code _material1;
        private double? _material1Width;
        private double? _material1Height;
        private Code _material2;
        private double? _material2Width;
        private double? _material2Height;
        private Code _backsheet;
        private Code _adhesive;
        private Code _coatingType;
        private Code _paperTubeType;
        private string _color;
        private Code _foilType;
        private int? _numberOfFoil;
        private bool _deletedFlag;

        public int ProductCustomID
        {
            get { return _productCustomID; }
            set
            {
                _productCustomID = value;
                // The string passed must match the property name exactly, since it is the only
                // thing that tells OnPropertyChanged which property changed; renaming one without
                // the other would report a name that no longer exists.
                OnPropertyChanged("ProductCustomID");
            }
        }
        public int ProductID
        {
            get { return _productID; }
            set
            {
                _productID = value;
                OnPropertyChanged("ProductID");
            }
        }
        public Code Material1
        {
            get { return _material1; }
            set
            {
                _material1 = value;
                OnPropertyChanged("Material1");
            }
        }
        /// <summary>
        /// Width and height are separate nullables, and setting one leaves the other unchanged.
        /// Either may be null while the other holds a value, for example a width of 2.5 with a null
        /// height.
        /// </summary>
        public double? Material1Width
        {
            get { return _material1Width; }
            set
            {
                _material1Width = value;
                OnPropertyChanged("Material1Width");
            }
        }
        public double? Material1Height
        {
            get { return _material1Height; }
            set
            {
                _material1Height = value;
                OnPropertyChanged("Material1Height");
            }
        }
        /// <summary>
        /// Material2 and its sizes use fields separate from Material1's, so a change to one
        /// material never alters the other.
        /// </summary>
        public Code Material2
        {
            get { return _material2; }
            set
            {
                _material2 = value;
                OnPropertyChanged("Material2");
            }
        }
        public double? Material2Width
        {
            get { return _material2Width; }
            set
            {
                _material2Width = value;
                OnPropertyChanged("Material2Width");
            }
        }
        public double? Material2Height
        {
            get { return _material2Height; }
            set
            {
                _material2Height = value;
                OnPropertyChanged("Material2Height");
            }
        }
        public Code Backsheet
        {
            get { return _backsheet; }
            set
            {
                _backsheet = value;
                OnPropertyChanged("Backsheet");
            }
        }
        public Code Adhesive
        {
            get { return _adhesive; }
            set
            {
                _adhesive = value;
                OnPropertyChanged("Adhesive");
            }
        }
        public Code CoatingType
        {
            get { return _coatingType; }
            set
            {
                _coatingType = value;
                OnPropertyChanged("CoatingType");
            }
        }
        public Code PaperTubeType
        {
            get { return _paperTubeType; }
            set
            {
                _paperTubeType = value;
                OnPropertyChanged("PaperTubeType");
            }
        }
        /// <summary>
        /// Color is the only free-text value here. Unlike the Code-typed properties, it accepts any
        /// string, including empty or null, without a check.
        /// </summary>
        public string Color
        {
            get { return _color; }
            set
            {
                _color = value;
                OnPropertyChanged("Color");
            }
        }
        public Code FoilType
        {
            get { return _foilType; }
            set
            {
                _foilType = value;
                OnPropertyChanged("FoilType");
            }
        }
        public int? NumberOfFoil
        {
            get { return _numberOfFoil; }
            set
            {
                // There is no range check, so a negative count or a null is stored and announced
                // exactly as given.
                _numberOfFoil = value;
                OnPropertyChanged("NumberOfFoil");
            }
        }

        public bool DeletedFlag
        {
            get { return _deletedFlag; }
            set
            {
                // The flag is only stored and announced. Setting it to true does not clear any
                // other field here.
                _deletedFlag = value;
                OnPropertyChanged("DeletedFlag");
            }
        }
    }
}
