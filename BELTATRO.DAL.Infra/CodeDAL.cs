/*
 * Reads and maintains lookup codes, their code types and sub-types, and per-culture translations,
 * all through stored procedures called via the DALBase helpers. Reads return a DataSet, except
 * GetCodeSubTypes, which unwraps the first table. The inserts for codes, translations and code
 * types each return the new id from an output parameter read after ExecuteNonQuery. The id
 * InsertCode returns is the kind of codeID that InsertCodeTranslation, UpdateCode and DeleteCode
 * take. Culture reaches the procedures either as a caller's argument or, in GetCodes, from the
 * static Culture.culture.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using BELTATRO.DALBase;

using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class CodeDAL : DALBase.DALBase, ICodeDAL
    {
        /// <summary>
        /// Takes the code type by name and the culture as a string, so callers need no ids. Compare
        /// GetCodes, which takes ids and reads the culture from shared static state.
        /// </summary>
        public DataSet GetAllCodes(string code_type_name, string culture)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetAllCodes", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_type_name", SqlDbType.NVarChar, 50, code_type_name);
            AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 50, culture);
            
            return ExecuteDataSet(sqlCommand);
        }

        public DataSet GetCodeTypes()
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetCodeTypes", CommandType.StoredProcedure);
            
            return ExecuteDataSet(sqlCommand);
        }

        public DataSet GetCodes(int codeTypeID, int? subCodeTypeID, string searchText, bool chkDelete)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetCodesByCodeTypeAndSearchText", CommandType.StoredProcedure);            
            AddSqlParameter(sqlCommand, "@code_type_id", SqlDbType.Int, 4, codeTypeID);
            AddSqlParameter(sqlCommand, "@sub_code_type_id", SqlDbType.Int, 4, subCodeTypeID);
            AddSqlParameter(sqlCommand, "@search_text", SqlDbType.NVarChar, 50, searchText);
            // Culture is not a parameter of this method. It is read from the static
            // Culture.culture at call time, so results follow whatever that shared field holds at
            // that moment. GetAllCodes differs: there the caller supplies the culture.
            AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 50, BELTATRO.Core.Codes.Culture.culture);
            AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return ExecuteDataSet(sqlCommand);
        }
               
        public DataSet GetCodeByID(int codeID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetCodeByID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_id", SqlDbType.Int, 4, codeID);
            return ExecuteDataSet(sqlCommand);
        }

        public DataSet GetSubCodeTypes(int codeTypeId)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetSubCodeTypes", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_type_id", SqlDbType.Int, 4, codeTypeId);
            return ExecuteDataSet(sqlCommand);
        }

        public int InsertCode(string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_InsertCode", CommandType.StoredProcedure);            
            AddSqlParameter(sqlCommand, "@code_name", SqlDbType.NVarChar, 50, codeName);
            AddSqlParameter(sqlCommand, "@code_description", SqlDbType.NVarChar, 1000, codeDescription);
            AddSqlParameter(sqlCommand, "@code_type_id", SqlDbType.Int, 4, codeTypeID);
            // The nullable sub-type goes to @code_sub_type_id here, while GetCodes names the same
            // kind of value @sub_code_type_id. Each name must match its own procedure.
            AddSqlParameter(sqlCommand, "@code_sub_type_id", SqlDbType.Int, 4, subCodeTypeID);
            AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The id is read back after execution. For example, if the procedure sets @o_code_id
            // to 57, InsertCode returns 57; a DBNull left there makes Convert.ToInt32 throw.
            AddSqlParameter(sqlCommand, "@o_code_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);
            
            return Convert.ToInt32((sqlCommand.Parameters["@o_code_id"].Value));
        }

        public int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_InsertCodeTranslation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_id", SqlDbType.Int, 4, codeID);
            AddSqlParameter(sqlCommand, "@culture_id", SqlDbType.Int, 4, cultureID);
            AddSqlParameter(sqlCommand, "@code_translation", SqlDbType.NVarChar, 1000, translation);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@o_code_translation_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);

            return Convert.ToInt32((sqlCommand.Parameters["@o_code_translation_id"].Value));
        }

        /// <summary>
        /// Deletes by translation id alone and sends no acting user, unlike DeleteCode.
        /// </summary>
        public void DeleteCodeTranslation(int codeTranslationID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_DeleteCodeTranslation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_translation_id", SqlDbType.Int, 4, codeTranslationID);
            ExecuteNonQuery(sqlCommand);
        }

        public void UpdateCode(int codeID, string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_UpdateCode", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_id", SqlDbType.Int, 4, codeID);
            AddSqlParameter(sqlCommand, "@code_name", SqlDbType.NVarChar, 50, codeName);
            AddSqlParameter(sqlCommand, "@code_description", SqlDbType.NVarChar, 1000, codeDescription);
            AddSqlParameter(sqlCommand, "@code_type_id", SqlDbType.Int, 4, codeTypeID);
            AddSqlParameter(sqlCommand, "@code_sub_type_id", SqlDbType.Int, 4, subCodeTypeID);
            AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Needs the id returned by InsertCodeTranslation, along with the code id, culture id and
        /// new text.
        /// </summary>
        public void UpdateCodeTranslation(int codeTranslationID, int codeID, int cultureID, string translation, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_UpdateCodeTranslation", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_translation_id", SqlDbType.Int, 4, codeTranslationID);
            AddSqlParameter(sqlCommand, "@code_id", SqlDbType.Int, 4, codeID);
            AddSqlParameter(sqlCommand, "@culture_id", SqlDbType.Int, 4, cultureID);
            AddSqlParameter(sqlCommand, "@code_translation", SqlDbType.NVarChar, 1000, translation);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        public void DeleteCode(int codeID, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_DeleteCode", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_id", SqlDbType.Int, 4, codeID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Looks up a code type by its name rather than its id and returns the raw DataSet.
        /// </summary>
        public DataSet GetCodeTypeByName(string codeTypeName)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetCodeTypeByName", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_type_name", SqlDbType.NVarChar,50, codeTypeName);
            return ExecuteDataSet(sqlCommand);

        }

        public int InsertCodeType(string codeTypeName, string codeTypeDescription, bool isPrimary, bool isEditable, int? codeTypeID, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_InsertCodeType", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@code_type_name", SqlDbType.NVarChar, 50, codeTypeName);
            AddSqlParameter(sqlCommand, "@code_type_description", SqlDbType.NVarChar, 1000, codeTypeDescription);
            AddSqlParameter(sqlCommand, "@is_primary", SqlDbType.Bit, 1, isPrimary);
            AddSqlParameter(sqlCommand, "@is_editable", SqlDbType.Bit, 1, isEditable);
            AddSqlParameter(sqlCommand, "@parent_code_type_id", SqlDbType.Int, 4, codeTypeID);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@o_code_type_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);

            return Convert.ToInt32((sqlCommand.Parameters["@o_code_type_id"].Value));

        }

        /// <summary>
        /// Unwraps the first result table. If the procedure returns no tables, Tables.Count is 0
        /// and the method returns null, so callers must check for null before reading rows.
        /// </summary>
        public DataTable GetCodeSubTypes(string codeTypeName)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetCodeSubTypesByName", CommandType.StoredProcedure);           
            AddSqlParameter(sqlCommand, "@code_type_name", SqlDbType.NVarChar, 50, codeTypeName);
            DataSet ds = ExecuteDataSet(sqlCommand);
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }


    }
}
