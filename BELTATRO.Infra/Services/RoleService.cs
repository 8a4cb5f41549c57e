/*
 * Maps role DataSets from an IRoleDAL into Role models, including the privileges linked to each
 * role, and writes roles and their links back. AddRole, UpdateRole and DeleteRole each run their
 * data calls inside one TransactionScope and call Complete only after the last call. An exception
 * therefore skips Complete, and the scope is disposed without committing. After saving, add and
 * update bring PrivilegeList in line with each privilege's Action of Add or Delete.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// Service class for managing role-related operations in the system.
    /// </summary>
    public class RoleService : IRoleService
    {
        /// <summary>
        /// The data access object used by this instance of the service.
        /// </summary>
        private IRoleDAL _roleDAL;

        /// <summary>The property changed event handler</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Constructor that requires an instance of IRoleDAL to handle data access operations.
        /// </summary>
        /// <param name="roleDAL">An instance of the IRoleDAL interface for data access operations.</param>
        public RoleService(IRoleDAL roleDAL)
        {
            _roleDAL = roleDAL;
        }

        /// <summary>
        /// Each row of each table becomes a Role with only the ID, name and description from
        /// columns 0 to 2; privileges, dates and flags stay unset.
        /// </summary>
        public ObservableCollection<Role> GetRoles(string searchText, bool chkDelete)
        {
            ObservableCollection<Role> roleList = new ObservableCollection<Role>();

            DataSet ds = _roleDAL.GetRoles(searchText, chkDelete);

            foreach (DataTable table in ds.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    roleList.Add(new Role()
                    {
                        RoleID = int.Parse(row[0].ToString()),
                        RoleName = row[1].ToString(),
                        RoleDescription = row[2].ToString()
                    });
                }
            }

            return roleList;
        }

        public Role GetRoleByID(int roleID)
        {
            Role current = null;
            AppUser modifiedBy = null;

            // Table 0 gives the role, table 1 the last modifier and table 2 every linked
            // privilege; tables 0 and 1 are read from their first row only.
            DataSet employeeSet = _roleDAL.GetRoleByID(roleID);

            if (employeeSet.Tables.Count >= 1)
            {
                if (employeeSet.Tables[0].Rows.Count >= 1)
                {
                    // current stays null unless table 0 has a row. Dates are read by name with
                    // Field<DateTime>, which needs non-null values, and the deleted flag comes
                    // from column 7.
                    current = new Role();

                    DataRow row = employeeSet.Tables[0].Rows[0];
                    current.RoleID = int.Parse(row[0].ToString());
                    current.RoleName = row[1].ToString();
                    current.RoleDescription = row[2].ToString();
                    current.CreatedDate = row.Field<DateTime>("created_date");
                    current.ModifiedDate = row.Field<DateTime>("modified_date");
                    current.DeletedFlag = bool.Parse(row[7].ToString());
                }
            }

            if (employeeSet.Tables.Count >= 2)
            {
                if (employeeSet.Tables[1].Rows.Count >= 1)
                {
                    modifiedBy = new AppUser();
                    current.ModifiedBy = modifiedBy;
                    DataRow row = employeeSet.Tables[1].Rows[0];

                    modifiedBy.AppUserID = int.Parse(row[0].ToString());
                    modifiedBy.UserAccount = row[1].ToString();
                    modifiedBy.Name = row[2].ToString();
                    modifiedBy.Email = row[3].ToString();
                    modifiedBy.EmployeeNumber = row[4].ToString();
                    modifiedBy.DeletedFlag = bool.Parse(row[5].ToString());
                }
            }

            if (employeeSet.Tables.Count >= 3)
            {
                // Every row of table 2 is appended to the role's PrivilegeList with its ID, name
                // and description; Action is left as the Privilege object was created.
                foreach (DataRow row in employeeSet.Tables[2].Rows)
                {
                    current.PrivilegeList.Add(new Privilege()
                    {
                        PrivilegeID = int.Parse(row[0].ToString()),
                        PrivilegeName = row[1].ToString(),
                        PrivilegeDescription = row[2].ToString()
                    });
                }
            }

            return current;
        }

        public int AddRole(Role role, ILoginUser loginUser)
        {
            int result;
            // The role insert and the link writes share one scope. The value returned by
            // InsertRole is stored as RoleID before the loop, so each link uses the new role's ID.
            using (TransactionScope scope = new TransactionScope())
            {
                result = _roleDAL.InsertRole(role.RoleName, role.RoleDescription, role.DeletedFlag, loginUser.AppUserID);

                role.RoleID = result;

                if (role.PrivilegeList != null && role.PrivilegeList.Count > 0)
                {
                    // Entries marked Add are linked, entries marked Delete are unlinked, and any
                    // other Action is skipped. For example, [A:Add, B:Normal, C:Delete] calls
                    // AddRoleToPrivilege for A and DeleteRoleToPrivilege for C.
                    foreach (Privilege c in role.PrivilegeList)
                    {
                        if (c.Action == ListAction.Add)
                        {
                            _roleDAL.AddRoleToPrivilege(role.RoleID, c.PrivilegeID);
                        }
                        else if (c.Action == ListAction.Delete)
                        {
                            _roleDAL.DeleteRoleToPrivilege(role.RoleID, c.PrivilegeID);
                        }
                    }

                    // Loops over a ToList copy because removing from PrivilegeList while
                    // enumerating it directly would throw. Afterwards the example list becomes
                    // [A:Normal, B:Normal], matching what was written.
                    foreach (Privilege r in role.PrivilegeList.ToList())
                    {
                        if (r.Action == ListAction.Add)
                        {
                            r.Action = ListAction.Normal;
                        }
                        else if (r.Action == ListAction.Delete)
                        {
                            role.PrivilegeList.Remove(r);
                        }
                    }
                }

                // Reached only when no call above threw; without it, disposing the scope rolls the
                // work back.
                scope.Complete();
            }
            return result;
        }

        public void UpdateRole(Role role, ILoginUser loginUser)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                _roleDAL.UpdateRole(role.RoleID, role.RoleName, role.RoleDescription, role.DeletedFlag, loginUser.AppUserID);

                // Same flow as AddRole, except the existing RoleID is used and nothing is
                // returned; a null or empty PrivilegeList updates only the role row.
                if (role.PrivilegeList != null && role.PrivilegeList.Count > 0)
                {
                    foreach (Privilege w in role.PrivilegeList)
                    {
                        if (w.Action == ListAction.Add)
                        {
                            _roleDAL.AddRoleToPrivilege(role.RoleID, w.PrivilegeID);
                        }
                        else if (w.Action == ListAction.Delete)
                        {
                            _roleDAL.DeleteRoleToPrivilege(role.RoleID, w.PrivilegeID);
                        }
                    }

                    // Runs after every database call, so the list changes only once all link
                    // writes have returned; the ToList copy allows Remove inside the loop.
                    foreach (Privilege p in role.PrivilegeList.ToList())
                    {
                        if (p.Action == ListAction.Add)
                        {
                            p.Action = ListAction.Normal;
                        }
                        else if (p.Action == ListAction.Delete)
                        {
                            role.PrivilegeList.Remove(p);
                        }
                    }


                }

                scope.Complete();
            }
        }

        public void DeleteRole(int roleID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // The role's privilege links are deleted before the role itself. Both calls sit in
                // one scope, so a throw from either leaves Complete uncalled.
                _roleDAL.DeleteRoleToPrivilegeByID(roleID);
                _roleDAL.DeleteRole(roleID);

                scope.Complete();
            }
        }
    }
}
