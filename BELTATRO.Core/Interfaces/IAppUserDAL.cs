/*
 * Declares data-access operations for user accounts and their role links, returning raw DataSet
 * results for reads and taking plain values for writes.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IAppUserDAL
    {
        DataSet GetUsers(string searchText, bool chkDelete);

        DataSet GetUserByID(int userID);

        /// <summary>
        /// Only this method and UpdatePasssword take a password; UpdateUser takes neither salt nor
        /// password, so credentials cannot change through it.
        /// </summary>
        int InsertUser(string userAccount, string userName, string salt, string password, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID);

        void UpdateUser(int userID, string userAccount, string userName, string employee_number, string email, int? organizationalUnitId, bool deletedFlag, int appUserID);

        void DeleteUser(int userID, int appUserID);

        void AddUserToRole(int userID, int roleID);

        void DeleteUserToRole(int userID, int roleID);

        void DeleteUserToRoleByID(int userID);

        DataSet GetPassword(string userAccount);

        /// <summary>
        /// Takes the target user's id first and a separate loginUserID.
        /// </summary>
        void UpdatePasssword(int appUserID, string pwd, int loginUserID);
    }
}
