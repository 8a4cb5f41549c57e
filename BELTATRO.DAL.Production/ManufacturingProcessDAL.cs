/*
 * Data access for manufacturing processes and their two child lists, plain attributes and quality
 * attributes, all through stored procedures. Reads return DataSets: one process by id, or a name
 * search filtered by a deleted flag. Each write builds a new command with the inherited helpers
 * and runs it immediately. Inserts read the new row's id back from an output parameter, while
 * updates and deletes return nothing. Each child list has an insert, an update, a single-row
 * delete by its own id, and a bulk delete keyed by the parent process id. Every write passes the
 * acting user's id as @app_user_id. No fields are kept, so calls share no state.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Codes;

namespace BELTATRO.DAL.Production
{
    public class ManufacturingProcessDAL : DALBase.DALBase, IManufacturingProcessDAL
    {
        public DataSet GetManufacturingProcessByID(int selectedManufacturingProcessID)
        {

            SqlCommand sqlComm = GetSqlCommand("USP_Production_GetManufacturingProcessByID", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id_input", System.Data.SqlDbType.Int, 4, selectedManufacturingProcessID);
            AddSqlParameter(sqlComm, "@culture", System.Data.SqlDbType.NVarChar, 50, Culture.culture);

            return ExecuteDataSet(sqlComm);
        }

        public DataSet GetManufacturingProcesses(string searchText, bool chkDelete)
        {

            SqlCommand sqlComm = GetSqlCommand("USP_Production_GetManufacturingProcessesByName", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_name", System.Data.SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(sqlComm, "@deleted_flag", System.Data.SqlDbType.Bit, chkDelete);

            return ExecuteDataSet(sqlComm);
        }

        /// <summary>
        /// Arguments are positional, with two adjacent bools at the end. Swapping
        /// isQualityCheckRequired and isVisionCheckAvailable compiles but stores each flag in the
        /// other column.
        /// </summary>
        public int InsertManufacturingProcess(string manufacturingProcessName, string manufacturingProcessDescription,
            int processTypeID, string color, int? sortOrder, bool isQualityCheckRequired, bool isVisionCheckAvailable, int appUserID)
        {

            SqlCommand sqlComm = GetSqlCommand("USP_Production_InsertManufacturingProcess", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_name", System.Data.SqlDbType.NVarChar, 50, manufacturingProcessName);
            AddSqlParameter(sqlComm, "@manufacturing_process_description", System.Data.SqlDbType.NVarChar, 1000, manufacturingProcessDescription);
            AddSqlParameter(sqlComm, "@process_type_id", System.Data.SqlDbType.Int, 4, processTypeID);
            AddSqlParameter(sqlComm, "@color", System.Data.SqlDbType.NVarChar, 50, color);
            // A null sortOrder is passed on unchanged, unlike the unit ids in EquipmentDAL, which
            // are mapped to DBNull.Value explicitly.
            AddSqlParameter(sqlComm, "@sort_order", System.Data.SqlDbType.Int, 4, sortOrder);
            AddSqlParameter(sqlComm, "@is_quality_check_required", System.Data.SqlDbType.Bit, 1, isQualityCheckRequired);
            // isVisionCheckAvailable is sent under the SQL name @is_optical_inspection_available,
            // so a search by one name will not find the other.
            AddSqlParameter(sqlComm, "@is_optical_inspection_available", System.Data.SqlDbType.Bit, 1, isVisionCheckAvailable);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);
            // The procedure's output value is read after execution. A NULL there makes
            // Convert.ToInt32 throw InvalidCastException on DBNull.
            AddSqlParameter(sqlComm, "@o_manufacturing_process_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);

            return Convert.ToInt32(sqlComm.Parameters["@o_manufacturing_process_id"].Value);
        }

        public int InsertManufacturingProcessAttribute(int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_InsertManufacturingProcessAttribute", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@extra_attribute_id", System.Data.SqlDbType.Int, 4, extraAttributeID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlComm, "@sort_order", System.Data.SqlDbType.Int, 4, sortOrder);
            AddSqlParameter(sqlComm, "@o_manufacturing_process_attribute_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);

            return Convert.ToInt32(sqlComm.Parameters["@o_manufacturing_process_attribute_id"].Value);
        }


        /// <summary>
        /// Takes InsertManufacturingProcess's arguments with the process id first and sends the
        /// same parameters, but declares no output parameter and returns nothing.
        /// </summary>
        public void UpdateManufacturingProcess(int manufacturingProcessID, string manufacturingProcessName, string manufacturingProcessDescription,
            int processTypeID, string color, int? sortOrder, bool isQualityCheckRequired, bool isVisionCheckAvailable, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_UpdateManufacturingProcess", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@manufacturing_process_name", System.Data.SqlDbType.NVarChar, 50, manufacturingProcessName);
            AddSqlParameter(sqlComm, "@manufacturing_process_description", System.Data.SqlDbType.NVarChar, 1000, manufacturingProcessDescription);
            AddSqlParameter(sqlComm, "@process_type_id", System.Data.SqlDbType.Int, 4, processTypeID);
            AddSqlParameter(sqlComm, "@color", System.Data.SqlDbType.NVarChar, 50, color);
            AddSqlParameter(sqlComm, "@sort_order", System.Data.SqlDbType.Int, 4, sortOrder);
            AddSqlParameter(sqlComm, "@is_quality_check_required", System.Data.SqlDbType.Bit, 1, isQualityCheckRequired);
            AddSqlParameter(sqlComm, "@is_optical_inspection_available", System.Data.SqlDbType.Bit, 1, isVisionCheckAvailable);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }

        /// <summary>
        /// The row is identified by manufacturingProcessAttributeID. The parent process id, extra
        /// attribute id and sort order are all sent as new values in the same call.
        /// </summary>
        public void UpdateManufacturingProcessAttribute(int manufacturingProcessAttributeID, int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_UpdateManufacturingProcessAttribute", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_attribute_id", System.Data.SqlDbType.Int, 4, manufacturingProcessAttributeID);
            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@extra_attribute_id", System.Data.SqlDbType.Int, 4, extraAttributeID);
            AddSqlParameter(sqlComm, "@sort_order", System.Data.SqlDbType.Int, 4, sortOrder);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }
        /// <summary>
        /// Runs only USP_Production_DeleteManufacturingProcess. Any effect on the process's
        /// attribute or quality attribute rows happens inside that procedure or through the
        /// separate bulk-delete methods.
        /// </summary>
        public void DeleteManufacturingProcess(int manufacturingProcessID, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteManufacturingProcess", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }

        /// <summary>
        /// Deletes one attribute row chosen by its own id, not by the process id.
        /// </summary>
        public void DeleteManufacturingProcessAttribute(int manufacturingProcessAttributeID, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteManufacturingProcessAttribute", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_attribute_id", System.Data.SqlDbType.Int, 4, manufacturingProcessAttributeID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }

        /// <summary>
        /// Despite the ID suffix, this takes the parent process id and targets every attribute row
        /// of that process. The procedure name is singular, AttributeByID, while the method name is
        /// plural.
        /// </summary>
        public void DeleteManufacturingProcessAttributesByID(int manufacturingProcessID, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteManufacturingProcessAttributeByID", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }

        public int InsertManufacturingProcessQualityAttribute(int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_InsertManufacturingProcessQualityAttribute", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@extra_attribute_id", System.Data.SqlDbType.Int, 4, extraAttributeID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlComm, "@sort_order", System.Data.SqlDbType.Int, 4, sortOrder);
            AddSqlParameter(sqlComm, "@o_manufacturing_process_quality_attribute_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);

            return Convert.ToInt32(sqlComm.Parameters["@o_manufacturing_process_quality_attribute_id"].Value);
        }

        /// <summary>
        /// The row is identified by the quality attribute id, and process, extra attribute and sort
        /// order are sent as replacement values.
        /// </summary>
        public void UpdateManufacturingProcessQualityAttribute(int manufacturingProcessQualityAttributeID, 
            int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_UpdateManufacturingProcessQualityAttribute", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_quality_attribute_id", System.Data.SqlDbType.Int, 4, manufacturingProcessQualityAttributeID);
            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@extra_attribute_id", System.Data.SqlDbType.Int, 4, extraAttributeID);
            AddSqlParameter(sqlComm, "@sort_order", System.Data.SqlDbType.Int, 4, sortOrder);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }

        /// <summary>
        /// Removes one quality attribute by its own id and passes the acting user's id.
        /// </summary>
        public void DeleteManufacturingProcessQualityAttribute(int manufacturingProcessQualityAttributeID, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteManufacturingProcessQualityAttribute", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_quality_attribute_id", System.Data.SqlDbType.Int, 4, manufacturingProcessQualityAttributeID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }
        /// <summary>
        /// Keyed by the parent process id rather than a quality attribute id, mirroring
        /// DeleteManufacturingProcessAttributesByID for the quality list.
        /// </summary>
        public void DeleteManufacturingProcessQualityAttributesByID(int manufacturingProcessID, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteManufacturingProcessQualityAttributeByID", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@manufacturing_process_id", System.Data.SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }
    }
}
