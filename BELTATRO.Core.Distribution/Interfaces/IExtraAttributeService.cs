/*
 * Offers the extra-attribute operations as model objects. Reads return ExtraAttribute,
 * ExtraAttributeValue or ObservableCollection results. Writes take a whole entity and an
 * ILoginUser rather than loose fields and a user ID.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IExtraAttributeService
    {
        ExtraAttribute GetExtraAttributeByID(int selectedExtraAttributeID);

        ExtraAttributeValue GetExtraAttributeValueByID(int selectedExtraAttributeValueID);

        ObservableCollection<ExtraAttribute> GetExtraAttributes(bool? deletedFlag);

        /// <summary>
        /// Values are requested by passing the parent ExtraAttribute object, not its ID.
        /// </summary>
        ObservableCollection<ExtraAttributeValue> GetExtraAttributeValues(ExtraAttribute extraAttribute, string searchText, bool? deletedFlag);

        int AddExtraAttributeValue(ExtraAttributeValue entity, ILoginUser loginUser);

        void UpdateExtraAttributeValue(ExtraAttributeValue entity, ILoginUser loginUser);

        void DeleteExtraAttributeValue(ExtraAttributeValue selectedEntity, ILoginUser loginUser);

        int AddExtraAttribute(ExtraAttribute entity, ILoginUser loginUser);

        void UpdateExtraAttribute(ExtraAttribute entity, ILoginUser loginUser);

        void DeleteExtraAttribute(ExtraAttribute selectedEntity, ILoginUser loginUser);

        /// <summary>
        /// Takes a collection of attributes instead of the deletedFlag that the data-access
        /// counterpart of the same name takes.
        /// </summary>
        ObservableCollection<ExtraAttributeValue> GetAllExtraAttributeValues(ObservableCollection<ExtraAttribute> extraAttributes);
    }
}
