/*
 * Runs the Infra services and LoginUser against one in-memory class that implements every Infra
 * DAL interface they need. Each write on that class appends a space-joined string to Calls, and
 * each read returns a DataSet held on a public field or built inline. Reads no test uses throw
 * NotSupportedException, so an unexpected read fails the test at once. Most tests call SignedIn
 * before the call under test. SignedIn logs in the user with ID 5 and then empties Calls, so the
 * assertions see only the writes of that one call, with 5 as the acting user wherever a write logs
 * it.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Authentication;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra.Interfaces;
using BELTATRO.Core.Infra.Model;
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
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>
    /// The Infra jobs through their services (009) with a DAL double answering as the Infra
    /// procedures do: log in, change password, users and their roles, roles and their privileges,
    /// privileges, organisational units, codes and menus with their translations, the main menu,
    /// notices, the dashboard and the system configuration.
    /// </summary>
    public class InfraJobsTests
    {
        /// <summary>
        /// Records each write as "Name arg arg ..." and answers the reads with the tables set on it.
        /// </summary>
        private class InfraDALDouble : IAppUserDAL, IOrganizationalUnitDAL, IRoleDAL, ICodeDAL, IMenuDAL, INoticeDAL, IDashboardDAL,
                                       IPrivilegeDAL, IAppConfigDAL, ICurrencyDAL, ILocationDAL
        {
            /// <summary>
            /// Each entry is one Log line. Tests compare the whole list in order, so an extra,
            /// missing or reordered write fails them. SignedIn clears the list.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// These are returned as they are by the matching reads and stay null until a test sets
            /// them. A test that reads one it never set gets null back.
            /// </summary>
            public DataSet Password, MyMenus, Notices, MyDashboard, AppConfig;
            /// <summary>
            /// Every insert in this class returns this value. Tests expect 12 as the service's
            /// return value, as the ID written back onto the model, and inside follow-up writes
            /// such as "AddUserToRole 12 3".
            /// </summary>
            public int NewID = 12;

            /// <summary>
            /// string.Join turns a null value into an empty field. A null argument therefore shows
            /// as two spaces in a row, as in the expected UpdateAppConfig line where the production
            /// location is unset.
            /// </summary>
            private void Log(params object[] values) => Calls.Add(string.Join(" ", values));

            /// <summary>
            /// The account name is ignored and whatever Password holds is returned. The login test
            /// swaps that set to play an unknown account.
            /// </summary>
            public DataSet GetPassword(string userAccount) => Password;
            /// <summary>
            /// Logs the password exactly as the service sends it. The change-password test takes
            /// this third field and feeds it back as the stored hash.
            /// </summary>
            public void UpdatePasssword(int appUserID, string pwd, int loginUserID) => Log("UpdatePassword", appUserID, pwd, loginUserID);
            public int InsertUser(string userAccount, string userName, string salt, string password, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID)
            {
                // Only the account, salt and password are logged, so the new-user test can check
                // that the stored password is the salted hash.
                Log("InsertUser", userAccount, salt, password);
                return NewID;
            }
            public void UpdateUser(int userID, string userAccount, string userName, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID) => Log("UpdateUser", userID);
            public void AddUserToRole(int userID, int roleID) => Log("AddUserToRole", userID, roleID);
            public void DeleteUserToRole(int userID, int roleID) => Log("DeleteUserToRole", userID, roleID);
            /// <summary>
            /// Reads and deletes that no test reaches throw, so the service paths under test must
            /// not call them.
            /// </summary>
            public DataSet GetUsers(string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetUserByID(int userID) => throw new NotSupportedException();
            public void DeleteUser(int userID, int appUserID) => throw new NotSupportedException();
            public void DeleteUserToRoleByID(int userID) => throw new NotSupportedException();

            // USP_Infra_GetOrganizationalUnitsByName: id, name, description, type, modified date, deleted flag.
            public DataSet GetOrganizationalUnits(string searchText, bool chkDelete) =>
                Set(Table("organizational_unit_id,organizational_unit_name,organizational_unit_description,organization_type_id,modified_date,deleted_flag",
                          new object[] { 1, "Sales", "", 0, DateTime.Today, false }));
            public DataSet GetOrganizationalUnitByID(int privilegeID) => throw new NotSupportedException();
            public int InsertOrganizationalUnit(string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID)
            {
                // Logs name, description and acting user, the fields the organisational-unit test
                // compares.
                Log("InsertOrganizationalUnit", organizationalUnitName, organizationalUnitDescription, appUserID);
                return NewID;
            }
            public void UpdateOrganizationalUnit(int organizationalUnitID, string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID) => Log("UpdateOrganizationalUnit", organizationalUnitID, organizationalUnitName, appUserID);
            public void DeleteOrganizationalUnit(int organizationalUnitID, int appUserID) => throw new NotSupportedException();

            /// <summary>
            /// Only the role ID is logged. The role test checks the privilege writes that follow
            /// it.
            /// </summary>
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
                    ? Set(Table("code_id,code_name,code_description,code_translation,code_sub_type_id:Int32,code_sub_type_name:String", new object[] { 31, Culture.culture, "", "" }, new object[] { 32, "xx-XX", "", "" }))
                    : Set(Table("code_id,code_name,code_description,code_translation,code_sub_type_id:Int32,code_sub_type_name:String", new object[] { 21, "1", "", "" }, new object[] { 22, "2", "", "" }));
            /// <summary>
            /// Only the code ID is logged, so the code test asserts that UpdateCode comes first and
            /// then the translation writes.
            /// </summary>
            public void UpdateCode(int codeID, string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => Log("UpdateCode", codeID);
            public int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID)
            {
                // Logs code ID, culture ID and text. The returned NewID is expected to land on the
                // inserted translation.
                Log("InsertCodeTranslation", codeID, cultureID, translation);
                return NewID;
            }
            /// <summary>
            /// The translation ID and the new text are logged so the test can tell an edit from an
            /// insert.
            /// </summary>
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
                // Logged so the main-menu test can check that the service asks for the signed-in
                // user's menus (ID 5).
                Log("GetMyMenus", appUserID);
                return MyMenus;
            }
            /// <summary>
            /// The privilege ID is logged to show that the menu's Privilege reaches the DAL as its
            /// ID (9 in the menu test).
            /// </summary>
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
                // Logs the page number, page size and search text. The date range is not logged.
                Log("GetNotices", pageNumber, pageRowCount, searchText);
                return Notices;
            }
            public DataSet GetNoticeByID(int noticeID) => throw new NotSupportedException();
            public int InsertNotice(string noticeTitle, string noticeBody, int appUserID) => throw new NotSupportedException();
            public void UpdateNotice(int noticeID, string noticeTitle, string noticeBody, int appUserID) => throw new NotSupportedException();
            public void DeleteNotice(int noticeID, int appUserID) => throw new NotSupportedException();

            /// <summary>
            /// Returns MyDashboard unchanged, whatever the user ID.
            /// </summary>
            public DataSet GetMyDashboard(int appUserID) => MyDashboard;
            /// <summary>
            /// Logs the user, the widget order string as passed and the acting user.
            /// </summary>
            public void UpdateMyDashboard(int appUserID, string dashboardString, int modifiedBy) => Log("UpdateMyDashboard", appUserID, dashboardString, modifiedBy);

            public int InsertPrivilege(string privilegeName, string privilegeDescription, string viewName, bool isUserForFieldAlso, bool deletedFlag, int appUserID)
            {
                // The view name is logged in full, spaces and commas included. The expected string
                // in the privilege test therefore holds the whole assembly-qualified name.
                Log("InsertPrivilege", privilegeName, viewName, appUserID);
                return NewID;
            }
            public void UpdatePrivilege(int privilegeID, string privilegeName, string privilegeDescription, string viewName, bool isUserForFieldAlso, bool deletedFlag, int appUserID) => Log("UpdatePrivilege", privilegeID, viewName, appUserID);
            public void DeletePrivilege(int privilegeID) => Log("DeletePrivilege", privilegeID);
            public DataSet GetPrivileges(string searchText) => throw new NotSupportedException();
            public DataSet GetPrivilegeByID(int privilegeID) => throw new NotSupportedException();

            /// <summary>
            /// Returns AppConfig as set by the configuration test.
            /// </summary>
            public DataSet GetLatestAppConfig() => AppConfig;
            /// <summary>
            /// Locations are logged through ?.LocationID, so an unset location becomes an empty
            /// field and does not throw.
            /// </summary>
            public void UpdateAppConfig(int appConfigID, int currencyID, bool salesPickingList, bool oneStepProuctionOrder, bool autoInventTransProuction, bool productionNegative,
                bool salesOrderNegative, bool purchaseOrderNegative, string customerOrderFolder, string productImageFolder, string printImageFolder, string salesIssueReportFolder,
                string visionImageFolder, string productionOrderFolder, Location defaultLocationProduction, Location defaultLocationReceipt, bool isDevEnvironment, string linkID,
                string secretKey, string userID, string testEmail, string corporateRegistrationNumber, string minorBusinessIdentificationNumber, string corporateName,
                string representativeName, string address, string typeOfBusiness, string businessCondition, string contactName, string contactEmail, string contactPhoneNumber,
                string contactMobileNumber, int environmentID, bool active, int appUserID)
                => Log("UpdateAppConfig", appConfigID, currencyID, salesPickingList, customerOrderFolder, defaultLocationProduction?.LocationID, defaultLocationReceipt?.LocationID, environmentID, corporateName, appUserID);
            // USP_Infra_GetAllCurrencies and USP_Distribution_GetLocations, for the configuration's lists.
            public DataSet GetAllCurrencies() => Set(Table("currency_id,currency_code", new object[] { 1, "KRW" }));
            /// <summary>
            /// This single location has ID 2, the value in the configuration row's
            /// default_location_receipt, so that location resolves to it by name.
            /// </summary>
            public DataSet GetLocations(string locationName, bool chkDelete) => Set(Table("location_id,location_name,deleted_flag", new object[] { 2, "Store", false }));
            public DataSet GetLocationByID(int locationID) => throw new NotSupportedException();
            public int InsertLocation(Location location, ILoginUser loginUser) => throw new NotSupportedException();
            public int UpdateLocation(Location location, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteLocation(int locationID, int appUserID) => throw new NotSupportedException();
        }

        /// <summary>What USP_Infra_GetPassword returns for one account: the user, then the user's unit.</summary>
        private static DataSet PasswordSet(int userID, string hash, string salt) => Set(
            Table("app_user_id,user_account,password,salt,name,email,employee_number,organizational_unit_id,created_by,created_date,modified_by,modified_date,deleted_flag",
                  new object[] { userID, "kim", hash, salt, "Kim", "kim@example.com", "E7", 1, 1, DateTime.Today, 1, DateTime.Today, false }),
            Table("organizational_unit_id,organizational_unit_name,organizational_unit_description,organization_type_id,created_by,created_date,modified_by,modified_date,deleted_flag",
                  new object[] { 1, "Sales", "", 0, 1, DateTime.Today, 1, DateTime.Today, false }));

        /// <summary>
        /// Stores user 5 with a hash of the password made from a fixed salt, then logs in with that
        /// same password. Calls is cleared last, so nothing recorded during login reaches a test's
        /// assertions. Password is overwritten here, so call it before setting Password for
        /// anything else.
        /// </summary>
        private static LoginUser SignedIn(InfraDALDouble dal)
        {
            dal.Password = PasswordSet(5, SaltManager.HashPassword("admin", "saltsalt", 9809, 35), "saltsalt");
            var loginUser = new LoginUser(dal);
            loginUser.checkPasswordForLoginUser("kim", "admin");
            dal.Calls.Clear();
            return loginUser;
        }

        /// <summary>
        /// A wrong password must leave the profile empty. The right one must fill it from both
        /// tables of the password set. A set with no user row must be refused.
        /// </summary>
        [Fact]
        public void LoginAcceptsOnlyThePasswordWhoseSaltedHashIsStoredAndThenFillsTheProfile()
        {
            var dal = new InfraDALDouble();
            string salt = SaltManager.GenerateSalt(35);
            dal.Password = PasswordSet(7, SaltManager.HashPassword("secret", salt, 9809, 35), salt);
            var loginUser = new LoginUser(dal);
            var changed = new List<string>();
            loginUser.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // The password differs only in the case of its first letter, and the test expects a
            // refusal with AppUserID still 0 and Name still null.
            Assert.False(loginUser.checkPasswordForLoginUser("kim", "Secret"));
            Assert.Equal(0, loginUser.AppUserID);
            Assert.Null(loginUser.Name);

            Assert.True(loginUser.checkPasswordForLoginUser("kim", "secret"));
            Assert.Equal((7, "Kim", "E7", "Sales"), (loginUser.AppUserID, loginUser.Name, loginUser.EmployeeNumber, loginUser.OrganizationalUnit.OrganizationalUnitName));
            // One entry after both attempts means the failed login raised no PropertyChanged and
            // the successful one raised it once, for AppUserID only.
            Assert.Equal(new[] { nameof(LoginUser.AppUserID) }, changed);

            // Clone copies the user table's columns without its rows. The new set therefore has no
            // user row and no unit table, which is how the test plays an account that does not
            // exist.
            dal.Password = Set(dal.Password.Tables[0].Clone());
            Assert.False(loginUser.checkPasswordForLoginUser("nobody", "secret"));
        }

        /// <summary>
        /// The hash sent to the DAL is read back and offered to a fresh login, which proves the
        /// service hashed the new password with the user's own salt.
        /// </summary>
        [Fact]
        public void AChangedPasswordIsStoredWithTheUsersSaltSoThatLoginAcceptsIt()
        {
            var dal = new InfraDALDouble();
            LoginUser admin = SignedIn(dal);
            var service = new AppUserService(dal, new OrganizationalUnits(dal));
            string salt = SaltManager.GenerateSalt(35);

            service.ChangePassword(new AppUser { AppUserID = 7, Salt = salt, Password = "new one" }, admin);

            // Single() also asserts that ChangePassword made exactly one write. Splitting on
            // spaces works because call[3] is expected to be the acting user, so the hash must
            // hold no space.
            string[] call = dal.Calls.Single().Split(' ');
            // Index 2, the hash, is left out here and checked by logging in with it below.
            Assert.Equal(new[] { "UpdatePassword", "7", "5" }, new[] { call[0], call[1], call[3] });
            // The logged hash is stored with the same salt the model carried. A new LoginUser then
            // accepts "new one" only if the service used that salt and the same hashing arguments
            // as login.
            dal.Password = PasswordSet(7, call[2], salt);
            Assert.True(new LoginUser(dal).checkPasswordForLoginUser("kim", "new one"));
        }

        /// <summary>
        /// The service must give the user a salt, hash the password with it, insert the user and
        /// then add each role under the returned ID.
        /// </summary>
        [Fact]
        public void ANewUserIsStoredWithAFreshSaltAndItsChosenRolesUnderTheNewID()
        {
            var dal = new InfraDALDouble();
            var service = new AppUserService(dal, new OrganizationalUnits(dal));
            var user = new AppUser { UserAccount = "lee", Password = "pw" };
            user.RoleList.Add(new Role { RoleID = 3, Action = ListAction.New });

            // SignedIn is an argument, so it runs and clears Calls before AddUser does.
            Assert.Equal(12, service.AddUser(user, SignedIn(dal)));

            // user.Salt is read after the call, so the service must have written the salt it
            // generated back onto the model. The expected hash uses the same arguments as
            // SignedIn.
            Assert.Equal(new[] { "InsertUser lee " + user.Salt + " " + SaltManager.HashPassword("pw", user.Salt, 9809, 35), "AddUserToRole 12 3" }, dal.Calls);
            Assert.Equal(12, user.AppUserID);
        }

        /// <summary>
        /// Expects a New role to be added, a Delete role to be removed and a Normal role to be left
        /// out of the writes. Afterwards the list must drop the deleted role and reset the others
        /// to Normal.
        /// </summary>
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
            // Role 4 was marked Delete and is gone. Role 5 was untouched and stays, after role 3.
            Assert.Equal(new[] { 3, 5 }, user.RoleList.Select(r => r.RoleID));
            Assert.All(user.RoleList, r => Assert.Equal(ListAction.Normal, r.Action));
        }

        /// <summary>
        /// Privileges marked Insert are added and those marked Delete removed, after the role
        /// itself is updated. Only privilege 8 must remain in the list.
        /// </summary>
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

        /// <summary>
        /// Three translations cover the three cases: one marked Insert, one loaded and then edited
        /// with no action set, and one marked Destroy. The expected writes follow in that order,
        /// after the code update.
        /// </summary>
        [Fact]
        public void ACodesNewTranslationIsInsertedAnEditedOneUpdatedAndADestroyedOneDeleted()
        {
            var dal = new InfraDALDouble();
            // CultureCodes reads the "Culture" code type, which the DAL answers with IDs 31 and
            // 32. ListOfCodes[0] is expected to be 31 in the insert line.
            var cultures = new CultureCodes(dal);
            var code = new Code { CodeID = 4, CodeType = new CodeType { CodeTypeID = 1 } };
            var added = new CodeTranslation { Culture = cultures.ListOfCodes[0], Translation = "개", Action = ListAction.Insert };
            var edited = new CodeTranslation { CodeTranslationID = 40, Culture = cultures.ListOfCodes[1], Translation = "old" };
            // IsInitialized is set before the text changes. The change then counts as an edit of a
            // loaded row, and the test expects UpdateCodeTranslation for ID 40 with no Action set
            // by hand.
            edited.IsInitialized = true;
            edited.Translation = "each";
            code.CodeTranslationList.Add(added);
            code.CodeTranslationList.Add(edited);
            code.CodeTranslationList.Add(new CodeTranslation { CodeTranslationID = 41, Culture = cultures.ListOfCodes[1], Action = ListAction.Destroy });

            new CodeService(dal, cultures).UpdateCode(code, SignedIn(dal));

            Assert.Equal(new[] { "UpdateCode 4", "InsertCodeTranslation 4 31 개", "UpdateCodeTranslation 40 each", "DeleteCodeTranslation 41" }, dal.Calls);
            // Three translations went in and the destroyed one (41) is expected to leave the list,
            // giving 2.
            Assert.Equal(2, code.CodeTranslationList.Count);
            Assert.Equal(dal.NewID, added.CodeTranslationID);   // a later edit or delete reaches the stored row
        }

        /// <summary>
        /// A Creating translation is added and a Deleting one removed. MenuTranslation then shows
        /// the text of the culture named after Culture.culture, the first culture row.
        /// </summary>
        [Fact]
        public void AMenusTranslationsAreSavedAndTheMenuShowsTheOneOfTheCurrentCulture()
        {
            var dal = new InfraDALDouble();
            var cultures = new CultureCodes(dal);
            // Menu levels come from the non-Culture branch of GetAllCodes, so ListOfCodes[1] is
            // the code with ID 22.
            var menu = new Menu { MenuID = 6, MenuTitle = "Users", MenuLevel = new MenuLevelCodes(dal).ListOfCodes[1], Privilege = new Privilege { PrivilegeID = 9 } };
            menu.MenuTranslationList.Add(new MenuTranslation { Culture = cultures.ListOfCodes[0], Translation = "사용자", Action = ListAction.Creating });
            menu.MenuTranslationList.Add(new MenuTranslation { MenuTranslationID = 60, Culture = cultures.ListOfCodes[1], Action = ListAction.Deleting });

            new MenuService(dal, new MenuLevelCodes(dal), cultures).UpdateMenu(menu, SignedIn(dal));

            Assert.Equal(new[] { "UpdateMenu 6 9", "AddMenuTranslation 6 31 사용자", "DeleteMenuTranslation 60" }, dal.Calls);
            Assert.Equal("사용자", menu.MenuTranslation);
            // The deleted translation is gone and the added one is expected to be reset to Normal.
            Assert.Equal(ListAction.Normal, menu.MenuTranslationList.Single().Action);
        }

        [Fact]
        public void TheMainMenuHangsTheUsersMenusUnderTheirGroupsWithTheViewTheyOpen()
        {
            var dal = new InfraDALDouble();
            // Builds a one-row menu table whose menu_translation repeats the title.
            DataTable menuTable(int id, int level, string title, object parent) => Table("menu_id,menu_level_id,menu_title,description,menu_translation,parent_menu_id,display_order,icon_path",
                new object[] { id, level, title, "", title, parent, 1, "" });
            // Level 21 with parent 0 makes the group row. The menu below is level 22 with parent
            // 1, which places it under this group.
            DataTable groups = menuTable(1, 21, "System", 0);
            DataTable menus = menuTable(6, 22, "Users", 1);
            // The third table ties menu 6 to privilege 9 and the view it opens.
            dal.MyMenus = Set(groups, menus, Table("menu_id,privilege_id,privilege_name,view_name",
                                                   new object[] { 6, 9, "Users", "BELTATRO.Infra.Views.UserList, BELTATRO.Infra" }));
            LoginUser loginUser = SignedIn(dal);

            // Single() asserts that the one group is the only top-level entry. Menu 6 must hang
            // under it and not appear beside it.
            Menu group = new MenuService(dal, new MenuLevelCodes(dal), new CultureCodes(dal)).GetMyMenus(loginUser).Single();

            Assert.Equal("GetMyMenus 5", dal.Calls.Single());
            Assert.True(group.HasChild);
            Assert.Equal("BELTATRO.Infra.Views.UserList, BELTATRO.Infra", group.NextLevelMenus.Single().Privilege.ViewName);
        }

        /// <summary>
        /// The notice set has three tables: the notice page, the editors keyed by app_user_id
        /// (joined through modified_by), and one row of counts. Editor units come from
        /// OrganizationalUnits, whose DAL read returns unit 1, Sales.
        /// </summary>
        [Fact]
        public void NoticesComeAPageAtATimeWithTheirEditorAndTheRowCounts()
        {
            var dal = new InfraDALDouble();
            dal.Notices = Set(
                Table("notice_id,notice_title,notice_body,modified_by,modified_date",
                      new object[] { 3, "Holiday", "<p>Closed</p>", 5, DateTime.Today }, new object[] { 4, "Stock", "", 6, DateTime.Today }),
                Table("app_user_id,user_account,name,employee_number,organizational_unit_id,modified_date,deleted_flag",
                      new object[] { 5, "kim", "Kim", "E7", 1, DateTime.Today, false }, new object[] { 6, "lee", "Lee", "E8", DBNull.Value, DateTime.Today, false }),
                Table("total_row_count,filtered_row_count", new object[] { 40, 11 }));
            // The second dependency is null. The page read tested here must run without it.
            var service = new NoticeService(dal, null, new OrganizationalUnits(dal));
            // Both are passed by ref and expected to be overwritten from the counts table (40 and
            // 11).
            uint total = 0, filtered = 0;

            var notices = service.GetNoticesBySearchText(2, 10, "Hol", null, null, ref total, ref filtered);

            Assert.Equal("GetNotices 2 10 Hol", dal.Calls.Single());
            Assert.Equal(("Holiday", "Kim", "Sales"), (notices[0].NoticeTitle, notices[0].ModifiedBy.Name, notices[0].ModifiedBy.OrganizationalUnit.OrganizationalUnitName));
            // An editor without a unit is listed too.
            Assert.Equal("Lee", notices[1].ModifiedBy.Name);
            // The editor's unit ID is DBNull, and the test expects a null unit rather than an
            // exception or an empty unit.
            Assert.Null(notices[1].ModifiedBy.OrganizationalUnit);
            Assert.Equal((40u, 11u), (total, filtered));
        }

        /// <summary>
        /// Two widget rows: one selected with a view name, one unselected with an empty view name.
        /// The test expects IsEnabled to be true for the first and false for the second. The saved
        /// choice must reach the DAL with the user and the acting user.
        /// </summary>
        [Fact]
        public void TheDashboardOffersEveryWidgetWithTheUsersChoiceAndStoresTheChoiceForThatUser()
        {
            var dal = new InfraDALDouble();
            dal.MyDashboard = Set(Table("is_selected,dashboard_id,dashboard_name,view_name,sort_order",
                                        new object[] { true, 1, "Notices", "BELTATRO.Infra.Views.NoticeDashboard, BELTATRO.Infra", 1 },
                                        new object[] { false, 2, "Sales", "", 999 }));
            var service = new DashboardService(dal);

            ObservableCollection<MyDashboard> widgets = service.GetMyDashboards(7);
            // SignedIn runs as an argument after the widgets are read, so only the update is
            // recorded.
            service.UpdateMyDashboard("2,1", 7, SignedIn(dal));

            Assert.Equal(new[] { (true, true), (false, false) }, widgets.Select(w => (w.IsSelected, w.IsEnabled)));
            // The order string "2,1" is expected to arrive unchanged, for user 7, modified by user
            // 5.
            Assert.Equal("UpdateMyDashboard 7 2,1 5", dal.Calls.Single());
        }

        [Fact]
        public void ANewPrivilegeIsStoredWithItsViewNameAChangedOneUpdatedAndADeletedOneRemoved()
        {
            var dal = new InfraDALDouble();
            var service = new PrivilegeService(dal);
            LoginUser admin = SignedIn(dal);

            // AddPrivilege must return the DAL's new ID (12).
            Assert.Equal(12, service.AddPrivilege(new Privilege { PrivilegeName = "Users", ViewName = "BELTATRO.Infra.Views.UserList, BELTATRO.Infra" }, admin));
            service.UpdatePrivilege(new Privilege { PrivilegeID = 9, PrivilegeName = "Roles", ViewName = "BELTATRO.Infra.Views.RoleList, BELTATRO.Infra" }, admin);
            // DeletePrivilege takes only the ID and is expected to log no acting user.
            service.DeletePrivilege(9);

            Assert.Equal(new[] { "InsertPrivilege Users BELTATRO.Infra.Views.UserList, BELTATRO.Infra 5",
                                 "UpdatePrivilege 9 BELTATRO.Infra.Views.RoleList, BELTATRO.Infra 5", "DeletePrivilege 9" }, dal.Calls);
        }

        [Fact]
        public void ANewOrganizationalUnitIsStoredAndAChangedOneUpdated()
        {
            var dal = new InfraDALDouble();
            var service = new OrganizationalUnitService(dal);
            LoginUser admin = SignedIn(dal);

            // The insert must pass the name and description through and return the DAL's new ID
            // (12).
            Assert.Equal(12, service.AddOrganizationalUnit(new OrganizationalUnit { OrganizationalUnitName = "Sales", OrganizationalUnitDescription = "Domestic" }, admin));
            service.UpdateOrganizationalUnit(new OrganizationalUnit { OrganizationalUnitID = 1, OrganizationalUnitName = "Export" }, admin);

            Assert.Equal(new[] { "InsertOrganizationalUnit Sales Domestic 5", "UpdateOrganizationalUnit 1 Export 5" }, dal.Calls);
        }

        /// <summary>
        /// The configuration row's IDs are resolved through the lists built from the same DAL:
        /// currency 1 to KRW, receipt location 2 to Store, environment 22 to the code named "2".
        /// The unset production location is then expected as an empty field in the saved line.
        /// </summary>
        [Fact]
        public void TheConfigurationRowIsReadWithItsCurrencyLocationAndEnvironmentAndAChangeIsSaved()
        {
            var dal = new InfraDALDouble();
            // USP_Infra_LatestAppConfig: one row, the production location unset.
            dal.AppConfig = Set(Table("app_config_id,currency_id,sales_picking_list,one_step_production_order,auto_invent_trans_production,production_negative,"
                + "sales_order_negative,purchase_order_negative,customer_order_folder,product_image_folder,print_image_folder,sales_issue_report_folder,vision_image_folder,"
                + "production_order_folder,default_location_production,default_location_receipt,is_dev_environement,link_id,secret_key,user_id,test_email,"
                + "corporate_registration_number,minor_business_identification_number,corporate_name,representative_name,address,type_of_business,business_condition,"
                + "contact_name,contact_email,contact_phone_number,contact_mobile_number,environment_id,active,created_date,modified_date",
                new object[] { 1, 1, true, false, false, false, false, false, "/orders/", null, null, null, null, null, null, 2, false, null, null, null, null,
                               null, null, "BELTATRO", null, null, null, null, null, null, null, null, 22, true, DateTime.Today, DateTime.Today }));
            // Currencies, Locations and EnvironmentTypeCodes each load their lists from this DAL
            // when built. GetAllCodes answers every non-Culture type with codes 21 and 22.
            var service = new AppConfigService(dal, new Currencies(dal), new Locations(dal), new EnvironmentTypeCodes(dal));

            AppConfig config = service.GetLatestAppConfig();
            Assert.Equal(("KRW", "Store", "2", "/orders/"), (config.Currency.CurrencyCode, config.DefaultLocationReceipt.LocationName, config.Environment.CodeName, config.CustomerOrderFolder));
            // Only the corporate name changes, so the saved line shows it and keeps every value
            // read.
            config.CorporateName = "BELTATRO Ltd";
            service.UpdateAppConfig(config, SignedIn(dal));

            // The two spaces after "/orders/" are the null production location. The 2 that follows
            // is the receipt location's ID, and 22 is the environment ID.
            Assert.Equal("UpdateAppConfig 1 1 True /orders/  2 22 BELTATRO Ltd 5", dal.Calls.Single());
        }
    }
}
