/*
 * Declares data-access operations for organizational units, with DataSet reads and writes that
 * take a trailing appUserID.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IOrganizationalUnitDAL
    {
        /// <summary>
        /// chkDelete is a bool filter on the list read.
        /// </summary>
        DataSet GetOrganizationalUnits(string searchText, bool chkDelete);

        DataSet GetOrganizationalUnitByID(int privilegeID);

        int InsertOrganizationalUnit(string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID);

        void UpdateOrganizationalUnit(int organizationalUnitID, string organizationalUnitName, string organizationalUnitDescription, bool deletedFlag, int appUserID);

        /// <summary>
        /// Takes appUserID, unlike the privilege and role deletes, which take only an id.
        /// </summary>
        void DeleteOrganizationalUnit(int organizationalUnitID, int appUserID);
    }
}
