/*
 * Wraps the stored procedures for quality values, their types, and their per-culture translations.
 * Each method creates a stored procedure command through the base class, binds its arguments and
 * runs it, filling a DataSet for reads. The three insert methods each return the new row ID from
 * an output parameter. A value ID from InsertQualityValue is what the translation methods take as
 * qualityValueID, and an ID from InsertQualityValueType is the kind passed as qualityValueTypeID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Production.Interfaces;

namespace BELTATRO.DAL.Production
{
    public class QualityValueDAL : DALBase.DALBase, IQualityValueDAL
    {
        /// <summary>
        /// Deletes one translation by its own ID rather than by value and culture, and sends no app
        /// user ID, unlike DeleteQualityValue.
        /// </summary>
        public void DeleteQualityValueTranslation(int qualityValueTranslationID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteQualityValueTranslation", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_translation_id", SqlDbType.Int, 4, qualityValueTranslationID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sends the value ID and the acting user's ID. This method sends nothing about the value's
        /// translations; DeleteQualityValueTranslation removes those one at a time.
        /// </summary>
        public void DeleteQualityValue(int qualityValueID, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteQualityValue", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        public DataSet GetQualityValueByID(int qualityValueID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityValueByID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// The culture comes from the shared BELTATRO.Core.Codes.Culture.culture setting, not a
        /// parameter, so results follow whatever culture that setting holds at call time.
        /// </summary>
        public DataSet GetQualityValues(int qualityValueTypeID, string searchText, bool chkDelete)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityValuesByQualityValueTypeAndSearchText", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_type_id", SqlDbType.Int, 4, qualityValueTypeID);
            AddSqlParameter(command, "@search_text", SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(command, "@culture", SqlDbType.NVarChar, 50, BELTATRO.Core.Codes.Culture.culture);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Takes no arguments and sends no search text, deleted flag or culture. The DataSet holds
        /// whatever type rows the procedure returns.
        /// </summary>
        public DataSet GetQualityValueTypes()
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityValueTypes", CommandType.StoredProcedure);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Sends name, description, type, pass flag and deleted flag, then reads the new value ID
        /// back from the output parameter.
        /// </summary>
        public int InsertQualityValue(string qualityValueName, string qualityValueDescription, int qualityValueTypeID, bool isPassed, bool deletedFlag, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_production_InsertQualityValue", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_name", SqlDbType.NVarChar, 50, qualityValueName);
            AddSqlParameter(command, "@quality_value_description", SqlDbType.NVarChar, 1000, qualityValueDescription);
            AddSqlParameter(command, "@quality_value_type_id", SqlDbType.Int, 4, qualityValueTypeID);
            AddSqlParameter(command, "@is_passed", SqlDbType.Bit, 1, isPassed);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The output starts at 0 and is meaningful only after ExecuteNonQuery. Convert.ToInt32
            // throws if the procedure leaves it DBNull.
            AddSqlParameter(command, "@o_quality_value_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@o_quality_value_id"].Value);
        }

        /// <summary>
        /// translation is typed object, while UpdateQualityValueTranslation takes a string, so any
        /// object can be passed here. It is still declared NVarChar of up to 1000 characters, so
        /// non-string values depend on conversion when the command is sent.
        /// </summary>
        public int InsertQualityValueTranslation(int qualityValueID, int cultureID, object translation, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_production_InsertQualityValueTranslation", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            // cultureID is a numeric key, unlike the culture string that GetQualityValues reads
            // from the shared setting.
            AddSqlParameter(command, "@culture_id", SqlDbType.Int, 4, cultureID);
            AddSqlParameter(command, "@value_translation", SqlDbType.NVarChar, 1000, translation);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@o_quality_value_translation_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@o_quality_value_translation_id"].Value);
        }

        /// <summary>
        /// Sends only name, description and user; unlike a value, a type gets no pass flag or
        /// deleted flag here.
        /// </summary>
        public int InsertQualityValueType(string qualityValueTypeName, string qualityValueTypeDescription, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertQualityValueType", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_type_name", SqlDbType.NVarChar, 50, qualityValueTypeName);
            AddSqlParameter(command, "@quality_value_type_description", SqlDbType.NVarChar, 1000, qualityValueTypeDescription);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(command, "@o_quality_value_type_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            return Convert.ToInt32(command.Parameters["@o_quality_value_type_id"].Value);
        }

        /// <summary>
        /// The arguments put isPassed before qualityValueTypeID, the reverse of InsertQualityValue,
        /// so callers moving between the two must reorder. The parameters are still added in the
        /// insert's order, which is harmless because SqlClient binds stored procedure parameters by
        /// name.
        /// </summary>
        public void UpdateQualityValue(int qualityValueID, string qualityValueName, string qualityValueDescription, bool isPassed, int qualityValueTypeID, bool deletedFlag, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_UpdateQualityValue", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            AddSqlParameter(command, "@quality_value_name", SqlDbType.NVarChar, 50, qualityValueName);
            AddSqlParameter(command, "@quality_value_description", SqlDbType.NVarChar, 1000, qualityValueDescription);
            AddSqlParameter(command, "@quality_value_type_id", SqlDbType.Int, 4, qualityValueTypeID);
            AddSqlParameter(command, "@is_passed", SqlDbType.Bit, 1, isPassed);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Identifies the row by qualityValueTranslationID and resends its value ID and culture ID
        /// along with the new text. The caller must therefore hold all three, for example the ID
        /// InsertQualityValueTranslation returned and the value it was attached to.
        /// </summary>
        public void UpdateQualityValueTranslation(int qualityValueTranslationID, int qualityValueID, int cultureID, string valueTranslation, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_UpdateQualityValueTranslation", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_value_translation_id", SqlDbType.Int, 4, qualityValueTranslationID);
            AddSqlParameter(command, "@quality_value_id", SqlDbType.Int, 4, qualityValueID);
            AddSqlParameter(command, "@culture_id", SqlDbType.Int, 4, cultureID);
            AddSqlParameter(command, "@value_translation", SqlDbType.NVarChar, 1000, valueTranslation);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }
    }
}
