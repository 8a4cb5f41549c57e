/*
 * Declares model-level user operations, returning AppUser objects and ObservableCollections, and
 * taking an ILoginUser where the data-access interface takes numeric ids.
 */
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IAppUserService
    {
        ObservableCollection<AppUser> GetUsers(string searchText, bool chkDelete);

        AppUser GetUserByID(int userID);

        int AddUser(AppUser user, ILoginUser LoginUser);

        void UpdateUser(AppUser user, ILoginUser loginUser);

        void DeleteUser(int userID, ILoginUser loginUser);

        /// <summary>
        /// Takes the whole AppUser rather than a separate password string.
        /// </summary>
        void ChangePassword(AppUser user, ILoginUser loginUser);
    }
}
