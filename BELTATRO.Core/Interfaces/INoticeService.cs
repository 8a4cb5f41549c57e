/*
 * Declares model-level notice operations returning Notice objects.
 */
using BELTATRO.Core.Models;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface INoticeService
    {
        /// <summary>
        /// Returns one page of notices and reports the total and filtered row counts through the
        /// two ref parameters, so callers pass variables the call can set.
        /// </summary>
        ObservableCollection<Notice> GetNoticesBySearchText(uint pageNumber, uint pageRowCount, string searchText, DateTime? startDate, DateTime? endDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        Notice GetNoticeByID(int noticeID);

        int AddNotice(Notice notice, ILoginUser LoginUser);

        void UpdateNotice(Notice notice, ILoginUser loginUser);

        void DeleteNotice(int noticeID, ILoginUser loginUser);
    }
}
