/*
 * Declares data-access operations for privileges, each stored with a view name and flags; the list
 * read takes only search text, with no deleted filter.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IPrivilegeDAL
    {
        DataSet GetPrivileges(string searchText);

        DataSet GetPrivilegeByID(int privilegeID);

        int InsertPrivilege(string privilegeName, string privilegeDescription, string viewName, bool isUserForFieldAlso, bool deletedFlag, int appUserID);

        void UpdatePrivilege(int privilegeID, string privilegeName, string privilegeDescription, string viewName, bool isUserForFieldAlso, bool deletedFlag, int appUserID);

        /// <summary>
        /// Takes no appUserID, unlike insert and update.
        /// </summary>
        void DeletePrivilege(int privilegeID);
    }
}
