/*
 * Maps each notice operation onto one stored procedure call. A method builds the command with
 * GetSqlCommand, adds typed parameters through the base's AddSqlParameter overloads, and runs it
 * with ExecuteDataSet for reads or ExecuteNonQuery for writes. The base opens and disposes a
 * connection for each call. Reads hand back the procedure's result tables as they come, named
 * Table, Table1 and so on, and every write carries the acting user's ID.
 */
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    /// <summary>
    /// Notice access, one stored procedure per method. The body is HTML, so it is sent unsized
    /// (nvarchar(max)). USP_Infra_GetNoticesBySearchText returns three tables: 0 one page of
    /// notice_id, notice_title, notice_body, modified_by, modified_date; 1 the modifiers
    /// app_user_id, user_account, name, employee_number, organizational_unit_id, modified_date,
    /// deleted_flag; 2 total_row_count, filtered_row_count. USP_Infra_GetNoticeByID returns tables
    /// 0 and 1 for one notice.
    /// </summary>
    public class NoticeDAL : DALBase.DALBase, INoticeDAL
    {
        public DataSet GetNoticesBySearchText(uint pageNumber, uint pageRowCount, string searchText, DateTime? startDate, DateTime? endDate)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetNoticesBySearchText", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@page_number", SqlDbType.Int, 4, pageNumber);
            this.AddSqlParameter(command, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            // Size 100 is the most characters of searchText sent, and a null searchText goes as
            // SQL NULL.
            this.AddSqlParameter(command, "@search_text", SqlDbType.NVarChar, 100, searchText);
            // A null startDate or endDate is sent as SQL NULL, because the base swaps null for
            // DBNull.Value.
            this.AddSqlParameter(command, "@start_date", SqlDbType.DateTime, startDate);
            this.AddSqlParameter(command, "@end_date", SqlDbType.DateTime, endDate);
            return this.ExecuteDataSet(command);
        }

        public DataSet GetNoticeByID(int noticeID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetNoticeByID", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@notice_id", SqlDbType.Int, 4, noticeID);
            return this.ExecuteDataSet(command);
        }

        public int InsertNotice(string noticeTitle, string noticeBody, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertNotice", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@notice_title", SqlDbType.NVarChar, 200, noticeTitle);
            this.AddSqlParameter(command, "@notice_body", SqlDbType.NVarChar, -1, noticeBody);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // This parameter is output only, so the 0 here is not the result; the procedure's new
            // notice ID lands in it.
            this.AddSqlParameter(command, "@o_notice_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(command);
            // This is read only after ExecuteNonQuery returns, when the output value has been
            // copied back onto the command's parameter, even though the connection is already
            // disposed.
            return Convert.ToInt32(command.Parameters["@o_notice_id"].Value);
        }

        public void UpdateNotice(int noticeID, string noticeTitle, string noticeBody, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdateNotice", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@notice_id", SqlDbType.Int, 4, noticeID);
            this.AddSqlParameter(command, "@notice_title", SqlDbType.NVarChar, 200, noticeTitle);
            this.AddSqlParameter(command, "@notice_body", SqlDbType.NVarChar, -1, noticeBody);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteNotice(int noticeID, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteNotice", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@notice_id", SqlDbType.Int, 4, noticeID);
            // appUserID goes with the delete, as with insert and update, naming the acting user.
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }
    }
}
