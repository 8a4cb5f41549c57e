/*
 * Data access for menus and their translations, done entirely through stored procedures. Each
 * method builds a command with the inherited GetSqlCommand and attaches typed parameters with
 * AddSqlParameter. Reads run with ExecuteDataSet and return the DataSet unchanged; writes run with
 * ExecuteNonQuery. The two list reads send the current Culture.culture value, and GetMenuByID
 * sends no culture. InsertMenu hands back the new key through an output parameter. No state is
 * kept between calls, because every method creates and fills its own command.
 */
using BELTATRO.DALBase;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class MenuDAL : DALBase.DALBase, IMenuDAL
    {
        //Datasets
        public DataSet GetAllMenus()
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetMenus", CommandType.StoredProcedure);
            // Culture.culture is read at the moment of the call, so two calls made under different
            // culture settings send different values to the procedure.
            this.AddSqlParameter(command, "@culture", SqlDbType.NVarChar, 50, Culture.culture);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        public DataSet GetMyMenus(int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetMyMenus", CommandType.StoredProcedure);
            // The user whose menus are wanted goes out as @app_user_id, the same parameter name
            // the write methods use for the acting user.
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.AddSqlParameter(command, "@culture", SqlDbType.NVarChar, 50, Culture.culture);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        public DataSet GetMenuByID(int menuID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_GetMenuByID", CommandType.StoredProcedure);
            // The procedure's parameter is @menu_id_input, not @menu_id as in UpdateMenu and
            // DeleteMenu. Stored-procedure parameters bind by name, so this exact spelling has to
            // match the procedure.
            this.AddSqlParameter(command, "@menu_id_input", SqlDbType.Int, 4, menuID);
            DataSet ds = this.ExecuteDataSet(command, new string[0]);
            return ds;
        }

        //Menu
        public int InsertMenu(int menuLevelID, string menuTitle, string menuDescription, int? privilegeID, int? parentMenuID, int displayOrder, string iconPath, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertMenu", CommandType.StoredProcedure);
            this.AddSqlParameter(command, "@menu_level_id", SqlDbType.Int, 4, menuLevelID);
            this.AddSqlParameter(command, "@menu_title", SqlDbType.NVarChar, 50, menuTitle);
            this.AddSqlParameter(command, "@menu_description", SqlDbType.NVarChar, 1000, menuDescription);
            // privilegeID and parentMenuID are nullable ints, so callers may supply no value for
            // either one.
            this.AddSqlParameter(command, "@privilege_id", SqlDbType.Int, 4, privilegeID);
            this.AddSqlParameter(command, "@parent_menu_id", SqlDbType.Int, 4, parentMenuID);
            this.AddSqlParameter(command, "@display_order", SqlDbType.Int, 4, displayOrder);
            this.AddSqlParameter(command, "@icon_path", SqlDbType.NVarChar, 200, iconPath);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Declared as an output with a starting value of 0. The procedure writes the new menu
            // id into it, and that value can only be read after ExecuteNonQuery returns.
            this.AddSqlParameter(command, "@o_menu_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(command);
            // Convert.ToInt32 unboxes the returned value. If the procedure leaves the output as
            // DBNull, the conversion throws InvalidCastException rather than returning 0.
            int outputid = Convert.ToInt32(command.Parameters["@o_menu_id"].Value);
            return outputid;
        }

        public void UpdateMenu(int menuID, int menuLevelID, string menuTitle, string menuDescription, int? privilegeID, int? parentMenuID, int displayOrder, string iconPath, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdateMenu", CommandType.StoredProcedure);
            // UpdateMenu sends the same parameters as InsertMenu, plus the key @menu_id and
            // without the output. Because parameters bind by name, the order of the Add calls does
            // not matter.
            this.AddSqlParameter(command, "@menu_id", SqlDbType.Int, 4, menuID);
            this.AddSqlParameter(command, "@menu_level_id", SqlDbType.Int, 4, menuLevelID);
            this.AddSqlParameter(command, "@menu_title", SqlDbType.NVarChar, 50, menuTitle);
            this.AddSqlParameter(command, "@menu_description", SqlDbType.NVarChar, 1000, menuDescription);
            this.AddSqlParameter(command, "@privilege_id", SqlDbType.Int, 4, privilegeID);
            this.AddSqlParameter(command, "@parent_menu_id", SqlDbType.Int, 4, parentMenuID);
            this.AddSqlParameter(command, "@display_order", SqlDbType.Int, 4, displayOrder);
            this.AddSqlParameter(command, "@icon_path", SqlDbType.NVarChar, 200, iconPath);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteMenu(int menuID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteMenu", CommandType.StoredProcedure);
            // Only the key is sent. No acting user goes with the delete, unlike the insert and
            // update calls.
            this.AddSqlParameter(command, "@menu_id", SqlDbType.Int, 4, menuID);
            this.ExecuteNonQuery(command);
        }
        //Menu Translation
        public void AddMenuTranslation(int menuID, int cultureID, string translation, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_InsertMenuTranslation", CommandType.StoredProcedure);
            // cultureID is passed explicitly here rather than taken from Culture.culture. A
            // translation can therefore be written for any culture, whatever the current setting
            // is.
            this.AddSqlParameter(command, "@menu_id", SqlDbType.Int, 4, menuID);
            this.AddSqlParameter(command, "@culture_id", SqlDbType.Int, 4, cultureID);
            this.AddSqlParameter(command, "@menu_translation", SqlDbType.NVarChar, 1000, translation);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void UpdateMenuTranslation(int menuTranslationID, int menuID, int cultureID, string translation, int appUserID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_UpdateMenuTranslation", CommandType.StoredProcedure);
            // The translation row is picked by @menu_translation_id, and the menu and culture ids
            // are sent again alongside it.
            this.AddSqlParameter(command, "@menu_translation_id", SqlDbType.Int, 4, menuTranslationID);
            this.AddSqlParameter(command, "@menu_id", SqlDbType.Int, 4, menuID);
            this.AddSqlParameter(command, "@culture_id", SqlDbType.Int, 4, cultureID);
            this.AddSqlParameter(command, "@menu_translation", SqlDbType.NVarChar, 1000, translation);
            this.AddSqlParameter(command, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(command);
        }

        public void DeleteMenuTranslation(int menuTranslationID)
        {
            SqlCommand command = this.GetSqlCommand("USP_Infra_DeleteMenuTranslation", CommandType.StoredProcedure);
            // Removes a translation by its own id alone, with no menu, culture or acting user
            // sent.
            this.AddSqlParameter(command, "@menu_translation_id", SqlDbType.Int, 4, menuTranslationID);
            this.ExecuteNonQuery(command);
        }
    }
}
