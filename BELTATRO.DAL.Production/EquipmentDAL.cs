/*
 * Reads and writes equipment rows through stored procedures. The class has search and by-id reads
 * that return DataSets, an insert that returns the id from an output parameter, and an update and
 * a delete that return nothing. Every call builds a fresh command via the inherited GetSqlCommand
 * and AddSqlParameter helpers and runs it at once, so no state is shared between calls. Insert and
 * update take the same long positional argument list and send identical parameter sets, apart from
 * the equipment id that update adds. Nullable unit-of-measure ids are converted to DBNull
 * explicitly. Nullable dimensions and dates are handed to AddSqlParameter unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BELTATRO.Core.Production.Interfaces;

namespace BELTATRO.DAL.Production
{
    public class EquipmentDAL : DALBase.DALBase, IEquipmentDAL
    {
        public DataSet GetEquipments(string equipmentCode, string equipmentName, int? equipmentStatusID, bool chkDelete)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_GetEquipmentsByName", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@equipment_name", System.Data.SqlDbType.NVarChar, 50, equipmentName);
            AddSqlParameter(sqlComm, "@equipment_code", System.Data.SqlDbType.NVarChar, 50, equipmentCode);
            AddSqlParameter(sqlComm, "@equipment_status_id", System.Data.SqlDbType.NVarChar, 50, equipmentStatusID);
            AddSqlParameter(sqlComm, "@deleted_flag", System.Data.SqlDbType.Bit, chkDelete);

            return ExecuteDataSet(sqlComm);
        }

        public DataSet GetEquipmentByID(int equipmentID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_GetEquipmentByID", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@equipment_id_input", System.Data.SqlDbType.Int, 4, equipmentID);

            return ExecuteDataSet(sqlComm);
        }

        /// <summary>
        /// Many arguments share a type: three double? dimensions, two int? unit ids and several
        /// strings. A caller that swaps two of them still compiles and silently stores values in
        /// the wrong columns.
        /// </summary>
        public int InsertEquipment(string equipmentCode, string equipmentName, string equipmentDescription, string manufacturer,
            string model, DateTime? acquisitionDate, double? width, double? height, double? depth, int? sizeUOMID,
            double? weight, int? weightUOMID, string iPAddress, int equipmentStatusID, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_InsertEquipment", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@equipment_code", System.Data.SqlDbType.NVarChar, 50, equipmentCode);
            AddSqlParameter(sqlComm, "@equipment_name", System.Data.SqlDbType.NVarChar, 50, equipmentName);
            AddSqlParameter(sqlComm, "@equipment_description", System.Data.SqlDbType.NVarChar, 1000, equipmentDescription);
            AddSqlParameter(sqlComm, "@manufacturer", System.Data.SqlDbType.NVarChar, 50, manufacturer);
            AddSqlParameter(sqlComm, "@model", System.Data.SqlDbType.NVarChar, 50, model);
            AddSqlParameter(sqlComm, "@acquisition_date", System.Data.SqlDbType.DateTime, acquisitionDate);
            // Dimensions and weight go out as Decimal through the overload taking 18 and 4 and an
            // explicit Input direction. Unlike the unit ids, a null double? is not converted here,
            // so its handling rests with AddSqlParameter.
            AddSqlParameter(sqlComm, "@width", System.Data.SqlDbType.Decimal, 18, 4, width, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@height", System.Data.SqlDbType.Decimal, 18, 4, height, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@depth", System.Data.SqlDbType.Decimal, 18, 4, depth, ParameterDirection.Input);
            // A null unit id becomes DBNull.Value so the procedure receives SQL NULL. The cast to
            // object is needed because DBNull and int? have no common type for the conditional
            // operator.
            AddSqlParameter(sqlComm, "@size_uom_id", System.Data.SqlDbType.Int, 4, sizeUOMID == null ? (object)System.DBNull.Value : sizeUOMID);
            AddSqlParameter(sqlComm, "@weight", System.Data.SqlDbType.Decimal, 18, 4, weight, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@weight_uom_id", System.Data.SqlDbType.Int, 4, weightUOMID == null ? (object)System.DBNull.Value : weightUOMID);
            // Declared with length 20, the shortest text parameter in this class.
            AddSqlParameter(sqlComm, "@ip_address", System.Data.SqlDbType.NVarChar, 20, iPAddress);
            AddSqlParameter(sqlComm, "@equipment_status_id", System.Data.SqlDbType.Int, 4, equipmentStatusID);
            AddSqlParameter(sqlComm, "@deleted_flag", System.Data.SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);
            // Output parameter of size 4 starting at 0. The procedure sets it, and it is read back
            // once ExecuteNonQuery has run.
            AddSqlParameter(sqlComm, "@o_equipment_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);

            // If the procedure leaves the output NULL, Convert.ToInt32 throws InvalidCastException
            // on DBNull rather than returning 0.
            return Convert.ToInt32(sqlComm.Parameters["@o_equipment_id"].Value);
        }
        /// <summary>
        /// Takes InsertEquipment's arguments with equipmentID added in front. It sends the same
        /// parameters, with the same null handling, and returns nothing to the caller.
        /// </summary>
        public void UpdateEquipment(int equipmentID, string equipmentCode, string equipmentName, string equipmentDescription, string manufacturer,
            string model, DateTime? acquisitionDate, double? width, double? height, double? depth, int? sizeUOMID,
            double? weight, int? weightUOMID, string iPAddress, int equipmentStatusID, bool deletedFlag, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_UpdateEquipment", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@equipment_id", System.Data.SqlDbType.Int, 4, equipmentID);
            AddSqlParameter(sqlComm, "@equipment_code", System.Data.SqlDbType.NVarChar, 50, equipmentCode);
            AddSqlParameter(sqlComm, "@equipment_name", System.Data.SqlDbType.NVarChar, 50, equipmentName);
            AddSqlParameter(sqlComm, "@equipment_description", System.Data.SqlDbType.NVarChar, 1000, equipmentDescription);
            AddSqlParameter(sqlComm, "@manufacturer", System.Data.SqlDbType.NVarChar, 50, manufacturer);
            AddSqlParameter(sqlComm, "@model", System.Data.SqlDbType.NVarChar, 50, model);
            AddSqlParameter(sqlComm, "@acquisition_date", System.Data.SqlDbType.DateTime, acquisitionDate);
            AddSqlParameter(sqlComm, "@width", System.Data.SqlDbType.Decimal, 18, 4, width, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@height", System.Data.SqlDbType.Decimal, 18, 4, height, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@depth", System.Data.SqlDbType.Decimal, 18, 4, depth, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@size_uom_id", System.Data.SqlDbType.Int, 4, sizeUOMID == null ? (object)System.DBNull.Value : sizeUOMID);
            AddSqlParameter(sqlComm, "@weight", System.Data.SqlDbType.Decimal, 18, 4, weight, ParameterDirection.Input);
            AddSqlParameter(sqlComm, "@weight_uom_id", System.Data.SqlDbType.Int, 4, weightUOMID == null ? (object)System.DBNull.Value : weightUOMID);
            AddSqlParameter(sqlComm, "@ip_address", System.Data.SqlDbType.NVarChar, 20, iPAddress);
            AddSqlParameter(sqlComm, "@equipment_status_id", System.Data.SqlDbType.Int, 4, equipmentStatusID);
            AddSqlParameter(sqlComm, "@deleted_flag", System.Data.SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlComm, "@o_equipment_id", System.Data.SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(sqlComm);
        }

        /// <summary>
        /// Sends appUserID alongside the id. What the deletion does to the row is decided entirely
        /// inside USP_Production_DeleteEquipment.
        /// </summary>
        public void DeleteEquipment(int equipmentID, int appUserID)
        {
            SqlCommand sqlComm = GetSqlCommand("USP_Production_DeleteEquipment", CommandType.StoredProcedure);

            AddSqlParameter(sqlComm, "@equipment_id", System.Data.SqlDbType.Int, 4, equipmentID);
            AddSqlParameter(sqlComm, "@app_user_id", System.Data.SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(sqlComm);
        }
    
    }

}
