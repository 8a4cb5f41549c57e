/*
 * Turns DataSets from the notice data-access layer into Notice objects and passes notice writes
 * back to it. The read methods expect notices in table 0 and the editing users in table 1, and
 * search also expects row counts in table 2. Each editor is built once from table 1, with its
 * organizational unit looked up in the shared unit list, and then matched to notices by the
 * modified_by id. Add, update and delete each run one DAL call inside a TransactionScope, stamped
 * with the logged-in user's id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// Each instance keeps the DAL it was given.
    /// </summary>
    public class NoticeService : ServiceBase, INoticeService
    {
        private INoticeDAL _noticeDAL;
        private IAppUserService _appUserService;
        private OrganizationalUnits _organizationalUnits;
        /// <summary>
        /// Stores the given DAL, user service and unit list. No method here calls the user service.
        /// </summary>
        public NoticeService(INoticeDAL noticeDAL, IAppUserService appUserService, OrganizationalUnits organizationalUnits)
        {
            _noticeDAL = noticeDAL;
            _appUserService = appUserService;
            _organizationalUnits = organizationalUnits;
        }

        //search
        public ObservableCollection<Notice> GetNoticesBySearchText(uint pageNumber, uint pageRowCount, string searchText, DateTime? startDate, DateTime? endDate, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Notice> oc = new ObservableCollection<Notice>();
            List<AppUser> tempAppUserInfo = new List<AppUser>();

            // The DAL pages and filters the rows. This method only maps the tables it returns and
            // does not check how many there are.
            DataSet ds = _noticeDAL.GetNoticesBySearchText(pageNumber, pageRowCount, searchText, startDate, endDate);

            // Users are read before notices so that each notice can find its editor in
            // tempAppUserInfo. SingleOrDefault throws if two units share an id.
            DataTable dtProcessing = ds.Tables[1];
            foreach (DataRow dr in dtProcessing.Rows)
            {
                // An editor without an organizational unit gets none.
                tempAppUserInfo.Add(new AppUser { AppUserID = dr.Field<int>("app_user_id"), UserAccount = dr.Field<string>("user_account"), Name = dr.Field<string>("name"), EmployeeNumber = dr.Field<string>("employee_number"), OrganizationalUnit = _organizationalUnits.ListOfOrganizationalUnits.SingleOrDefault(ou => ou.OrganizationalUnitID == dr.Field<int?>("organizational_unit_id")), ModifiedDate = dr.Field<DateTime>("modified_date"), DeletedFlag = dr.Field<bool>("deleted_flag")});
            }

            DataTable dtNotice = ds.Tables[0];
            foreach (DataRow dr in dtNotice.Rows)
            {
                // Find returns null when no user row matches modified_by, so ModifiedBy can be
                // null.
                oc.Add(new Notice
                {
                    NoticeID = dr.Field<int>("notice_id"),
                    NoticeTitle = dr.Field<string>("notice_title"),
                    NoticeBody = dr.Field<string>("notice_body"),
                    ModifiedBy = tempAppUserInfo.Find(au => au.AppUserID == dr.Field<int>("modified_by")),
                    ModifiedDate = dr.Field<DateTime>("modified_date")
                });
            }

            DataTable dtCounts = ds.Tables[2];
            // Rows[0] throws if the counts table is empty. For example, total 120 and filtered 35
            // give numberOfTotalRows = 120 and numberOfFilteredRows = 35.
            DataRow drCounts = dtCounts.Rows[0];
            numberOfTotalRows = (uint)drCounts.Field<int>("total_row_count");
            numberOfFilteredRows = (uint)drCounts.Field<int>("filtered_row_count");

            return oc;
        }

        //search
        public Notice GetNoticeByID(int reportID)
        {
            // Stays null when table 0 has no rows, so callers get null for an unknown id.
            Notice oc = null;
            List<AppUser> tempAppUserInfo = new List<AppUser>();

            DataSet ds = _noticeDAL.GetNoticeByID(reportID);

            DataTable dtProcessing = ds.Tables[1];
            foreach (DataRow dr in dtProcessing.Rows)
            {
                tempAppUserInfo.Add(new AppUser { AppUserID = dr.Field<int>("app_user_id"), UserAccount = dr.Field<string>("user_account"), Name = dr.Field<string>("name"), EmployeeNumber = dr.Field<string>("employee_number"), OrganizationalUnit = _organizationalUnits.ListOfOrganizationalUnits.SingleOrDefault(ou => ou.OrganizationalUnitID == dr.Field<int?>("organizational_unit_id")), ModifiedDate = dr.Field<DateTime>("modified_date"), DeletedFlag = dr.Field<bool>("deleted_flag") });
            }

            DataTable dtNotice = ds.Tables[0];
            foreach (DataRow dr in dtNotice.Rows)
            {
                oc = new Notice
                {
                    NoticeID = dr.Field<int>("notice_id"),
                    NoticeTitle = dr.Field<string>("notice_title"),
                    NoticeBody = dr.Field<string>("notice_body"),
                    ModifiedBy = tempAppUserInfo.Find(au => au.AppUserID == dr.Field<int>("modified_by")),
                    ModifiedDate = dr.Field<DateTime>("modified_date")
                };
                // Only the first notice row is used. Any further rows are ignored.
                break;
            }

            return oc;
        }

        //add notice
        public int AddNotice(Notice Notice, ILoginUser LoginUser)
        {
            int newID;
            // If the DAL throws, Complete is never reached, and disposing the scope rolls back the
            // work.
            using (TransactionScope txScope = new TransactionScope())
            {
                newID = _noticeDAL.InsertNotice(Notice.NoticeTitle, Notice.NoticeBody, LoginUser.AppUserID);

                // Writes the new id back onto the caller's Notice object, as well as returning it.
                Notice.NoticeID = newID;


                txScope.Complete();
            }
            return newID;
        }

        //update notice
        public void UpdateNotice(Notice Notice, ILoginUser loginUser)
        {
            using (TransactionScope txScope = new TransactionScope())
            {
                // The logged-in user's id is passed as the editor.
                _noticeDAL.UpdateNotice(Notice.NoticeID, Notice.NoticeTitle, Notice.NoticeBody, loginUser.AppUserID);

                txScope.Complete();
            }
        }

        //delete notice
        public void DeleteNotice(int NoticeID, ILoginUser loginUser)
        {
            using (TransactionScope txScope = new TransactionScope())
            {
                // Passes the deleting user's id along with the notice id.
                _noticeDAL.DeleteNotice(NoticeID, loginUser.AppUserID);

                txScope.Complete();
            }
        }
    }
}
