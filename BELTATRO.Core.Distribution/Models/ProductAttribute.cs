using BELTATRO.Core.Codes;
using System.ComponentModel;

// 제품 속성
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 제품 속성. The standard product screens fill it from an ExtraAttribute and its value; the
    /// SYBEVAN screens from a sub code type of the product attribute codes, offering that type's
    /// codes through ProductAttributeValues.
    /// </summary>
    public class ProductAttribute : Classes.DomainObject
    {
        private int _productAttributeID;
        public int ProductAttributeID { get => _productAttributeID; set { _productAttributeID = value; OnPropertyChanged("ProductAttributeID"); } }

        private ExtraAttribute _extraAttribute;
        public ExtraAttribute ExtraAttribute { get => _extraAttribute; set { _extraAttribute = value; OnPropertyChanged("ExtraAttribute"); } }

        private ExtraAttributeValue _productAttributeValue;
        public ExtraAttributeValue ProductAttributeValue { get => _productAttributeValue; set { _productAttributeValue = value; OnPropertyChanged("ProductAttributeValue"); } }

        private string _productAttributeTextValue;
        public string ProductAttributeTextValue { get => _productAttributeTextValue; set { _productAttributeTextValue = value; OnPropertyChanged("ProductAttributeTextValue"); } }

        private double? _productAttributeNumericValue;
        public double? ProductAttributeNumericValue { get => _productAttributeNumericValue; set { _productAttributeNumericValue = value; OnPropertyChanged("ProductAttributeNumericValue"); } }

        private CodeType _subCodeType;
        public CodeType SubCodeType { get => _subCodeType; set { _subCodeType = value; OnPropertyChanged("SubCodeType"); } }

        private ICollectionView _productAttributeValues;
        /// <summary>
        /// The value codes; the current item is the chosen value. Moving it counts as a change of
        /// this row, as a property change does.
        /// </summary>
        public ICollectionView ProductAttributeValues
        {
            get => _productAttributeValues;
            set
            {
                _productAttributeValues = value;
                if (value != null) value.CurrentChanged += (s, e) => OnPropertyChanged("ProductAttributeValues");
                OnPropertyChanged("ProductAttributeValues");
            }
        }

        /// <summary>
        /// Filter of ProductAttributeValues: keeps the codes that belong to this attribute's sub
        /// code type.
        /// </summary>
        public bool Filter(object item)
        {
            return item is Code code && SubCodeType != null && code.SubCodeTypeID == SubCodeType.CodeTypeID;
        }
    }
}
