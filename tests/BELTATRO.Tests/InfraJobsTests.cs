using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Authentication;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Infra.Models;
using BELTATRO.Infra.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>
    /// The Infra jobs through their services (009) with a DAL double answering as the Infra
    /// procedures do: log in, change password, users and their roles, roles and their privileges,
    /// codes and menus with their translations, the main menu, notices and the dashboard.
    /// </summary>
    public class InfraJobsTests
    {
        /// <summary>
        /// Records each write as "Name arg arg ..." and answers the reads with the tables set on it.
        /// </summary>
        private class InfraDALDouble : IAppUserDAL, IOrganizationalUnitDAL, IRoleDAL, ICodeDAL, IMenuDAL, INoticeDAL, IDashboardDAL
        {
            public readonly List<string> Calls = new List<string>();
            public DataSet Password, MyMenus, Notices, MyDashboard;
            public int NewID = 12;

            private void Log(params object[] values) => Calls.Add(string.Join(" ", values));

            public DataSet GetPassword(string userAccount) => Password;
            public void UpdatePasssword(int appUserID, string pwd, int loginUserID) => Log("UpdatePassword", appUserID, pwd, loginUserID);
            public int InsertUser(string userAccount, string userName, string salt, string password, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID)
            {
                Log("InsertUser", userAccount, salt, password);
                return NewID;
            }
            public void UpdateUser(int userID, string userAccount, string userName, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID) => Log("UpdateUser", userID);
            public void AddUserToRole(int userID, int roleID) => Log("AddUserToRole", userID, roleID);
            public void DeleteUserToRole(int userID, int roleID) => Log("DeleteUserToRole", userID, roleID);
            public DataSet GetUsers(string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetUserByID(int userID) => throw new NotSupportedException();
            public void DeleteUser(int userID, int appUserID) => throw new NotSupportedException();
            public void DeleteUserToRoleByID(int userID) => throw new NotSupportedException();

            // USP_Infra_GetOrganizationalUnitsByName: id, name, description, type, modified date, deleted flag.
            public DataSet GetOrganizationalUnits(string searchText, bool chkDelete) =>
                Set(Table("organizational_unit_id", 1, "organizational_unit_name", "Sales", "organizational_unit_description", "",
                          "organization_type_id", 0, "modified_date", DateTime.Today, "deleted_flag", false));
            public DataSet GetOrganizationalUnitByID(int privilegeID) => throw new NotSupportedException();
            public int InsertOrganizationalUnit(string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void UpdateOrganizationalUnit(int organizationalUnitID, string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void DeleteOrganizationalUnit(int organizationalUnitID, int appUserID) => throw new NotSupportedException();

            public void UpdateRole(int roleID, string roleName, string roleDescription, bool deletedFlag, int appUserID) => Log("UpdateRole", roleID);
            public void AddRoleToPrivilege(int roleID, int privilegeID) => Log("AddRoleToPrivilege", roleID, privilegeID);
            public void DeleteRoleToPrivilege(int roleID, int privilegeID) => Log("DeleteRoleToPrivilege", roleID, privilegeID);
            public DataSet GetRoles(string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetRoleByID(int roleID) => throw new NotSupportedException();
            public int InsertRole(string roleName, string roleDescription, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void DeleteRole(int roleID) => throw new NotSupportedException();
            public void DeleteRoleToPrivilegeByID(int roleID) => throw new NotSupportedException();

            // USP_Infra_GetAllCodes: the cultures are named after the current culture and another one.
            public DataSet GetAllCodes(string code_type_name, string culture) =>
                code_type_name == "Culture"
                    ? Set(Row(Table("code_id", 31, "code_name", Culture.culture, "code_description", "", "code_translation", ""),
                              "code_id", 32, "code_name", "xx-XX", "code_description", "", "code_translation", ""))
                    : Set(Row(Table("code_id", 21, "code_name", "1", "code_description", "", "code_translation", ""),
                              "code_id", 22, "code_name", "2", "code_description", "", "code_translation", ""));
            public void UpdateCode(int codeID, string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => Log("UpdateCode", codeID);
            public int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID)
            {
                Log("InsertCodeTranslation", codeID, cultureID, translation);
                return NewID;
            }
            public void UpdateCodeTranslation(int codeTranslationID, int codeID, int cultureID, string translation, int appUserID) => Log("UpdateCodeTranslation", codeTranslationID, translation);
            public void DeleteCodeTranslation(int codeTranslationID) => Log("DeleteCodeTranslation", codeTranslationID);
            public DataSet GetCodeTypes() => throw new NotSupportedException();
            public DataSet GetCodes(int codeTypeID, int? subCodeTypeID, string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetCodeByID(int codeID) => throw new NotSupportedException();
            public DataSet GetSubCodeTypes(int codeTypeId) => throw new NotSupportedException();
            public int InsertCode(string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void DeleteCode(int codeID, int appUserID) => throw new NotSupportedException();
            public DataSet GetCodeTypeByName(string codeTypeName) => throw new NotSupportedException();
            public int InsertCodeType(string codeTypeName, string codeTypeDescription, bool isPrimary, bool isEditable, int? codeTypeID, int appUserID) => throw new NotSupportedException();
            public DataTable GetCodeSubTypes(string codeTypeName) => throw new NotSupportedException();

            public DataSet GetMyMenus(int appUserID)
            {
                Log("GetMyMenus", appUserID);
                return MyMenus;
            }
            public void UpdateMenu(int menuID, int menuLevelID, string menuTitle, string menuDescription, int? privilegeID, int? parentMenuID, int displayOrder, string iconPath, int appUserID) => Log("UpdateMenu", menuID, privilegeID);
            public void AddMenuTranslation(int menuID, int cultureID, string translation, int appUserID) => Log("AddMenuTranslation", menuID, cultureID, translation);
            public void UpdateMenuTranslation(int menuTranslationID, int menuID, int cultureID, string translation, int appUserID) => Log("UpdateMenuTranslation", menuTranslationID, translation);
            public void DeleteMenuTranslation(int menuTranslationID) => Log("DeleteMenuTranslation", menuTranslationID);
            public DataSet GetAllMenus() => throw new NotSupportedException();
            public DataSet GetMenuByID(int menuID) => throw new NotSupportedException();
            public int InsertMenu(int menuLevelID, string menuTitle, string menuDescription, int? privilegeID, int? parentMenuID, int displayOrder, string iconPath, int appUserID) => throw new NotSupportedException();
            public void DeleteMenu(int menuID) => throw new NotSupportedException();

            public DataSet GetNoticesBySearchText(uint pageNumber, uint pageRowCount, string searchText, DateTime? startDate, DateTime? endDate)
            {
                Log("GetNotices", pageNumber, pageRowCount, searchText);
                return Notices;
            }
            public DataSet GetNoticeByID(int noticeID) => throw new NotSupportedException();
            public int InsertNotice(string noticeTitle, string noticeBody, int appUserID) => throw new NotSupportedException();
            public void UpdateNotice(int noticeID, string noticeTitle, string noticeBody, int appUserID) => throw new NotSupportedException();
            public void DeleteNotice(int noticeID, int appUserID) => throw new NotSupportedException();

            public DataSet GetMyDashboard(int appUserID) => MyDashboard;
            public void UpdateMyDashboard(int appUserID, string dashboardString, int modifiedBy) => Log("UpdateMyDashboard", appUserID, dashboardString, modifiedBy);
        }

        /// <summary>A table of one row from column name/value pairs.</summary>
        private static DataTable Table(params object[] pairs)
        {
            var table = new DataTable();
            for (int i = 0; i < pairs.Length; i += 2)
                table.Columns.Add((string)pairs[i], pairs[i + 1].GetType());
            return Row(table, pairs);
        }

        /// <summary>Adds a row given as the same name/value pairs.</summary>
        private static DataTable Row(DataTable table, params object[] pairs)
        {
            table.Rows.Add(Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[2 * i + 1]).ToArray());
            return table;
        }

        private static DataSet Set(params DataTable[] tables)
        {
            var dataSet = new DataSet();
            foreach (DataTable table in tables)
                dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>What USP_Infra_GetPassword returns for one account: the user, then the user's unit.</summary>
        private static DataSet PasswordSet(int userID, string hash, string salt) => Set(
            Table("app_user_id", userID, "user_account", "kim", "password", hash, "salt", salt, "name", "Kim", "email", "kim@example.com",
                  "employee_number", "E7", "organizational_unit_id", 1, "created_by", 1, "created_date", DateTime.Today,
                  "modified_by", 1, "modified_date", DateTime.Today, "deleted_flag", false),
            Table("organizational_unit_id", 1, "organizational_unit_name", "Sales", "organizational_unit_description", "",
                  "organization_type_id", 0, "created_by", 1, "created_date", DateTime.Today, "modified_by", 1,
                  "modified_date", DateTime.Today, "deleted_flag", false));

        private static LoginUser SignedIn(InfraDALDouble dal)
        {
            dal.Password = PasswordSet(5, SaltManager.HashPassword("admin", "saltsalt", 9809, 35), "saltsalt");
            var loginUser = new LoginUser(dal);
            loginUser.checkPasswordForLoginUser("kim", "admin");
            dal.Calls.Clear();
            return loginUser;
        }

        [Fact]
        public void LoginAcceptsOnlyThePasswordWhoseSaltedHashIsStoredAndThenFillsTheProfile()
        {
            var dal = new InfraDALDouble();
            string salt = SaltManager.GenerateSalt(35);
            dal.Password = PasswordSet(7, SaltManager.HashPassword("secret", salt, 9809, 35), salt);
            var loginUser = new LoginUser(dal);
            var changed = new List<string>();
            loginUser.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            Assert.False(loginUser.checkPasswordForLoginUser("kim", "Secret"));
            Assert.Equal(0, loginUser.AppUserID);
            Assert.Null(loginUser.Name);

            Assert.True(loginUser.checkPasswordForLoginUser("kim", "secret"));
            Assert.Equal((7, "Kim", "E7", "Sales"), (loginUser.AppUserID, loginUser.Name, loginUser.EmployeeNumber, loginUser.OrganizationalUnit.OrganizationalUnitName));
            Assert.Equal(new[] { nameof(LoginUser.AppUserID) }, changed);

            dal.Password = Set(dal.Password.Tables[0].Clone());
            Assert.False(loginUser.checkPasswordForLoginUser("nobody", "secret"));
        }

        [Fact]
        public void AChangedPasswordIsStoredWithTheUsersSaltSoThatLoginAcceptsIt()
        {
            var dal = new InfraDALDouble();
            LoginUser admin = SignedIn(dal);
            var service = new AppUserService(dal, new OrganizationalUnits(dal));
            string salt = SaltManager.GenerateSalt(35);

            service.ChangePassword(new AppUser { AppUserID = 7, Salt = salt, Password = "new one" }, admin);

            string[] call = dal.Calls.Single().Split(' ');
            Assert.Equal(new[] { "UpdatePassword", "7", "5" }, new[] { call[0], call[1], call[3] });
            dal.Password = PasswordSet(7, call[2], salt);
            Assert.True(new LoginUser(dal).checkPasswordForLoginUser("kim", "new one"));
        }

        [Fact]
        public void ANewUserIsStoredWithAFreshSaltAndItsChosenRolesUnderTheNewID()
        {
            var dal = new InfraDALDouble();
            var service = new AppUserService(dal, new OrganizationalUnits(dal));
            var user = new AppUser { UserAccount = "lee", Password = "pw" };
            user.RoleList.Add(new Role { RoleID = 3, Action = ListAction.New });

            Assert.Equal(12, service.AddUser(user, SignedIn(dal)));

            Assert.Equal(new[] { "InsertUser lee " + user.Salt + " " + SaltManager.HashPassword("pw", user.Salt, 9809, 35), "AddUserToRole 12 3" }, dal.Calls);
            Assert.Equal(12, user.AppUserID);
        }

        [Fact]
        public void AUsersNewRoleIsInsertedARemovedOneDeletedAndTheListKeepsWhatIsStored()
        {
            var dal = new InfraDALDouble();
            var service = new AppUserService(dal, new OrganizationalUnits(dal));
            var user = new AppUser { AppUserID = 7 };
            user.RoleList.Add(new Role { RoleID = 3, Action = ListAction.New });
            user.RoleList.Add(new Role { RoleID = 4, Action = ListAction.Delete });
            user.RoleList.Add(new Role { RoleID = 5, Action = ListAction.Normal });

            service.UpdateUser(user, SignedIn(dal));

            Assert.Equal(new[] { "UpdateUser 7", "AddUserToRole 7 3", "DeleteUserToRole 7 4" }, dal.Calls);
            Assert.Equal(new[] { 3, 5 }, user.RoleList.Select(r => r.RoleID));
            Assert.All(user.RoleList, r => Assert.Equal(ListAction.Normal, r.Action));
        }

        [Fact]
        public void ARolesNewPrivilegeIsInsertedAndARemovedOneDeleted()
        {
            var dal = new InfraDALDouble();
            var role = new Role { RoleID = 2 };
            role.PrivilegeList.Add(new Privilege { PrivilegeID = 8, Action = ListAction.Insert });
            role.PrivilegeList.Add(new Privilege { PrivilegeID = 9, Action = ListAction.Delete });

            new RoleService(dal).UpdateRole(role, SignedIn(dal));

            Assert.Equal(new[] { "UpdateRole 2", "AddRoleToPrivilege 2 8", "DeleteRoleToPrivilege 2 9" }, dal.Calls);
            Assert.Equal(new[] { 8 }, role.PrivilegeList.Select(p => p.PrivilegeID));
        }

        [Fact]
        public void ACodesNewTranslationIsInsertedAnEditedOneUpdatedAndADestroyedOneDeleted()
        {
            var dal = new InfraDALDouble();
            var cultures = new CultureCodes(dal);
            var code = new Code { CodeID = 4, CodeType = new CodeType { CodeTypeID = 1 } };
            var edited = new CodeTranslation { CodeTranslationID = 40, Culture = cultures.ListOfCodes[1], Translation = "old" };
            edited.IsInitialized = true;
            edited.Translation = "each";
            code.CodeTranslationList.Add(new CodeTranslation { Culture = cultures.ListOfCodes[0], Translation = "개", Action = ListAction.Insert });
            code.CodeTranslationList.Add(edited);
            code.CodeTranslationList.Add(new CodeTranslation { CodeTranslationID = 41, Culture = cultures.ListOfCodes[1], Action = ListAction.Destroy });

            new CodeService(dal, cultures).UpdateCode(code, SignedIn(dal));

            Assert.Equal(new[] { "UpdateCode 4", "InsertCodeTranslation 4 31 개", "UpdateCodeTranslation 40 each", "DeleteCodeTranslation 41" }, dal.Calls);
            Assert.Equal(2, code.CodeTranslationList.Count);
        }

        [Fact]
        public void AMenusTranslationsAreSavedAndTheMenuShowsTheOneOfTheCurrentCulture()
        {
            var dal = new InfraDALDouble();
            var cultures = new CultureCodes(dal);
            var menu = new Menu { MenuID = 6, MenuTitle = "Users", MenuLevel = new MenuLevelCodes(dal).ListOfCodes[1], Privilege = new Privilege { PrivilegeID = 9 } };
            menu.MenuTranslationList.Add(new MenuTranslation { Culture = cultures.ListOfCodes[0], Translation = "사용자", Action = ListAction.Creating });
            menu.MenuTranslationList.Add(new MenuTranslation { MenuTranslationID = 60, Culture = cultures.ListOfCodes[1], Action = ListAction.Deleting });

            new MenuService(dal, new MenuLevelCodes(dal), cultures).UpdateMenu(menu, SignedIn(dal));

            Assert.Equal(new[] { "UpdateMenu 6 9", "AddMenuTranslation 6 31 사용자", "DeleteMenuTranslation 60" }, dal.Calls);
            Assert.Equal("사용자", menu.MenuTranslation);
            Assert.Equal(ListAction.Normal, menu.MenuTranslationList.Single().Action);
        }

        [Fact]
        public void TheMainMenuHangsTheUsersMenusUnderTheirGroupsWithTheViewTheyOpen()
        {
            var dal = new InfraDALDouble();
            object[] menuRow(int id, int level, string title, object parent) => new object[]
                { "menu_id", id, "menu_level_id", level, "menu_title", title, "description", "", "menu_translation", title,
                  "parent_menu_id", parent, "display_order", 1, "icon_path", "" };
            DataTable groups = Table(menuRow(1, 21, "System", 0));
            DataTable menus = Table(menuRow(6, 22, "Users", 1));
            dal.MyMenus = Set(groups, menus, Table("menu_id", 6, "privilege_id", 9, "privilege_name", "Users",
                                                    "view_name", "BELTATRO.Infra.Views.UserList, BELTATRO.Infra"));
            LoginUser loginUser = SignedIn(dal);

            Menu group = new MenuService(dal, new MenuLevelCodes(dal), new CultureCodes(dal)).GetMyMenus(loginUser).Single();

            Assert.Equal("GetMyMenus 5", dal.Calls.Single());
            Assert.True(group.HasChild);
            Assert.Equal("BELTATRO.Infra.Views.UserList, BELTATRO.Infra", group.NextLevelMenus.Single().Privilege.ViewName);
        }

        [Fact]
        public void NoticesComeAPageAtATimeWithTheirEditorAndTheRowCounts()
        {
            var dal = new InfraDALDouble();
            dal.Notices = Set(
                Row(Table("notice_id", 3, "notice_title", "Holiday", "notice_body", "<p>Closed</p>", "modified_by", 5, "modified_date", DateTime.Today),
                    "notice_id", 4, "notice_title", "Stock", "notice_body", "", "modified_by", 6, "modified_date", DateTime.Today),
                Row(Table("app_user_id", 5, "user_account", "kim", "name", "Kim", "employee_number", "E7", "organizational_unit_id", 1,
                          "modified_date", DateTime.Today, "deleted_flag", false),
                    "app_user_id", 6, "user_account", "lee", "name", "Lee", "employee_number", "E8", "organizational_unit_id", DBNull.Value,
                    "modified_date", DateTime.Today, "deleted_flag", false),
                Table("total_row_count", 40, "filtered_row_count", 11));
            var service = new NoticeService(dal, null, new OrganizationalUnits(dal));
            uint total = 0, filtered = 0;

            var notices = service.GetNoticesBySearchText(2, 10, "Hol", null, null, ref total, ref filtered);

            Assert.Equal("GetNotices 2 10 Hol", dal.Calls.Single());
            Assert.Equal(("Holiday", "Kim", "Sales"), (notices[0].NoticeTitle, notices[0].ModifiedBy.Name, notices[0].ModifiedBy.OrganizationalUnit.OrganizationalUnitName));
            // An editor without a unit is listed too.
            Assert.Equal("Lee", notices[1].ModifiedBy.Name);
            Assert.Null(notices[1].ModifiedBy.OrganizationalUnit);
            Assert.Equal((40u, 11u), (total, filtered));
        }

        [Fact]
        public void TheDashboardOffersEveryWidgetWithTheUsersChoiceAndStoresTheChoiceForThatUser()
        {
            var dal = new InfraDALDouble();
            dal.MyDashboard = Set(Row(Table("is_selected", true, "dashboard_id", 1, "dashboard_name", "Notices",
                                            "view_name", "BELTATRO.Infra.Views.NoticeDashboard, BELTATRO.Infra", "sort_order", 1),
                                      "is_selected", false, "dashboard_id", 2, "dashboard_name", "Sales", "view_name", "", "sort_order", 999));
            var service = new DashboardService(dal);

            ObservableCollection<MyDashboard> widgets = service.GetMyDashboards(7);
            service.UpdateMyDashboard("2,1", 7, SignedIn(dal));

            Assert.Equal(new[] { (true, true), (false, false) }, widgets.Select(w => (w.IsSelected, w.IsEnabled)));
            Assert.Equal("UpdateMyDashboard 7 2,1 5", dal.Calls.Single());
        }
    }
}
