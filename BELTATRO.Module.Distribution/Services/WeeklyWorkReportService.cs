/*
 * Maps weekly work report rows from the data layer into WeeklyWorkReport objects and sends
 * creates, edits and deletes back to it. Lists read the first result table and leave the modifying
 * user empty. The by-ID read resolves modified_by into a user through IAppUserService. Each write
 * is wrapped in a TransactionScope that is completed only after the data-layer call returns, and
 * the login user's ID goes along for auditing.
 */
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    public class WeeklyWorkReportService : ServiceBase, IWeeklyWorkReportService
    {
        /// <summary>
        /// Static field set by every constructor, so the most recently built service decides which
        /// data layer all instances call.
        /// </summary>
        private static IWeeklyWorkReportDAL workReportDAL;
        private IAppUserService appUserService;
        public WeeklyWorkReportService(IWeeklyWorkReportDAL _workReportDAL, IAppUserService _appUserService)
        {
            workReportDAL = _workReportDAL;
            appUserService = _appUserService;
        }
        /// <summary>
        /// Returns an empty collection when the DataSet has no tables. Only the first table's rows
        /// are mapped, one object per row.
        /// </summary>
        public ObservableCollection<WeeklyWorkReport> GetWeeklyWorkReports(string searchText)
        {
            ObservableCollection<WeeklyWorkReport> workReports = new ObservableCollection<WeeklyWorkReport>();
            DataSet ds = workReportDAL.GetWeeklyWorkReport(searchText);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Non-nullable int and DateTime columns make Field<T> throw on DBNull.
                    // ModifiUser is not loaded for list entries.
                    workReports.Add(new WeeklyWorkReport
                    {
                        WeeklyWorkReportID = dr.Field<Int32>("weekly_work_report_id"),
                        WeeklyWorkReportTitle = dr.Field<string>("weekly_work_report_title"),
                        WeeklyWorkReportBody = dr.Field<string>("weekly_work_report_body"),
                        WeeklyWorkReportDateTime = dr.Field<DateTime>("weekly_work_report_date")
                    });
                }
            }
            return workReports;
        }

        public WeeklyWorkReport GetWeeklyWorkReportByID(int reportID)
        {
            // Returned as null when the result has no table or no rows, so callers must check
            // before using it.
            WeeklyWorkReport weeklyWorkReport = null;
            DataSet ds = workReportDAL.GetWeeklyWorkReportByID(reportID);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // With two matching rows, two objects are built and only the second is
                    // returned.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        weeklyWorkReport = new WeeklyWorkReport();
                        weeklyWorkReport.WeeklyWorkReportID = dr.Field<Int32>("weekly_work_report_id");
                        weeklyWorkReport.WeeklyWorkReportTitle = dr.Field<string>("weekly_work_report_title");
                        weeklyWorkReport.WeeklyWorkReportBody = dr.Field<string>("weekly_work_report_body");
                        weeklyWorkReport.WeeklyWorkReportDateTime = dr.Field<DateTime>("weekly_work_report_date");
                        // The modified_by column must be non-null, and each row triggers a
                        // separate user lookup.
                        weeklyWorkReport.ModifiUser = appUserService.GetUserByID(dr.Field<int>("modified_by"));
                    }
                }
            }

            return weeklyWorkReport;
        }
        public int AddWeeklyWorkReport(WeeklyWorkReport weeklyWorkReport, ILoginUser LoginUser)
        {
            int workReportID;
            // If the insert throws, Complete is skipped and disposing the scope rolls everything
            // back.
            using (TransactionScope trans = new TransactionScope())
            {
                workReportID = workReportDAL.InsertWeeklyWorkReport(weeklyWorkReport.WeeklyWorkReportDateTime, weeklyWorkReport.WeeklyWorkReportTitle, weeklyWorkReport.WeeklyWorkReportBody, LoginUser.AppUserID);
                // The generated ID is copied onto the argument as well as returned.
                weeklyWorkReport.WeeklyWorkReportID = workReportID;
                trans.Complete();
            }
            return workReportID;
        }

        public void UpdateWeeklyWorkReport(WeeklyWorkReport weeklyWorkReport, ILoginUser loginUser)
        {
            using (TransactionScope trans = new TransactionScope())
            {
                // The report's existing ID selects the row to change, so an object that was never
                // saved carries whatever ID it was built with.
                workReportDAL.UpdateWeeklyWorkReport(weeklyWorkReport.WeeklyWorkReportID, weeklyWorkReport.WeeklyWorkReportDateTime, weeklyWorkReport.WeeklyWorkReportTitle, weeklyWorkReport.WeeklyWorkReportBody, loginUser.AppUserID);
                trans.Complete();
            }
        }

        public void DeleteWeeklyWorkReport(int weeklyWorkReportID, ILoginUser loginUser)
        {
            using (TransactionScope trans = new TransactionScope())
            {
                // Passes the login user's ID with the delete, the same way inserts and updates do.
                workReportDAL.DeleteWeeklyWorkReport(weeklyWorkReportID, loginUser.AppUserID);
                trans.Complete();
            }
        }
    }
}
