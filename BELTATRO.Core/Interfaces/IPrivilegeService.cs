/*
 * Declares model-level privilege operations returning Privilege objects; writes take an ILoginUser
 * except DeletePrivilege, which takes only the id.
 */
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IPrivilegeService
    {
        ObservableCollection<Privilege> GetPrivileges(string searchText);

        Privilege GetPrivilegeByID(int privilegeID);

        int AddPrivilege(Privilege privilege, ILoginUser LoginUser);

        void UpdatePrivilege(Privilege privilege, ILoginUser loginUser);

        void DeletePrivilege(int privilegeID);
    }
}
