/*
 * Adds change notification and an account-and-password check returning bool to IAppUser.
 */
using System.ComponentModel;

namespace BELTATRO.Core.Interfaces
{
    public interface ILoginUser : IAppUser, INotifyPropertyChanged
    {
        bool checkPasswordForLoginUser(string userAccount, string password);
    }
}
