using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;
using System.Data;

namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// All organizational units, deleted ones included, so that any unit a stored record names is
    /// found. Rows are read by position as OrganizationalUnitService reads them: id, name,
    /// description, ..., deleted flag at 5.
    /// </summary>
    public class OrganizationalUnits
    {
        public OrganizationalUnits(IOrganizationalUnitDAL organizationalUnitDAL)
        {
            DataSet dataSet = organizationalUnitDAL.GetOrganizationalUnits("", true);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                ListOfOrganizationalUnits.Add(new OrganizationalUnit
                {
                    OrganizationalUnitID = (int)dataRow[0],
                    OrganizationalUnitName = dataRow[1] as string,
                    OrganizationalUnitDescription = dataRow[2] as string,
                    DeletedFlag = (bool)dataRow[5]
                });
            }
        }

        public ObservableCollection<OrganizationalUnit> ListOfOrganizationalUnits { get; } = new ObservableCollection<OrganizationalUnit>();
    }
}
