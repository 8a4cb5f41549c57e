using System;
using System.Collections.ObjectModel;

using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// Contract for weekly staff work reports. Writes take the login user, which the data-access
    /// layer reduces to an appUserID.
    /// </summary>
    public interface IWeeklyWorkReportService
    {
        /// <summary>
        ///  주간업무 가져오기
        /// </summary>
        /// <param name="searchText"></param>
        /// <returns></returns>
        ObservableCollection<WeeklyWorkReport> GetWeeklyWorkReports(string searchText);

        /// <summary>
        ///  주간업무 기록 선택하기
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns></returns>
        WeeklyWorkReport GetWeeklyWorkReportByID(int reportID);



        /// <summary>
        /// 주간업무를 기록하기
        /// </summary>
        /// <param name="weeklyWorkReport"></param>
        /// <param name="LoginUser"></param>
        /// <returns></returns>
        int AddWeeklyWorkReport(WeeklyWorkReport weeklyWorkReport, ILoginUser LoginUser);

        /// <summary>
        ///  WeeklyWorkReport 수정하기
        /// </summary>
        /// <param name="weeklyWorkReport"></param>
        /// <param name="loginUser"></param>
        void UpdateWeeklyWorkReport(WeeklyWorkReport weeklyWorkReport, ILoginUser loginUser);

        /// <summary>
        ///  WeeklyWorkReport 삭제하기
        /// </summary>
        /// <param name="weeklyWorkReportID"></param>
        /// <param name="loginUser"></param>
        void DeleteWeeklyWorkReport(int weeklyWorkReportID, ILoginUser loginUser);
    }
}
