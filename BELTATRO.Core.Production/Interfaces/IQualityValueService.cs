/*
 * Declares the model-level contract for quality value types and values. It covers listing types,
 * searching values within a type, adding types and values, and loading, updating and deleting a
 * value.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IQualityValueService
    {
        ObservableCollection<QualityValueType> GetQualityValueTypes();
        /// <summary>
        /// Takes the whole QualityValueType object, where the DAL takes its int id.
        /// </summary>
        ObservableCollection<QualityValue> GetQualityValues(QualityValueType selectedQualityValueType, string searchText, bool chkDelete);
        int AddQualityValueType(QualityValueType newQualityValueType, ILoginUser loginUser);

        QualityValue GetQualityValueByID(int selectedQualityValueID);
        int AddQualityValue(QualityValue entity, ILoginUser loginUser);
        void UpdateQualityValue(QualityValue entity, ILoginUser loginUser);
        void DeleteQualityValue(QualityValue qualityValue, ILoginUser loginUser);





    }
}
