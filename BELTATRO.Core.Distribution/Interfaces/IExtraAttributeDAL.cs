/*
 * Declares the data access for extra attributes, their values and the translations of both. Reads
 * return raw DataSet results, and writes take plain IDs and scalar fields. Insert methods return
 * an int, while update and delete methods return nothing. Every write except the two translation
 * deletes also takes an appUserID.
 */
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IExtraAttributeDAL
    {
        DataSet GetExtraAttributes(bool? deletedFlag);

        DataSet GetExtraAttributeByID(int selectedExtraAttributeID);

        /// <summary>
        /// Values are read for one attribute and narrowed by searchText. The nullable deletedFlag
        /// lets a caller pass null as well as true or false.
        /// </summary>
        DataSet GetExtraAttributeValues(int extraAttributeID, string searchText, bool? deletedFlag);

        DataSet GetAllExtraAttributeValues(bool? deletedFlag);

        DataSet GetExtraAttributeValueByID(int selectedExtraAttributeValueID);

        int InsertExtraAttributeValue(string extraAttributeValueName, string extraAttributeValueDescription, int extraAttributeID, bool deletedFlag, int appUserID);

        /// <summary>
        /// The int returned by InsertExtraAttributeValue is the only way this interface yields an
        /// extraAttributeValueID, so a value is inserted before its translations.
        /// </summary>
        int InsertExtraAttributeValueTranslation(int extraAttributeValueID, int codeID, string translation, int appUserID);

        void UpdateExtraAttributeValue(int extraAttributeValueID, string extraAttributeValueName, string extraAttributeValueDescription, int extraAttributeID, bool deletedFlag, int appUserID);

        void DeleteExtraAttributeValue(int extraAttributeValueID, int appUserID);

        void UpdateExtraAttributeValueTranslation(int extraAttributeValueTranslationID, int extraAttributeValueID, int codeID, string translation, int appUserID);

        void DeleteExtraAttributeValueTranslation(int extraAttributeValueTranslationID);

        /// <summary>
        /// Only numberOfLines and decimalPosition are nullable. The update takes the same settings
        /// plus a deletedFlag, which the insert lacks.
        /// </summary>
        int InsertExtraAttribute(string extraAttributeName, string extraAttributeDescription, int extraAttributeGroup,
            int extraAttributeValueType, int? numberOfLines, int? decimalPosition, string unitText, bool checkBoxDefaultValue, int appUserID);

        int InsertExtraAttributeTranslation(int extraAttributeID, int codeID, string translation, int appUserID);

        void UpdateExtraAttribute(int extraAttributeID, string extraAttributeName, string extraAttributeDescription, int extraAttributeGroup,
            int extraAttributeValueTypeID, int? numberOfLines, int? decimalPosition, string unitText, bool checkBoxDefaultValue, bool deletedFlag, int appUserID);

        void DeleteExtraAttribute(int extraAttributeID, int appUserID);

        /// <summary>
        /// The second ID here is named cultureID, where the other translation methods name it
        /// codeID.
        /// </summary>
        void UpdateExtraAttributeTranslation(int extraAttributeTranslationID, int extraAttributeID, int cultureID, string translation, int appUserID);

        void DeleteExtraAttributeTranslation(int extraAttributeTranslationID);
    }
}
