/*
 * Holds one attribute entry of a production order: the ExtraAttribute it refers to, its value in
 * separate slots (a chosen ExtraAttributeValue, free text, a nullable number, a boolean) and a
 * SortOrder. Every setter stores the field and then calls OnPropertyChanged.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Production.Models
{
    public class ProductionOrderExtraAttribute : DomainObject
    {
        #region Fields
        private int? _productionOrderExtraAttributeID;
        private ExtraAttribute _extraAttribute;
        private ExtraAttributeValue _extraAttributeValue;
        private string _extraAttributeTextValue;
        private double? _extraAttributeNumericValue;
        /// <summary>
        /// Not nullable, so an unset entry reads false and can't be told apart from an explicit
        /// false, unlike the nullable numeric slot above.
        /// </summary>
        private bool _extraAttributeBooleanValue;
        private int _sortOrder;
        #endregion

        #region Properties
        /// <summary>
        /// Each setter passes its property name as a string literal, so renaming a property without
        /// changing the literal sends the old name to listeners; values aren't compared, so
        /// assigning the same value still raises the event.
        /// </summary>
        public int? ProductionOrderExtraAttributeID { get => _productionOrderExtraAttributeID; set { _productionOrderExtraAttributeID = value; OnPropertyChanged("ProductionOrderExtraAttributeID"); } }
        public ExtraAttribute ExtraAttribute { get => _extraAttribute; set { _extraAttribute = value; OnPropertyChanged("ExtraAttribute"); } }
        public ExtraAttributeValue ExtraAttributeValue { get => _extraAttributeValue; set { _extraAttributeValue = value; OnPropertyChanged("ExtraAttributeValue"); } }
        public string ExtraAttributeTextValue { get => _extraAttributeTextValue; set { _extraAttributeTextValue = value; OnPropertyChanged("ExtraAttributeTextValue"); } }
        public double? ExtraAttributeNumericValue { get => _extraAttributeNumericValue; set { _extraAttributeNumericValue = value; OnPropertyChanged("ExtraAttributeNumericValue"); } }
        public bool ExtraAttributeBooleanValue { get => _extraAttributeBooleanValue; set { _extraAttributeBooleanValue = value; OnPropertyChanged("ExtraAttributeBooleanValue"); } }
        public int SortOrder { get => _sortOrder; set { _sortOrder = value; OnPropertyChanged("SortOrder"); } }
        #endregion
    }
}
