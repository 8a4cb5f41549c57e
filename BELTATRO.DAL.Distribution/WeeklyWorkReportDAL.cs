/*
 * Turns each weekly work report operation into a single stored-procedure call. Each method builds
 * the command through the inherited helpers and binds its arguments as typed parameters. It then
 * either returns the raw DataSet or runs the command as a non-query. The class keeps no state of
 * its own, so calls need no order, and only InsertWeeklyWorkReport reads a value back.
 */
using BELTATRO.Core.Distribution.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Weekly work report access, one stored procedure per method, sized like NoticsDAL.
    /// USP_Distribution_GetWeeklyWorkReports returns weekly_work_report_id, weekly_work_report_title,
    /// weekly_work_report_body, weekly_work_report_date; USP_Distribution_GetWeeklyWorkReportByID
    /// returns the same columns and modified_by.
    /// </summary>
    public class WeeklyWorkReportDAL : DALBase.DALBase, IWeeklyWorkReportDAL
    {
        public DataSet GetWeeklyWorkReport(string searchText)
        {
            // searchText is passed on unchanged. How a null or empty search is treated is settled
            // by the procedure, not by this method.
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_GetWeeklyWorkReports", CommandType.StoredProcedure);
            AddSqlParameter(oCommand, "@search_text", SqlDbType.NVarChar, 100, searchText);
            return ExecuteDataSet(oCommand);
        }

        public DataSet GetWeeklyWorkReportByID(int reportID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_GetWeeklyWorkReportByID", CommandType.StoredProcedure);
            AddSqlParameter(oCommand, "@weekly_work_report_id", SqlDbType.Int, 4, reportID);
            return ExecuteDataSet(oCommand);
        }

        public int InsertWeeklyWorkReport(DateTime? weeklyWorkReportDate, string weeklyWorkReportTitle, string weeklyWorkReportBody, int appUserID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_InsertWeeklyWorkReport", CommandType.StoredProcedure);
            // The nullable date is bound without a length, and a null value is handed on as it is
            // rather than replaced here. UpdateWeeklyWorkReport binds it the same way.
            AddSqlParameter(oCommand, "@weekly_work_report_date", SqlDbType.DateTime, weeklyWorkReportDate);
            AddSqlParameter(oCommand, "@weekly_work_report_title", SqlDbType.NVarChar, 100, weeklyWorkReportTitle);
            AddSqlParameter(oCommand, "@weekly_work_report_body", SqlDbType.NVarChar, 1000, weeklyWorkReportBody);
            AddSqlParameter(oCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // @output_id is declared as an output so the procedure can write the id back. That
            // value becomes readable only after ExecuteNonQuery returns, which is why the read
            // comes last.
            AddSqlParameter(oCommand, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(oCommand);
            // Convert.ToInt32 unboxes the output value into the method's result. If the procedure
            // leaves it as DBNull, this conversion throws InvalidCastException rather than
            // returning 0.
            return Convert.ToInt32(oCommand.Parameters["@output_id"].Value);
        }

        public void UpdateWeeklyWorkReport(int weeklyWorkReportID, DateTime? weeklyWorkReportDate, string weeklyWorkReportTitle, string weeklyWorkReportBody, int appUserID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_UpdateWeeklyWorkReport", CommandType.StoredProcedure);
            // The update binds the same four fields as the insert, keyed by
            // @weekly_work_report_id. It declares no output, so the caller learns nothing about
            // how many rows changed.
            AddSqlParameter(oCommand, "@weekly_work_report_id", SqlDbType.Int, 4, weeklyWorkReportID);
            AddSqlParameter(oCommand, "@weekly_work_report_date", SqlDbType.DateTime, weeklyWorkReportDate);
            AddSqlParameter(oCommand, "@weekly_work_report_title", SqlDbType.NVarChar, 100, weeklyWorkReportTitle);
            AddSqlParameter(oCommand, "@weekly_work_report_body", SqlDbType.NVarChar, 1000, weeklyWorkReportBody);
            AddSqlParameter(oCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(oCommand);
        }

        public void DeleteWeeklyWorkReport(int weeklyWorkReportID, int appUserID)
        {
            SqlCommand oCommand = GetSqlCommand("USP_Distribution_DeleteWeeklyWorkReport", CommandType.StoredProcedure);
            // The delete sends the acting user alongside the id and returns nothing.
            // WoodPatternDAL.DeleteWoodPattern, by contrast, reports a count.
            AddSqlParameter(oCommand, "@weekly_work_report_id", SqlDbType.Int, 4, weeklyWorkReportID);
            AddSqlParameter(oCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(oCommand);
        }
    }
}
