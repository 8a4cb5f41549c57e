/*
 * Groups ProductionOrderExtraAttribute entries under a display name and exposes them as an
 * ObservableCollection, so adding or removing entries raises collection change events.
 */
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Models
{ 
    // This class holds a named group of extra attributes.

    public class ProductionOrderExtraAttributeGroup : Classes.DomainObject
    {
        #region Fields
        private string _extraAttributeGroupName;
        private ObservableCollection<ProductionOrderExtraAttribute> _productionOrderExtraAttributes;
        #endregion

        #region Properties
        public string ExtraAttributeGroupName { get => _extraAttributeGroupName; set { _extraAttributeGroupName = value; OnPropertyChanged("ExtraAttributeGroupName"); } }
        public ObservableCollection<ProductionOrderExtraAttribute> ProductionOrderExtraAttributes
        {
            get
            {
                // Creates an empty collection on first read, so the getter never returns null;
                // after the setter assigns null, the next read builds a new collection without
                // calling OnPropertyChanged.
                if (_productionOrderExtraAttributes == null) _productionOrderExtraAttributes = new ObservableCollection<ProductionOrderExtraAttribute>();
                return _productionOrderExtraAttributes;
            }
            set
            {
                _productionOrderExtraAttributes = value;
                OnPropertyChanged("ProductionOrderExtraAttributes");
            }
        }
        #endregion
    }
}
