/*
 * Wraps the stored procedures for quality check lists and their links to check points. Each method
 * builds a stored procedure command with the base class helpers, binds its arguments, and runs it:
 * ExecuteDataSet for reads, ExecuteNonQuery for writes. The class holds no fields of its own, so
 * calls share no state here. Reads hand back the procedure's DataSet unchanged. The insert reads
 * the new list ID from an output parameter. Links are managed through separate procedures that
 * take a list ID and a point ID, so a new list is inserted first and its returned ID is then used
 * to add or remove links.
 */
using BELTATRO.Core.Production.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows;

namespace BELTATRO.DAL.Production
{
    public class QualityCheckListDAL : DALBase.DALBase, IQualityCheckListDAL
    {
        public DataSet GetQualityCheckListByID(int qualityCheckListID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityCheckListByID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Filters by name and by the deleted flag, so the caller chooses whether deleted lists are
        /// wanted. The flag goes through the AddSqlParameter overload that takes no size.
        /// </summary>
        public DataSet GetQualityCheckLists(string searchText, bool chkDelete)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityCheckLists", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_name", SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// Uses the same name filter as GetQualityCheckLists but sends no deleted flag, so the
        /// procedure alone decides how deleted lists are treated.
        /// </summary>
        public DataSet GetQualityCheckListsByName(string searchText)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityCheckListsByName", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_name", SqlDbType.NVarChar, 50, searchText);
            return ExecuteDataSet(command);
        }

        public int InsertQualityCheckList(string qualityCheckListName, string qualityCheckListDescription, bool deletedFlag, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertQualityCheckList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_name", SqlDbType.NVarChar, 50, qualityCheckListName);
            AddSqlParameter(command, "@quality_check_list_description", SqlDbType.NVarChar, 1000, qualityCheckListDescription);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The output parameter starts at 0 and is filled by the procedure, so it can only be
            // read after ExecuteNonQuery has run.
            AddSqlParameter(command, "@o_quality_check_list_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(command);
            // Convert.ToInt32 unboxes the new list ID. If the procedure leaves the output as
            // DBNull, this throws InvalidCastException instead of returning 0.
            return Convert.ToInt32(command.Parameters["@o_quality_check_list_id"].Value);
        }

        /// <summary>
        /// Adds one link between a list and a point, so a list with three points needs three calls.
        /// For a new list, the ID comes from InsertQualityCheckList, which must run first.
        /// </summary>
        public void InsertQualityCheckListToQualityCheckPoint(int qualityCheckListID, int qualityCheckPointID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_InsertQualityCheckListToQualityCheckPoint", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(command, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sends the same fields as the insert plus the ID to change. Any result from
        /// ExecuteNonQuery is discarded, so callers get no count of affected rows.
        /// </summary>
        public void UpdateQualityCheckList(int qualityCheckListID, string qualityCheckListName, string qualityCheckListDescription, bool deletedFlag, int appUserID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_UpdateQualityCheckList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(command, "@quality_check_list_name", SqlDbType.NVarChar, 50, qualityCheckListName);
            AddSqlParameter(command, "@quality_check_list_description", SqlDbType.NVarChar, 1000, qualityCheckListDescription);
            AddSqlParameter(command, "@deleted_flag", SqlDbType.Bit, 1, deletedFlag);
            AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sends only the list ID; unlike the point and value deletes, it passes no app user ID.
        /// </summary>
        public void DeleteQualityCheckList(int qualityCheckListID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteQualityCheckList", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Removes the single pair named by both IDs.
        /// </summary>
        public void DeleteQualityCheckListToQualityCheckPoint(int qualityCheckListID, int qualityCheckPointID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteQualityCheckListToQualityCheckPoint", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(command, "@quality_check_point_id", SqlDbType.Int, 4, qualityCheckPointID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sends only the list ID, with no point ID, so it addresses the list's links as a group
        /// rather than one pair.
        /// </summary>
        public void DeleteQualityCheckListToQualityCheckPointByID(int qualityCheckListID)
        {
            SqlCommand command = GetSqlCommand("USP_Production_DeleteQualityCheckListToQualityCheckPointByID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Page number and row count arrive as uint, so negative values cannot be passed, and both
        /// are declared as 4-byte Int parameters. Which page number is the first is decided by the
        /// procedure.
        /// </summary>
        public DataSet GetQualityCheckListsByPageAndSearchText(uint pageNumber, uint pageRowCount, string searchText)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityCheckListsByPage", CommandType.StoredProcedure);
            AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(command, "@search_text", SqlDbType.NVarChar, 50, searchText);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// The culture is a caller argument declared NVarChar of size 5, whereas
        /// QualityValueDAL.GetQualityValues reads it from the shared culture setting with size 50.
        /// </summary>
        public DataSet GetQualityValues(int qualityCheckListID, string culture)
        {
            SqlCommand command = GetSqlCommand("USP_Production_GetQualityValuesByQualityCheckListID", CommandType.StoredProcedure);
            AddSqlParameter(command, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(command, "@culture", SqlDbType.NVarChar, 5, culture);
            return ExecuteDataSet(command);
        }
    }
}
