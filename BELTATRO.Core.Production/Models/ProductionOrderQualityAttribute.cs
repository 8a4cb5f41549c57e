/*
 * Holds one quality attribute entry of a production order in the same shape as
 * ProductionOrderExtraAttribute: a referenced ExtraAttribute, its value in separate slots for an
 * ExtraAttributeValue, text, a nullable number and a boolean, and a SortOrder. Only the identifier
 * property differs.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Production.Models
{
    public class ProductionOrderQualityAttribute : DomainObject
    {
        #region Fields
        private int? _productionOrderQualityAttributeID;
        private ExtraAttribute _extraAttribute;
        private ExtraAttributeValue _extraAttributeValue;
        private string _extraAttributeTextValue;
        private double? _extraAttributeNumericValue;
        /// <summary>
        /// Not nullable, so an unset entry reads false and cannot be told apart from an explicit
        /// false.
        /// </summary>
        private bool _extraAttributeBooleanValue;
        private int _sortOrder;
        #endregion

        #region Properties
        /// <summary>
        /// Setters store the value, then call OnPropertyChanged with a literal name that must match
        /// the property for listeners to react; old and new values aren't compared first.
        /// </summary>
        public int? ProductionOrderQualityAttributeID { get => _productionOrderQualityAttributeID; set { _productionOrderQualityAttributeID = value; OnPropertyChanged("ProductionOrderQualityAttributeID"); } }
        public ExtraAttribute ExtraAttribute { get => _extraAttribute; set { _extraAttribute = value; OnPropertyChanged("ExtraAttribute"); } }
        public ExtraAttributeValue ExtraAttributeValue { get => _extraAttributeValue; set { _extraAttributeValue = value; OnPropertyChanged("ExtraAttributeValue"); } }
        public string ExtraAttributeTextValue { get => _extraAttributeTextValue; set { _extraAttributeTextValue = value; OnPropertyChanged("ExtraAttributeTextValue"); } }
        public double? ExtraAttributeNumericValue { get => _extraAttributeNumericValue; set { _extraAttributeNumericValue = value; OnPropertyChanged("ExtraAttributeNumericValue"); } }
        public bool ExtraAttributeBooleanValue { get => _extraAttributeBooleanValue; set { _extraAttributeBooleanValue = value; OnPropertyChanged("ExtraAttributeBooleanValue"); } }
        public int SortOrder { get => _sortOrder; set { _sortOrder = value; OnPropertyChanged("SortOrder"); } }

        #endregion
    }
}
