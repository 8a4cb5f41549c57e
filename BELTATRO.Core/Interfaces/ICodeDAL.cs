/*
 * Declares data-access operations for codes, their types and sub-types, and per-culture
 * translations, returning DataSet or DataTable results. A code and each of its translations are
 * written through separate calls.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface ICodeDAL
    {
        DataSet GetAllCodes(string code_type_name, string culture);

        DataSet GetCodeTypes();

        /// <summary>
        /// subCodeTypeID is nullable, so null can be passed for it.
        /// </summary>
        DataSet GetCodes(int codeTypeID, int? subCodeTypeID, string searchText, bool chkDelete);

        DataSet GetCodeByID(int codeID);

        DataSet GetSubCodeTypes(int codeTypeId);

        int InsertCode(string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID);

        /// <summary>
        /// Needs an existing codeID, such as the one InsertCode returns.
        /// </summary>
        int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID);

        void DeleteCodeTranslation(int codeTranslationID);

        void UpdateCode(int codeID, string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID);

        void UpdateCodeTranslation(int codeTranslationID, int codeID, int cultureID, string translation, int appUserID);

        void DeleteCode(int codeID, int appUserID);

        DataSet GetCodeTypeByName(string codeTypeName);

        /// <summary>
        /// codeTypeID is nullable here, unlike in InsertCode.
        /// </summary>
        int InsertCodeType(string codeTypeName, string codeTypeDescription, bool isPrimary, bool isEditable, int? codeTypeID, int appUserID);

        /// <summary>
        /// Returns a DataTable, not a DataSet like the other reads.
        /// </summary>
        DataTable GetCodeSubTypes(string codeTypeName);
    }
}
