/*
 * Declares data-access operations for menus and their per-culture translations, with DataSet
 * reads. Insert and update take a nullable privilegeID and parentMenuID, so either can be null,
 * plus a display order and icon path.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IMenuDAL
    {
        DataSet GetAllMenus();

        /// <summary>
        /// Takes a user id, unlike GetAllMenus, which takes no parameters.
        /// </summary>
        DataSet GetMyMenus(int appUserID);

        DataSet GetMenuByID(int menuID);

        int InsertMenu(int menuLevelID, string menuTitle, string menuDescription, int? privilegeID, int? parentMenuID, int displayOrder, string iconPath, int appUserID);

        void UpdateMenu(int menuID, int menuLevelID, string menuTitle, string menuDescription, int? privilegeID, int? parentMenuID, int displayOrder, string iconPath, int appUserID);

        /// <summary>
        /// Takes no appUserID, unlike the menu insert and update.
        /// </summary>
        void DeleteMenu(int menuID);

        void AddMenuTranslation(int menuID, int cultureID, string translation, int appUserID);

        void UpdateMenuTranslation(int menuTranslationID, int menuID, int cultureID, string translation, int appUserID);

        void DeleteMenuTranslation(int menuTranslationID);
    }
}
