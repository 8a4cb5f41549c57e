/*
 * Declares model-level operations on organizational units, returning OrganizationalUnit objects
 * and taking an ILoginUser for writes where the data-access layer takes an int appUserID.
 */
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface IOrganizationalUnitService
    {
        ObservableCollection<OrganizationalUnit> GetOrganizationalUnits(string searchText, bool chkDelete);

        OrganizationalUnit GetOrganizationalUnitByID(int organizationalUnitID);

        int AddOrganizationalUnit(OrganizationalUnit organizationalUnit, ILoginUser LoginUser);

        void UpdateOrganizationalUnit(OrganizationalUnit organizationalUnit, ILoginUser LoginUser);

        /// <summary>
        /// Takes only the id, not the whole model as the update does.
        /// </summary>
        void DeleteOrganizationalUnit(int organizationalUnitId, ILoginUser loginUser);
    }
}
