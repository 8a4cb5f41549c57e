/*
 * Declares the data-access contract for quality value types, quality values and their
 * translations, working in ids, strings and DataSets.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IQualityValueDAL
    {
        DataSet GetQualityValueTypes();
        DataSet GetQualityValues(int qualityValueTypeID, string searchText, bool chkDelete);
        int InsertQualityValueType(string qualityValueTypeName, string qualityValueTypeDescription, int appUserID);
        DataSet GetQualityValueByID(int qualityValueID);
        int InsertQualityValue(string qualityValueName, string qualityValueDescription, int qualityValueTypeID, bool isPassed, bool deletedFlag, int appUserID);

        /// <summary>
        /// Parameter order differs from InsertQualityValue: isPassed comes before
        /// qualityValueTypeID here. Positional callers must follow each signature separately.
        /// </summary>
        void UpdateQualityValue(int qualityValueID, string qualityValueName, string qualityValueDescription,
            bool isPassed,int qualityValueTypeID, bool deletedFlag, int appUserID);
        /// <summary>
        /// translation is typed object here, while UpdateQualityValueTranslation takes a string
        /// valueTranslation.
        /// </summary>
        int InsertQualityValueTranslation(int qualityValueID, int codeID, object translation, int appUserID);

        void UpdateQualityValueTranslation(int qualityValueTranslationID, int qualityValueID, int codeID, string valueTranslation, int appUserID);

        /// <summary>
        /// Deletes by translation id only and, unlike DeleteQualityValue, takes no appUserID.
        /// </summary>
        void DeleteQualityValueTranslation(int qualityValueTranslationID);
        void DeleteQualityValue(int qualityValueID, int appUserID);



    }
}
