/*
 * Maps user data that the DAL returns as DataSets into AppUser objects, and sends user, password
 * and role-mapping changes back to it. Organizational units are resolved against the injected
 * lookup rather than the query results. Every write runs inside a TransactionScope, so a user row
 * and its role mappings are committed together or not at all. Roles in RoleList carry an Action
 * flag: AddUser and UpdateUser send Add and Remove entries to the DAL and then reset the list, so
 * the same changes are not sent again.
 */
using System;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Authentication;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// 앱 사용자 관리 서비스 클래스
    /// 
    /// 주요 역할:
    /// - IAppUserService 인터페이스 구현
    /// - 사용자 조회, 등록, 수정, 삭제 관리
    /// - 역할(Role) 관리 및 권한 설정
    /// - 비밀번호 변경 및 보안 기능
    /// - 조직 단위(OrganizationalUnit) 관리
    /// 
    /// 주요 비즈니스 로직:
    /// - 사용자 인증 및 권한 관리
    /// - Salt 기반 비밀번호 암호화
    /// - 사용자별 역할 매핑 관리
    /// - 조직 단위별 사용자 분류
    /// - 트랜잭션 기반 안전한 데이터 처리
    /// </summary>
    public class AppUserService : IAppUserService
    {
        /// <summary>앱 사용자 데이터 액세스 객체</summary>
        private IAppUserDAL _userDAL;
        
        /// <summary>조직 단위 관리</summary>
        private OrganizationalUnits _organizationalUnits;

        /// <summary>속성 변경 이벤트</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 앱 사용자 서비스 생성자
        /// </summary>
        public AppUserService(IAppUserDAL userDAL, OrganizationalUnits organizationalUnits)
        {
            _userDAL = userDAL;
            _organizationalUnits = organizationalUnits;
        }

        /// <summary>
        /// 사용자 목록 조회
        /// </summary>
        public ObservableCollection<AppUser> GetUsers(string searchText, bool chkDelete)
        {
            // Filled only from the first table of the DataSet, so an empty table yields an empty
            // collection, never null.
            ObservableCollection<AppUser> appUsers = new ObservableCollection<AppUser>();
            ObservableCollection<OrganizationalUnit> organizationalUnits = new ObservableCollection<OrganizationalUnit>();

            DataSet dataSet = _userDAL.GetUsers(searchText, chkDelete);

            DataTable dataTable = dataSet.Tables[1];
            foreach (DataRow dataRow in dataTable.Rows)
            {
                organizationalUnits.Add(
                    new OrganizationalUnit
                    {
                        OrganizationalUnitID = int.Parse(dataRow[0].ToString()),
                        OrganizationalUnitName = dataRow[1].ToString(),
                    }
                );
            }

            // Each row becomes one AppUser. A null organizational_unit_id gives a null unit;
            // otherwise Single requires exactly one lookup entry with that ID and throws if there
            // are none or several. Non-nullable Field reads throw on DBNull, and the int.Parse and
            // bool.Parse calls round-trip the typed value through its string form, giving the same
            // value back.
            dataTable = dataSet.Tables[0];
            foreach (DataRow dataRow in dataTable.Rows)
            {
                appUsers.Add(
                    new AppUser
                    {
                        AppUserID = int.Parse(dataRow.Field<int>("app_user_id").ToString()),
                        UserAccount = dataRow.Field<string>("user_account"),
                        Name = dataRow.Field<string>("name"),
                        EmployeeNumber = dataRow.Field<string>("employee_number"),
                        OrganizationalUnit = (dataRow.Field<int?>("organizational_unit_id") == null) ? null : _organizationalUnits.ListOfOrganizationalUnits.Single(ou => ou.OrganizationalUnitID == dataRow.Field<int?>("organizational_unit_id")),
                        ModifiedDate = dataRow.Field<DateTime>("modified_date"),
                        DeletedFlag = bool.Parse(dataRow.Field<bool>("deleted_flag").ToString()),
                    }
                );
            }

            return appUsers;
        }

        /// <summary>
        /// ID로 사용자 조회
        /// </summary>
        public AppUser GetUserByID(int userID)
        {
            // Returns null when the DataSet has no tables or its first table has no rows. Tables
            // are read by fixed index: 0 for the user, 2 for the creator, 3 for the modifier and 4
            // for the roles, while table 1 is not read.
            AppUser user = null;
            AppUser createdUser = null;
            AppUser modifiedUser = null;

            DataSet dataSet = _userDAL.GetUserByID(userID);
            if (dataSet.Tables.Count >= 1)
            {
                if (dataSet.Tables[0].Rows.Count >= 1)
                {
                    user = new AppUser();

                    DataRow dataRow = dataSet.Tables[0].Rows[0];

                    user.AppUserID = dataRow.Field<int>("app_user_id");
                    user.UserAccount = dataRow.Field<string>("user_account");
                    // Salt is loaded here because ChangePassword hashes the new password with the
                    // salt already stored on the AppUser.
                    user.Salt = dataRow.Field<string>("salt");
                    user.Name = dataRow.Field<string>("user_name");
                    user.Email = dataRow.Field<string>("email");
                    user.EmployeeNumber = dataRow.Field<string>("employee_number");

                    user.OrganizationalUnit = (dataRow.Field<int?>("organizational_unit_id") == null) ? null : _organizationalUnits.ListOfOrganizationalUnits.Single(ou => ou.OrganizationalUnitID == dataRow.Field<int?>("organizational_unit_id"));

                    user.CreatedDate = dataRow.Field<DateTime>("created_date");
                    user.ModifiedDate = dataRow.Field<DateTime>("modified_date");
                    user.DeletedFlag = dataRow.Field<bool>("deleted_flag");
                }
            }

            // 등록자
            if (dataSet.Tables.Count >= 3)
            {
                // Creator columns are read by position: ID, account, name, email, employee number,
                // deleted flag. DBNull.ToString() returns an empty string, so a null email or
                // employee number becomes "" rather than null, and a null ID or flag makes
                // int.Parse or bool.Parse throw.
                DataTable dataTable = dataSet.Tables[2];
                if (dataTable.Rows.Count >= 1)
                {
                    createdUser = new AppUser();
                    // The creator object is attached before its fields are set, and because it is
                    // the same reference, the assignments below appear on user.CreatedBy.
                    user.CreatedBy = createdUser;
                    DataRow dataRow = dataTable.Rows[0];

                    createdUser.AppUserID = int.Parse(dataRow[0].ToString());
                    createdUser.UserAccount = dataRow[1].ToString();
                    createdUser.Name = dataRow[2].ToString();
                    createdUser.Email = dataRow[3].ToString();
                    createdUser.EmployeeNumber = dataRow[4].ToString();
                    createdUser.DeletedFlag = bool.Parse(dataRow[5].ToString());
                }
            }

            // 수정자
            if (dataSet.Tables.Count >= 4)
            {
                // The modifier table uses the same column order as the creator table, and nulls
                // become empty strings in the same way.
                DataTable dataTable = dataSet.Tables[3];
                if (dataTable.Rows.Count >= 1)
                {
                    modifiedUser = new AppUser();
                    user.ModifiedBy = modifiedUser;
                    DataRow dataRow = dataTable.Rows[0];

                    modifiedUser.AppUserID = int.Parse(dataRow[0].ToString());
                    modifiedUser.UserAccount = dataRow[1].ToString();
                    modifiedUser.Name = dataRow[2].ToString();
                    modifiedUser.Email = dataRow[3].ToString();
                    modifiedUser.EmployeeNumber = dataRow[4].ToString();
                    modifiedUser.DeletedFlag = bool.Parse(dataRow[5].ToString());
                }
            }

            // 해당 사용자의 역할 리스트
            if (dataSet.Tables.Count >= 5)
            {
                // Each row in the fifth table is appended as a Role, with ID, name and description
                // read by position. An empty table leaves RoleList unchanged.
                DataTable dataTable = dataSet.Tables[4];
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    user.RoleList.Add(new Role
                    {
                        RoleID = int.Parse(dataRow[0].ToString()),
                        RoleName = dataRow[1].ToString(),
                        RoleDescription = dataRow[2].ToString()
                    });
                }
            }

            return user;
        }

        /// <summary>
        /// 사용자 비밀번호 변경
        /// </summary>
        public void ChangePassword(AppUser user, ILoginUser loginUser)
        {
            // The new password is hashed with the user's existing Salt and the same constant
            // arguments as AddUser, so the stored hash is produced the same way as at
            // registration. The salt itself is not renewed.
            string hashed = SaltManager.HashPassword(user.Password, user.Salt, 9809, 35);
            // The scope wraps a single update: if UpdatePasssword throws, Complete is skipped and
            // disposing the scope rolls it back.
            using (TransactionScope ts = new TransactionScope())
            {
                _userDAL.UpdatePasssword(user.AppUserID, hashed, loginUser.AppUserID);
                ts.Complete();
            }
        }

        /// <summary>
        /// 새 사용자 등록 (트랜잭션 지원)
        /// 
        /// 처리 과정:
        /// 1. 솔트 생성 및 비밀번호 암호화
        /// 2. 사용자 기본 정보 삽입
        /// 3. 역할 매핑 처리 (추가/삭제)
        /// 4. 처리된 항목들의 상태 정리
        /// </summary>
        /// <param name="user">등록할 사용자 정보</param>
        /// <param name="loginUser">로그인 사용자 정보</param>
        /// <returns>생성된 사용자 ID</returns>
        public int AddUser(AppUser user, ILoginUser loginUser)
        {
            int userId;

            using (TransactionScope ts = new TransactionScope())
            {
                // The new salt is written onto the passed object before the insert. If any later
                // step throws, the insert is rolled back but the object keeps this salt.
                user.Salt = SaltManager.GenerateSalt(35);
                string hashed = SaltManager.HashPassword(user.Password, user.Salt, 9809, 35);
                // A user without a unit sends null through the ?. operator. The ID returned by the
                // insert is stored on the user at once because the role calls below use
                // user.AppUserID.
                userId = _userDAL.InsertUser(user.UserAccount, user.Name, user.Salt, hashed, user.EmployeeNumber, user.Email, user.OrganizationalUnit?.OrganizationalUnitID, user.DeletedFlag, loginUser.AppUserID);
                user.AppUserID = userId;

                if (user.RoleList != null && user.RoleList.Count > 0)
                {
                    // 사용자 역할 처리
                    foreach (Role p in user.RoleList)
                    {
                        // Entries with any other Action, such as None, cause no DAL call.
                        if (p.Action == Core.Classes.ListAction.Add)
                        {
                            _userDAL.AddUserToRole(user.AppUserID, p.RoleID);
                        }
                        else if (p.Action == Core.Classes.ListAction.Remove)
                        {
                            _userDAL.DeleteUserToRole(user.AppUserID, p.RoleID);
                        }
                    }

                    // 상태 정리: 추가된 항목은 기존으로, 삭제된 항목은 리스트에서 제거
                    for (int i = user.RoleList.Count - 1; i >= 0; i--)
                    {
                        if (user.RoleList[i].Action == Core.Classes.ListAction.Add)
                            user.RoleList[i].Action = Core.Classes.ListAction.None;
                        else if (user.RoleList[i].Action == Core.Classes.ListAction.Remove)
                            user.RoleList.RemoveAt(i);
                    }
                }

                // Without Complete, disposing the scope rolls back the insert and all role changes
                // together.
                ts.Complete();
            }

            return userId;
        }

        /// <summary>
        /// 기존 사용자 정보 수정 (트랜잭션 지원)
        /// 
        /// 처리 과정:
        /// 1. 사용자 기본 정보 업데이트
        /// 2. 역할 매핑 변경 처리 (추가/삭제)
        /// 3. 처리된 항목들의 상태 정리
        /// </summary>
        /// <param name="user">수정할 사용자 정보</param>
        /// <param name="loginUser">로그인 사용자 정보</param>
        public void UpdateUser(AppUser user, ILoginUser loginUser)
        {
            using (TransactionScope ts = new TransactionScope())
            {
                // Password and salt are not part of this update and change only through
                // ChangePassword.
                _userDAL.UpdateUser(user.AppUserID, user.UserAccount, user.Name, user.EmployeeNumber, user.Email, user.OrganizationalUnit?.OrganizationalUnitID, user.DeletedFlag, loginUser.AppUserID);

                if (user.RoleList != null && user.RoleList.Count > 0)
                {
                    // 사용자 역할 변경 처리
                    foreach (Role p in user.RoleList)
                    {
                        if (p.Action == Core.Classes.ListAction.Add)
                        {
                            _userDAL.AddUserToRole(user.AppUserID, p.RoleID);
                        }
                        else if (p.Action == Core.Classes.ListAction.Remove)
                        {
                            _userDAL.DeleteUserToRole(user.AppUserID, p.RoleID);
                        }
                    }

                    // 상태 정리 (역순으로 처리하여 인덱스 등 문제 방지)
                    for (int i = user.RoleList.Count - 1; i >= 0; i--)
                    {
                        // Entries reset to None stay in the list as current roles, while Remove
                        // entries are dropped, so a second save sends no repeated calls for them.
                        if (user.RoleList[i].Action == Core.Classes.ListAction.Add)
                        {
                            user.RoleList[i].Action = Core.Classes.ListAction.None;
                        }
                        else if (user.RoleList[i].Action == Core.Classes.ListAction.Remove)
                        {
                            user.RoleList.RemoveAt(i);
                        }
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// 사용자 삭제 (역할 매핑 함께 삭제)
        /// </summary>
        public void DeleteUser(int userID, ILoginUser loginUser)
        {
            using (TransactionScope ts = new TransactionScope())
            {
                // Role mappings for the user are removed before the user row, and both calls share
                // one transaction, so either both take effect or neither does.
                _userDAL.DeleteUserToRoleByID(userID);
                _userDAL.DeleteUser(userID, loginUser.AppUserID);
                ts.Complete();
            }
        }
    }
}
