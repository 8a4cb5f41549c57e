/*
 * Declares model-level menu operations returning Menu objects; GetMyMenus takes the ILoginUser
 * itself rather than the user id the data-access call takes.
 */
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IMenuService
    {
        ObservableCollection<Menu> GetAllMenus();

        ObservableCollection<Menu> GetMyMenus(ILoginUser loginUser);

        Menu GetMenuByID(int menuID);

        int AddMenu(Menu menu, ILoginUser LoginUser);

        void UpdateMenu(Menu menu, ILoginUser loginUser);

        void DeleteMenu(int menuID);
    }
}
