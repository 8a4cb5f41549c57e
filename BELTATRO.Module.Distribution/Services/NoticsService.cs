/*
 * Turns rows from the notice data layer into Notics objects and passes insert, update and delete
 * calls back to it. Reads return an empty collection or null when nothing comes back. Only the
 * single-record read fills in the modifying user, through the user service. Every write runs
 * inside its own TransactionScope and records the login user's ID.
 */
using BELTATRO.Core;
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
    public class NoticsService : ServiceBase, INoticsService
    {
        /// <summary>
        /// Static, so all instances share one data layer, and each new NoticsService replaces it
        /// for every other instance.
        /// </summary>
        private static INoticsDAL noticsDAL;
        private IAppUserService appUserService;
        public NoticsService(INoticsDAL _noticsDAL, IAppUserService _appUserService)
        {
            noticsDAL = _noticsDAL;
            appUserService = _appUserService;
        }

        /// <summary>
        /// Reads only the first table of the result; when the DataSet has no tables the caller gets
        /// an empty collection, not null.
        /// </summary>
        public ObservableCollection<Notics> GetNotics(string searchText)
        {
            ObservableCollection<Notics> Notices = new ObservableCollection<Notics>();
            DataSet ds = noticsDAL.GetNotics(searchText);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // ModifiUser stays unset here; only GetNoticsByID looks it up. A DBNull in
                    // notics_id or notics_date makes Field<T> throw, because both are non-nullable
                    // value types.
                    Notices.Add(new Notics
                    {
                        NoticsID = dr.Field<Int32>("notics_id"),
                        NoticsTitle = dr.Field<string>("notics_title"),
                        NoticsBody = dr.Field<string>("notics_body"),
                        NoticsDateTime = dr.Field<DateTime>("notics_date")
                    });
                }
            }
            return Notices;
        }

        public Notics GetNoticsByID(int reportID)
        {
            // Stays null when there is no table or the table has no rows.
            Notics notics = null;
            DataSet ds = noticsDAL.GetNoticsByID(reportID);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each row overwrites the result, so if the query returns several rows the
                    // last one wins.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        notics = new Notics();
                        notics.NoticsID = dr.Field<Int32>("notics_id");
                        notics.NoticsTitle = dr.Field<string>("notics_title");
                        notics.NoticsBody = dr.Field<string>("notics_body");
                        notics.NoticsDateTime = dr.Field<DateTime>("notics_date");
                        // Calls the user service once for each row, so a multi-row result makes
                        // one lookup per row.
                        notics.ModifiUser = appUserService.GetUserByID(dr.Field<int>("modified_by"));
                    }
                }
            }

            return notics;
        }
        public int AddNotics(Notics Notics, ILoginUser LoginUser)
        {
            int noticsID;
            // If the insert throws, Complete is never reached and disposing the scope rolls the
            // transaction back.
            using (TransactionScope trans = new TransactionScope())
            {
                noticsID = noticsDAL.InsertNotics(Notics.NoticsDateTime, Notics.NoticsTitle, Notics.NoticsBody, LoginUser.AppUserID);
                // Writes the new key back into the caller's object, so the caller can use it
                // without reading the return value.
                Notics.NoticsID = noticsID;
                trans.Complete();
            }
            return noticsID;
        }

        public void UpdateNotics(Notics Notics, ILoginUser loginUser)
        {
            using (TransactionScope trans = new TransactionScope())
            {
                noticsDAL.UpdateNotics(Notics.NoticsID, Notics.NoticsDateTime, Notics.NoticsTitle, Notics.NoticsBody, loginUser.AppUserID);
                trans.Complete();
            }
        }

        public void DeleteNotics(int NoticsID, ILoginUser loginUser)
        {
            using (TransactionScope trans = new TransactionScope())
            {
                noticsDAL.DeleteNotics(NoticsID, loginUser.AppUserID);
                trans.Complete();
            }
        }
    }
}
