/*
 * Describes a user account: its id, login account, name, e-mail and employee number, its
 * organizational unit, and who created and last changed it and when, plus a deletion flag.
 */
using BELTATRO.Core.Models;
using System;

namespace BELTATRO.Core.Interfaces
{
    /// <summary>
    /// A user account as the signed-in user exposes it.
    /// </summary>
    public interface IAppUser
    {
        int AppUserID { get; set; }
        string UserAccount { get; set; }
        string Name { get; set; }
        OrganizationalUnit OrganizationalUnit { get; set; }
        string Email { get; set; }
        string EmployeeNumber { get; set; }
        AppUser CreatedBy { get; set; }
        DateTime CreatedDate { get; set; }
        AppUser ModifiedBy { get; set; }
        DateTime ModifiedDate { get; set; }
        bool DeletedFlag { get; set; }
    }
}
