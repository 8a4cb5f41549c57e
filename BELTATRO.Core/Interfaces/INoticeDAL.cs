/*
 * Declares data-access operations for notices, with a paged search taking page number, rows per
 * page, search text and an optional date range.
 */
using System;
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface INoticeDAL
    {
        /// <summary>
        /// Both paging values are unsigned, so negatives cannot be passed.
        /// </summary>
        DataSet GetNoticesBySearchText(uint pageNumber, uint pageRowCount, string searchText, DateTime? startDate, DateTime? endDate);

        DataSet GetNoticeByID(int noticeID);

        int InsertNotice(string noticeTitle, string noticeBody, int appUserID);

        void UpdateNotice(int noticeID, string noticeTitle, string noticeBody, int appUserID);

        void DeleteNotice(int noticeID, int appUserID);
    }
}
