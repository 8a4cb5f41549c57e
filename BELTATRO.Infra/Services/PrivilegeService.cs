/*
 * Maps privilege DataSets from an IPrivilegeDAL into Privilege models and forwards writes to it.
 * The list query maps columns by position, while the single-item query maps them by name with
 * DataRow.Field, so each depends on a different feature of its result set. Add and update send the
 * acting user's AppUserID; delete sends only the privilege ID.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;

namespace BELTATRO.Infra.Services
{
    public class PrivilegeService : IPrivilegeService
    {
        /// <summary>
        /// Each instance keeps the data access object it was given.
        /// </summary>
        private IPrivilegeDAL _privilegeDAL;

        /// <summary>The property changed event handler</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public PrivilegeService(IPrivilegeDAL privilegeDAL)
        {
            _privilegeDAL = privilegeDAL;
        }

        /// <summary>
        /// Every row of every table becomes one Privilege, with ID, name, view name and description
        /// taken from columns 0 to 3. No dates or flags are set here, and an empty DataSet gives an
        /// empty collection.
        /// </summary>
        public ObservableCollection<Privilege> GetPrivileges(string searchText)
        {
            ObservableCollection<Privilege> privilegeList = new ObservableCollection<Privilege>();

            DataSet ds = _privilegeDAL.GetPrivileges(searchText);

            foreach (DataTable table in ds.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    privilegeList.Add(new Privilege()
                    {
                        PrivilegeID = int.Parse(row[0].ToString()),
                        PrivilegeName = row[1].ToString(),
                        ViewName = row[2].ToString(),
                        PrivilegeDescription = row[3].ToString(),
                    });
                }
            }

            return privilegeList;
        }

        public Privilege GetPrivilegeByID(int privilegeID)
        {
            Privilege current = null;
            AppUser modifiedBy = null;

            // The first row of table 0 gives the privilege, and the first row of table 1 gives the
            // user who last modified it.
            DataSet employeeSet = _privilegeDAL.GetPrivilegeByID(privilegeID);

            if (employeeSet.Tables.Count >= 1)
            {
                if (employeeSet.Tables[0].Rows.Count >= 1)
                {

                    current = new Privilege();

                    DataRow row = employeeSet.Tables[0].Rows[0];
                    // Field<string> returns null for a database null. Field<int>, Field<bool> and
                    // Field<DateTime> need actual values in privilege_id, is_used_for_field_also,
                    // created_date, modified_date and deleted_flag.
                    current.PrivilegeID = row.Field<int>("privilege_id");
                    current.PrivilegeName = row.Field<string>("privilege_name");
                    current.ViewName = row.Field<string>("view_name");
                    current.PrivilegeDescription = row.Field<string>("description");
                    current.IsUsedForFieldAlso = row.Field<bool>("is_used_for_field_also");
                    current.CreatedDate = row.Field<DateTime>("created_date");
                    current.ModifiedDate = row.Field<DateTime>("modified_date");
                    current.DeletedFlag = row.Field<bool>("deleted_flag");
                }
            }

            if (employeeSet.Tables.Count >= 2)
            {
                if (employeeSet.Tables[1].Rows.Count >= 1)
                {
                    modifiedBy = new AppUser();
                    // ModifiedBy is set to the new AppUser before it is filled; the reference is
                    // shared, so the assignments below show up on current.
                    current.ModifiedBy = modifiedBy;

                    DataRow row = employeeSet.Tables[1].Rows[0];

                    modifiedBy.AppUserID = row.Field<int>("app_user_id");
                    modifiedBy.UserAccount = row.Field<string>("user_account");
                    modifiedBy.Name = row.Field<string>("name");
                    modifiedBy.Email = row.Field<string>("email");
                    modifiedBy.EmployeeNumber = row.Field<string>("employee_number");
                    modifiedBy.DeletedFlag = row.Field<bool>("deleted_flag");
                }
            }

            return current;
        }

        public int AddPrivilege(Privilege privilege, ILoginUser loginUser)
        {
            // Arguments follow the data layer's parameter order, with the description passed
            // before ViewName; UpdatePrivilege uses the same order.
            int result = _privilegeDAL.InsertPrivilege(privilege.PrivilegeName, privilege.PrivilegeDescription, privilege.ViewName, privilege.IsUsedForFieldAlso, privilege.DeletedFlag, loginUser.AppUserID);

            return result;
        }

        public void UpdatePrivilege(Privilege privilege, ILoginUser loginUser)
        {
            _privilegeDAL.UpdatePrivilege(privilege.PrivilegeID, privilege.PrivilegeName, privilege.PrivilegeDescription, privilege.ViewName, privilege.IsUsedForFieldAlso, privilege.DeletedFlag, loginUser.AppUserID);
        }

        public void DeletePrivilege(int privilegeID)
        {
            _privilegeDAL.DeletePrivilege(privilegeID);
        }
    }
}
