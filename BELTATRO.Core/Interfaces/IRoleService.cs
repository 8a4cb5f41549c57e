/*
 * Declares model-level role operations returning Role objects; no method here adds or removes
 * privilege links, which only the data-access interface declares.
 */
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IRoleService
    {
        ObservableCollection<Role> GetRoles(string searchText, bool chkDelete);

        Role GetRoleByID(int roleID);

        int AddRole(Role role, ILoginUser LoginUser);

        void UpdateRole(Role role, ILoginUser loginUser);

        void DeleteRole(int roleID);
    }
}
