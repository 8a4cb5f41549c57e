/*
 * Describes an organizational unit with id, name, description, audit fields and a deleted flag,
 * and exposes PropertyChanged for binding.
 */
using System;
using System.ComponentModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IOrganizationalUnit : INotifyPropertyChanged
    {
        int OrganizationalUnitID { get; set; }
        string OrganizationalUnitName { get; set; }
        string OrganizationalUnitDescription { get; set; }
        string ModifiedBy { get; set; }
        DateTime ModifiedDate { get; set; }
        bool DeletedFlag { get; set; }
    }
}
