/*
 * Moves picking lists and their lines between the data-access layer's DataSets and domain objects,
 * in both directions. Each read takes a DataSet whose tables come in a fixed order. Status ids are
 * matched against the injected status code list, and sales line ids against the sales order
 * already in memory. Writes run inside one TransactionScope: they save the header, apply each
 * line's ListAction, copy new database ids onto the objects, and then trim the line collection to
 * match what was saved.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Production.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Holds only the two injected dependencies and keeps no per-call state, so each method works
    /// purely on its arguments and on what the DAL returns.
    /// </summary>
    public class PickingListService : IPickingListService
    {
        private IPickingListDAL _pickingListDAL;
        /// <summary>
        /// Supplies the in-memory list of status codes that database status ids are resolved
        /// against, and where the "Requested" status is looked up by name.
        /// </summary>
        private PickingStatusCodes _pickingStatusCodes;
        public PickingListService(IPickingListDAL pickingListDAL, PickingStatusCodes pickingStatusCodes)
        {
            _pickingListDAL = pickingListDAL;
            _pickingStatusCodes = pickingStatusCodes;
        }
        public PickingList GetLatestPickingList(SalesOrder salesOrder)
        {
            PickingList entity = null;

            // Table 0 holds the header row, table 1 the modifying user and table 2 the lines, so
            // the code depends on the DAL returning the tables in that order.
            DataSet ds = _pickingListDAL.GetLatestPickingList(salesOrder.SalesOrderID);

            // Only the first header row is used because of the break at the end of the loop; with
            // no rows the loop never runs and the method returns null.
            DataTable dt = ds.Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                entity = new PickingList();

                entity.PickingListID = row.Field<int>("picking_list_id");
                entity.SalesOrder = salesOrder;
                entity.TransactionDate = row.Field<DateTime>("transaction_date");
                // List.Find returns null when no code has this CodeID, so Status can come back
                // null rather than throwing.
                entity.Status = _pickingStatusCodes.ListOfCodes.ToList().Find(sc => sc.CodeID == row.Field<int>("status_id"));
                entity.ModifiedDate = row.Field<DateTime>("modified_date");
                entity.IsInitialized = true;

                // dt is reused for the inner tables, which is harmless here because the outer loop
                // always breaks after its first pass.
                dt = ds.Tables[1];
                foreach (DataRow dr in dt.Rows)
                {
                    entity.ModifiedBy = new AppUser
                    {
                        AppUserID = dr.Field<int>("app_user_id"),
                        UserAccount = dr.Field<string>("user_account"),
                        Name = dr.Field<string>("Name")
                    };
                    // Only the first user row is taken; if table 1 is empty, ModifiedBy keeps
                    // whatever value a new PickingList starts with.
                    break;
                }

                // SalesLine is found by id within salesOrder.SalesLines, so a line whose sales
                // line is not loaded on that order gets a null SalesLine.
                entity.ListOfPickingListLines = new ObservableCollection<PickingListLine>();
                dt = ds.Tables[2];
                foreach (DataRow dr in dt.Rows)
                {
                    entity.ListOfPickingListLines.Add(new PickingListLine
                    {
                        PickingListLineID = dr.Field<int>("picking_list_line_id"),
                        SalesLine = salesOrder.SalesLines.ToList().Find(sl => sl.SalesLineID == dr.Field<int>("sales_line_id")),
                        RequestedQty = double.Parse(dr["requested_qty"].ToString())
                    });
                }
                break;
            }
            return entity;
        }
        /// <summary>
        /// Table 0 lists the users that the rows in table 1 refer to; each list's ModifiedBy is
        /// matched by its modified_by id and is null when that user is absent.
        /// </summary>
        public ObservableCollection<PickingList> GetPickingLists(SalesOrder salesOrder)
        {
            DataSet ds = _pickingListDAL.GetPickingLists(salesOrder.SalesOrderID);
            DataTable dt = ds.Tables[0];

            // The users are collected first so that every list row can reuse the same AppUser
            // object for a given id instead of building a new one each time.
            List<AppUser> appUsers = new List<AppUser>();
            foreach (DataRow row in dt.Rows)
            {
                appUsers.Add(new AppUser
                {
                    AppUserID = row.Field<int>("app_user_id"),
                    UserAccount = row.Field<string>("user_account"),
                    Name = row.Field<string>("Name")
                });
            }

            dt = ds.Tables[1];
            ObservableCollection<PickingList> entities = new ObservableCollection<PickingList>();

            foreach (DataRow row in dt.Rows)
                entities.Add(new PickingList
                {
                    PickingListID = row.Field<int>("picking_list_id"),
                    SalesOrder = salesOrder,
                    TransactionDate = row.Field<DateTime>("transaction_date"),
                    Status = _pickingStatusCodes.ListOfCodes.ToList().Find(sc => sc.CodeID == row.Field<int>("status_id")),
                    ModifiedBy = appUsers.Find(a => a.AppUserID == row.Field<int>("modified_by")),
                    ModifiedDate = row.Field<DateTime>("modified_date"),
                    IsInitialized = true
                });

            return entities;
        }
        /// <summary>
        /// Saves a new list with status "Requested" and the given user, writes its Insert lines,
        /// and returns the new PickingListID, which is also stored on the entity with the status.
        /// </summary>
        public int AddPickingList(PickingList pickingList, ILoginUser loginUser)
        {
            int pickingListID, pickingListLineID;
            // If any DAL call throws before ts.Complete, the header and all line inserts are
            // rolled back together.
            using (TransactionScope ts = new TransactionScope())
            {
                pickingList.IsInitialized = false;
                // The status is chosen by name, replacing any status the caller set, and is stored
                // on the entity before the insert reads its CodeID.
                pickingList.Status = _pickingStatusCodes.ListOfCodes.ToList().Find(sc => sc.CodeName.Equals("Requested"));
                pickingListID = _pickingListDAL.InsertPickingList(
                  pickingList.SalesOrder.SalesOrderID,
                  pickingList.TransactionDate,
                  pickingList.Status.CodeID,
                  loginUser.AppUserID);
                pickingList.PickingListID = pickingListID;

                // A null or empty line collection skips all line handling, so the list is saved
                // with its header only.
                if (pickingList.ListOfPickingListLines != null && pickingList.ListOfPickingListLines.Count > 0)
                {
                    foreach (PickingListLine pickingListLine in pickingList.ListOfPickingListLines)
                    {
                        pickingListLine.IsInitialized = false;
                        // Only Insert lines reach the DAL here; Delete lines are dropped from the
                        // collection by the loop below and are never sent to the DAL.
                        if (pickingListLine.Action == Core.Classes.ListAction.Insert)
                        {
                            pickingListLineID = _pickingListDAL.InsertPickingListLine(
                                                                            pickingList.PickingListID,
                                                                            pickingListLine.SalesLine.SalesLineID,
                                                                            pickingListLine.RequestedQty,
                                                                            loginUser.AppUserID);
                            pickingListLine.PickingListLineID = pickingListLineID;
                        }
                        pickingListLine.IsInitialized = true;
                    }
                    // The loop runs backwards so RemoveAt does not shift the indexes still to be
                    // visited. Example: [Insert, Delete, None] gives i=2 unchanged, i=1 removed,
                    // i=0 set to None, leaving two lines marked None.
                    for (int i = pickingList.ListOfPickingListLines.Count - 1; i >= 0; i--)
                    {
                        if (pickingList.ListOfPickingListLines[i].Action == Core.Classes.ListAction.Insert)
                            pickingList.ListOfPickingListLines[i].Action = Core.Classes.ListAction.None;
                        else if (pickingList.ListOfPickingListLines[i].Action == Core.Classes.ListAction.Delete)
                            pickingList.ListOfPickingListLines.RemoveAt(i);
                    }
                }
                pickingList.IsInitialized = true;

                // Complete runs only after all writes and collection changes have succeeded;
                // leaving the using block without it discards the transaction.
                ts.Complete();
            }
            return pickingListID;
        }
        /// <summary>
        /// Saves the header with the caller's own status, unlike AddPickingList, then sends each
        /// line to the DAL according to its Action, all inside one transaction.
        /// </summary>
        public void UpdatePickingList(PickingList pickingList, ILoginUser loginUser)
        {
            int pickingListLineID;

            using (TransactionScope ts = new TransactionScope())
            {
                pickingList.IsInitialized = false;
                _pickingListDAL.UpdatePickingList(
                    pickingList.PickingListID,
                    pickingList.TransactionDate,
                    pickingList.Status.CodeID,
                    loginUser.AppUserID);

                // Insert lines receive their new database id, Update lines send only the quantity
                // and Delete lines send only their id; lines marked None are not written.
                if (pickingList.ListOfPickingListLines != null && pickingList.ListOfPickingListLines.Count > 0)
                {
                    foreach (PickingListLine pickingListLine in pickingList.ListOfPickingListLines)
                    {
                        pickingListLine.IsInitialized = false;
                        if (pickingListLine.Action == Core.Classes.ListAction.Insert)
                        {
                            pickingListLineID = _pickingListDAL.InsertPickingListLine(
                                                                            pickingList.PickingListID,
                                                                            pickingListLine.SalesLine.SalesLineID,
                                                                            pickingListLine.RequestedQty,
                                                                            loginUser.AppUserID);
                            pickingListLine.PickingListLineID = pickingListLineID;
                        }
                        else if (pickingListLine.Action == Core.Classes.ListAction.Update)
                        {
                            _pickingListDAL.UpdatePickingListLine(
                                                                pickingListLine.PickingListLineID,
                                                                pickingListLine.RequestedQty,
                                                                loginUser.AppUserID);
                        }
                        else if (pickingListLine.Action == Core.Classes.ListAction.Delete)
                        {
                            _pickingListDAL.DeletePickingListLine(
                                                            pickingListLine.PickingListLineID,
                                                            loginUser.AppUserID);
                        }
                        pickingListLine.IsInitialized = true;
                    }
                    // Same backwards cleanup as in AddPickingList: saved Insert lines become None
                    // and deleted lines leave the collection, so a second save does not write them
                    // again.
                    for (int i = pickingList.ListOfPickingListLines.Count - 1; i >= 0; i--)
                    {
                        if (pickingList.ListOfPickingListLines[i].Action == Core.Classes.ListAction.Insert)
                            pickingList.ListOfPickingListLines[i].Action = Core.Classes.ListAction.None;
                        else if (pickingList.ListOfPickingListLines[i].Action == Core.Classes.ListAction.Delete)
                            pickingList.ListOfPickingListLines.RemoveAt(i);
                    }
                }
                pickingList.IsInitialized = true;

                ts.Complete();
            }
        }
        /// <summary>
        /// Needs entity.SalesOrder with its SalesLines loaded, because each line's SalesLine is
        /// resolved from that collection and is null when not found there.
        /// </summary>
        public ObservableCollection<PickingListLine> GetPickingListLines(PickingList entity)
        {
            DataSet ds = _pickingListDAL.GetPickingListLines(entity.PickingListID);
            DataTable dt = ds.Tables[0];

            // Table 0 holds the users and table 1 the lines, the same layout that GetPickingLists
            // reads.
            List<AppUser> appUsers = new List<AppUser>();
            foreach (DataRow row in dt.Rows)
            {
                appUsers.Add(new AppUser
                {
                    AppUserID = row.Field<int>("app_user_id"),
                    UserAccount = row.Field<string>("user_account"),
                    Name = row.Field<string>("Name")
                });
            }

            dt = ds.Tables[1];
            ObservableCollection<PickingListLine> entities = new ObservableCollection<PickingListLine>();

            // requested_qty is read via ToString and double.Parse instead of Field<double>, so the
            // column's stored type is not fixed to double. Parsing follows the current culture.
            foreach (DataRow row in dt.Rows)
                entities.Add(new PickingListLine
                {
                    PickingListLineID = row.Field<int>("picking_list_line_id"),
                    SalesLine = entity.SalesOrder.SalesLines.ToList().Find(sl => sl.SalesLineID == row.Field<int>("sales_line_id")),
                    RequestedQty = double.Parse(row["requested_qty"].ToString()),
                    ModifiedBy = appUsers.Find(a => a.AppUserID == row.Field<int>("modified_by")),
                    ModifiedDate = row.Field<DateTime>("modified_date")
                });

            return entities;
        }
    }
}
