/*
 * Declares data-access operations for roles and their links to privileges, with DataSet reads.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IRoleDAL
    {
        DataSet GetRoles(string searchText, bool chkDelete);

        DataSet GetRoleByID(int roleID);

        int InsertRole(string roleName, string roleDescription, bool deletedFlag, int appUserID);

        void UpdateRole(int roleID, string roleName, string roleDescription, bool deletedFlag, int appUserID);

        void DeleteRole(int roleID);

        void AddRoleToPrivilege(int roleID, int privilegeID);

        void DeleteRoleToPrivilege(int roleID, int privilegeID);

        /// <summary>
        /// Takes only the role id, where DeleteRoleToPrivilege takes a role and privilege pair.
        /// </summary>
        void DeleteRoleToPrivilegeByID(int roleID);
    }
}
