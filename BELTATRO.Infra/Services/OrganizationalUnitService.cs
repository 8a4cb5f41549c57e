/*
 * Turns DataSets returned by an IOrganizationalUnitDAL into OrganizationalUnit models and passes
 * create, update and delete requests back to it. The reads map most columns by position, so the
 * indexes must match the column order of each result set; dates are read by column name. Every
 * write forwards the acting user's AppUserID taken from the ILoginUser argument.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// Service class for managing organizational unit-related operations in the system.
    /// </summary>
    public class OrganizationalUnitService : IOrganizationalUnitService
    {
        /// <summary>
        /// Each instance keeps the data access object it was given.
        /// </summary>
        private IOrganizationalUnitDAL _organizatinalUnitDAL;

        /// <summary>The property changed event handler</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Constructor that requires an instance of IOrganizationalUnitDAL to handle data access operations.
        /// </summary>
        /// <param name="organizatinalUnitDAL">An instance of the IOrganizationalUnitDAL interface for data access operations.</param>
        public OrganizationalUnitService(IOrganizationalUnitDAL organizatinalUnitDAL)
        {
            _organizatinalUnitDAL = organizatinalUnitDAL;
        }

        /// <summary>
        /// Flattens every row of every table into one collection, in table order and then row
        /// order; for example, tables of 3 and 2 rows give 5 units. searchText and chkDelete go to
        /// the data layer unchanged, and an empty DataSet gives an empty collection.
        /// </summary>
        public ObservableCollection<OrganizationalUnit> GetOrganizationalUnits(string searchText, bool chkDelete)
        {
            ObservableCollection<OrganizationalUnit> organizationalUnitList = new ObservableCollection<OrganizationalUnit>();

            DataSet ds = _organizatinalUnitDAL.GetOrganizationalUnits(searchText, chkDelete);

            foreach (DataTable table in ds.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Field<DateTime> needs a non-null modified_date. The other values go through
                    // ToString and then int.Parse or bool.Parse, so column 0 must hold an integer
                    // and column 5 a boolean.
                    organizationalUnitList.Add(new OrganizationalUnit()
                    {
                        OrganizationalUnitID = int.Parse(row[0].ToString()),
                        OrganizationalUnitName = row[1].ToString(),
                        OrganizationalUnitDescription = row[2].ToString(),
                        ModifiedDate = row.Field<DateTime>("modified_date"),
                        DeletedFlag = bool.Parse(row[5].ToString())
                    });
                }
            }
            return organizationalUnitList;
        }

        public OrganizationalUnit GetOrganizationalUnitByID(int organizationalUnitID)
        {
            OrganizationalUnit current = null;
            AppUser modifiedBy = null;

            // Table 0 holds the unit and table 1 the user who last modified it; each is read from
            // its first row only.
            DataSet employeeSet = _organizatinalUnitDAL.GetOrganizationalUnitByID(organizationalUnitID);

            if (employeeSet.Tables.Count >= 1)
            {
                if (employeeSet.Tables[0].Rows.Count >= 1)
                {
                    // current stays null unless table 0 has a row. Here the deleted flag is read
                    // from column 8 rather than column 5 as in the list query, so this result
                    // set's column layout differs from that one.
                    current = new OrganizationalUnit();

                    DataRow row = employeeSet.Tables[0].Rows[0];
                    current.OrganizationalUnitID = int.Parse(row[0].ToString());
                    current.OrganizationalUnitName = row[1].ToString();
                    current.OrganizationalUnitDescription = row[2].ToString();
                    current.CreatedDate = row.Field<DateTime>("created_date");
                    current.ModifiedDate = row.Field<DateTime>("modified_date");
                    current.DeletedFlag = bool.Parse(row[8].ToString());
                }
            }

            if (employeeSet.Tables.Count >= 2)
            {
                if (employeeSet.Tables[1].Rows.Count >= 1)
                {
                    // The AppUser is attached to current before its fields are filled; this works
                    // because both names point to the same object.
                    modifiedBy = new AppUser();
                    current.ModifiedBy = modifiedBy;
                    DataRow row = employeeSet.Tables[1].Rows[0];

                    modifiedBy.AppUserID = int.Parse(row[0].ToString());
                    modifiedBy.UserAccount = row[1].ToString();
                    modifiedBy.Name = row[2].ToString();
                    modifiedBy.Email = row[3].ToString();
                    modifiedBy.EmployeeNumber = row[4].ToString();
                    modifiedBy.DeletedFlag = bool.Parse(row[5].ToString());
                }
            }

            return current;
        }

        /// <summary>
        /// Returns whatever integer the data layer's insert returns; the unit's own ID is neither
        /// passed nor updated.
        /// </summary>
        public int AddOrganizationalUnit(OrganizationalUnit organizationalUnit, ILoginUser loginUser)
        {
            int result = _organizatinalUnitDAL.InsertOrganizationalUnit(organizationalUnit.OrganizationalUnitName, organizationalUnit.OrganizationalUnitDescription, organizationalUnit.DeletedFlag, loginUser.AppUserID);

            return result;
        }

        public void UpdateOrganizationalUnit(OrganizationalUnit organizationalUnit, ILoginUser loginUser)
        {
            _organizatinalUnitDAL.UpdateOrganizationalUnit(organizationalUnit.OrganizationalUnitID, organizationalUnit.OrganizationalUnitName, organizationalUnit.OrganizationalUnitDescription, organizationalUnit.DeletedFlag, loginUser.AppUserID);
        }

        public void DeleteOrganizationalUnit(int organizationalUnitId, ILoginUser loginUser)
        {
            _organizatinalUnitDAL.DeleteOrganizationalUnit(organizationalUnitId, loginUser.AppUserID);
        }
    }
}
