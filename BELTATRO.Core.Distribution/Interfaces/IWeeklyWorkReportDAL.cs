/*
 * Defines weekly work report data access. Reads return raw DataSets, and writes take the report's
 * date, title and body as separate arguments. Every write carries the acting appUserID, and the
 * report date is nullable.
 */
using System;
using System.Data;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IWeeklyWorkReportDAL
    {
        DataSet GetWeeklyWorkReport(string searchText);
        DataSet GetWeeklyWorkReportByID(int reportID);

        int InsertWeeklyWorkReport(DateTime? weeklyWorkReportDate, string weeklyWorkReportTitle, string weeklyWorkReportBody, int appUserID);

        void UpdateWeeklyWorkReport(int weeklyWorkReportID, DateTime? weeklyWorkReportDate, string weeklyWorkReportTitle, string weeklyWorkReportBody, int appUserID);

        void DeleteWeeklyWorkReport(int weeklyWorkReportID, int appUserID);
    }
}
