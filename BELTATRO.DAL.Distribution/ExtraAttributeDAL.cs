/*
 * Maps extra-attribute and extra-attribute-value operations onto stored procedures, with one
 * procedure per method. Each method builds a command through the inherited GetSqlCommand and
 * attaches its arguments with AddSqlParameter under the procedure's parameter names. Reads run
 * through ExecuteDataSet and writes through ExecuteNonQuery. The list reads pass the static
 * Culture.culture as it stands at the moment of the call, so their results follow whatever culture
 * is set then. Insert methods return the new row's key through an output parameter, while update
 * and delete methods return nothing.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Declares no fields of its own, and each method builds its own command, so calls on one
    /// instance do not depend on the order they are made in.
    /// </summary>
    public class ExtraAttributeDAL : DALBase.DALBase, IExtraAttributeDAL
    {
        /// <summary>
        /// Returns the procedure's result sets for the extra attributes in the current culture,
        /// optionally narrowed by the deleted flag.
        /// </summary>
        public DataSet GetExtraAttributes(bool? deletedFlag)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetExtraAttributes", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 50, Culture.culture);

            // When deletedFlag is null, the @deleted_flag parameter is left off the command
            // entirely, so the procedure runs without it. With true or false, the flag is attached
            // as given.
            if (deletedFlag != null)
            {
                this.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.NVarChar, 50, deletedFlag);
            }

            return this.ExecuteDataSet(sqlCommand);

        }

        /// <summary>
        /// Looks up one extra attribute by its key. Unlike the list reads, this call sends no
        /// culture.
        /// </summary>
        public DataSet GetExtraAttributeByID(int selectedExtraAttributeID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetExtraAttributeByID", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, selectedExtraAttributeID);

            return this.ExecuteDataSet(sqlCommand);
        }

        /// <summary>
        /// Looks up one extra attribute value by its key, again without a culture parameter.
        /// </summary>
        public DataSet GetExtraAttributeValueByID(int selectedExtraAttributeValueID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetExtraAttributeValueByID", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_id", SqlDbType.Int, 4, selectedExtraAttributeValueID);

            return this.ExecuteDataSet(sqlCommand);
        }

        public DataSet GetExtraAttributeValues(int extraAttributeTypeID, string searchText, bool? deletedFlag)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetExtraAttributeValuesByExtraAttributeAndSearchText", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeTypeID);
            this.AddSqlParameter(sqlCommand, "@search_text", SqlDbType.NVarChar, 50, searchText);
            this.AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 50, Culture.culture);
            this.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit,  deletedFlag);

            return this.ExecuteDataSet(sqlCommand);
        }

        public DataSet GetAllExtraAttributeValues(bool? deletedFlag)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetAllExtraAttributeValues", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 50, Culture.culture);
            this.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, deletedFlag);

            return this.ExecuteDataSet(sqlCommand);
        }

        public int InsertExtraAttribute(string extraAttributeName, string extraAttributeDescription, int extraAttributeGroupID, int extraAttributeValueTypeID, int? numberOfLines, int? decimalPosition, string unitText, bool checkBoxDefaultValue, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertExtraAttribute", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_name", SqlDbType.NVarChar, 50, extraAttributeName);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_description", SqlDbType.NVarChar, 1000, extraAttributeDescription);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_group_id", SqlDbType.Int, 4, extraAttributeGroupID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_type_id", SqlDbType.Int, 4, extraAttributeValueTypeID);
            this.AddSqlParameter(sqlCommand, "@number_of_lines", SqlDbType.Int, 4, numberOfLines);
            this.AddSqlParameter(sqlCommand, "@decimal_position", SqlDbType.Int, 4, decimalPosition);
            this.AddSqlParameter(sqlCommand, "@unit_text", SqlDbType.NVarChar, 50, unitText);
            this.AddSqlParameter(sqlCommand, "@checkbox_default_value", SqlDbType.Bit, 1, checkBoxDefaultValue);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Seeded with 0 and marked as Output, so the key the procedure assigns can be read
            // back once the command has run.
            this.AddSqlParameter(sqlCommand, "@o_extra_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);

            // Read only after ExecuteNonQuery, because output values are filled in when the
            // command completes. If the procedure leaves the parameter as DBNull, Convert.ToInt32
            // throws InvalidCastException rather than returning 0.
            return Convert.ToInt32(sqlCommand.Parameters["@o_extra_attribute_id"].Value);
        }

        public int InsertExtraAttributeValue(string extraAttributeValueName, string extraAttributeValueDescription, int extraAttributeID, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertExtraAttributeValue", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_name", SqlDbType.NVarChar, 50, extraAttributeValueName);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_description", SqlDbType.NVarChar, 1000, extraAttributeValueDescription);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.AddSqlParameter(sqlCommand, "@o_extra_attribute_value_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);

            // Uses the same read-after-execute pattern as InsertExtraAttribute. A DBNull output
            // makes the conversion throw.
            return Convert.ToInt32(sqlCommand.Parameters["@o_extra_attribute_value_id"].Value);
        }

        /// <summary>
        /// Stores one translation of an extra attribute and returns the new translation key. The
        /// culture is given explicitly by cultureID, not taken from the static Culture.culture that
        /// the list reads use.
        /// </summary>
        public int InsertExtraAttributeTranslation(int extraAttributeID, int cultureID, string translation, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertExtraAttributeTranslation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            this.AddSqlParameter(sqlCommand, "@culture_id", SqlDbType.Int, 4, cultureID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_translation", SqlDbType.NVarChar, 1000, translation);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.AddSqlParameter(sqlCommand, "@o_extra_attribute_translation_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);

            return Convert.ToInt32(sqlCommand.Parameters["@o_extra_attribute_translation_id"].Value);
        }

        public int InsertExtraAttributeValueTranslation(int extraAttributeValueID, int cultureID, string translation, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_InsertExtraAttributeValueTranslation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            this.AddSqlParameter(sqlCommand, "@culture_id", SqlDbType.Int, 4, cultureID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_translation", SqlDbType.NVarChar, 1000, translation);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.AddSqlParameter(sqlCommand, "@o_extra_attribute_value_translation_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);

            return Convert.ToInt32(sqlCommand.Parameters["@o_extra_attribute_value_translation_id"].Value);
        }

        /// <summary>
        /// Sends every column of a value row, including its parent attribute and deleted flag,
        /// keyed by extraAttributeValueID. Nothing is read back, so the caller learns of a failure
        /// only through an exception from ExecuteNonQuery.
        /// </summary>
        public void UpdateExtraAttributeValue(int extraAttributeValueID, string extraAttributeValueName, string extraAttributeValueDescription, int extraAttributeID, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateExtraAttributeValue", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_name", SqlDbType.NVarChar, 50, extraAttributeValueName);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_description", SqlDbType.NVarChar, 1000, extraAttributeValueDescription);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            this.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);

            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Updates one value translation by its translation key. The value key, culture and text
        /// are sent alongside that key together with the acting user.
        /// </summary>
        public void UpdateExtraAttributeValueTranslation(int extraAttributeValueTranslationID, int extraAttributeValueID, int cultureID, string translation, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateExtraAttributeValueTranslation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_translation_id", SqlDbType.Int, 4, extraAttributeValueTranslationID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            this.AddSqlParameter(sqlCommand, "@culture_id", SqlDbType.Int, 4, cultureID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_translation", SqlDbType.NVarChar, 1000, translation);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);

            this.ExecuteNonQuery(sqlCommand);
        }

        public void DeleteExtraAttributeValue(int extraAttributeValueID, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteExtraAttributeValue", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);

            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Takes only the translation key, so the call records no acting user.
        /// </summary>
        public void DeleteExtraAttributeValueTranslation(int extraAttributeValueTranslationID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteExtraAttributeValueTranslation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_translation_id", SqlDbType.Int, 4, extraAttributeValueTranslationID);

            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Sends every attribute field to the update procedure, keyed by extraAttributeID,
        /// including the nullable numberOfLines and decimalPosition and the deleted flag. Nothing
        /// is returned.
        /// </summary>
        public void UpdateExtraAttribute(int extraAttributeID, string extraAttributeName, string extraAttributeDescription, int extraAttributeGroupID, int extraAttributeValueID, int? numberOfLines, int? decimalPosition, string unitText, bool checkBoxDefaultValue, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateExtraAttribute", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_name", SqlDbType.NVarChar, 50, extraAttributeName);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_description", SqlDbType.NVarChar, 1000, extraAttributeDescription);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_group_id", SqlDbType.Int, 4, extraAttributeGroupID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_value_type_id", SqlDbType.Int, 4, extraAttributeValueID);
            this.AddSqlParameter(sqlCommand, "@number_of_lines", SqlDbType.Int, 4, numberOfLines);
            this.AddSqlParameter(sqlCommand, "@decimal_position", SqlDbType.Int, 4, decimalPosition);
            this.AddSqlParameter(sqlCommand, "@unit_text", SqlDbType.NVarChar, 50, unitText);
            this.AddSqlParameter(sqlCommand, "@checkbox_default_value", SqlDbType.Bit, 1, checkBoxDefaultValue);
            this.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);

            this.ExecuteNonQuery(sqlCommand);

        }

        /// <summary>
        /// Deletes an extra attribute by key and passes along the acting user.
        /// </summary>
        public void DeleteExtraAttribute(int extraAttributeID, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteExtraAttribute", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);

            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Mirrors UpdateExtraAttributeValueTranslation for attribute translations and is keyed by
        /// extraAttributeTranslationID.
        /// </summary>
        public void UpdateExtraAttributeTranslation(int extraAttributeTranslationID, int extraAttributeID, int cultureID, string translation, int appUserID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateExtraAttributeTranslation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_translation_id", SqlDbType.Int, 4, extraAttributeTranslationID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            this.AddSqlParameter(sqlCommand, "@culture_id", SqlDbType.Int, 4, cultureID);
            this.AddSqlParameter(sqlCommand, "@extra_attribute_translation", SqlDbType.NVarChar, 1000, translation);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);

            this.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Mirrors DeleteExtraAttributeValueTranslation for attribute translations and takes only
        /// the translation key.
        /// </summary>
        public void DeleteExtraAttributeTranslation(int extraAttributeTranslationID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_DeleteExtraAttributeTranslation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@extra_attribute_translation_id", SqlDbType.Int, 4, extraAttributeTranslationID);

            this.ExecuteNonQuery(sqlCommand);
        }
    }
}
