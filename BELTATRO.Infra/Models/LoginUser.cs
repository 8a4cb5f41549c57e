/*
 * Checks a user account's password against a stored salted hash and, on success, fills this object
 * with that user's details. checkPasswordForLoginUser gets a DataSet from the IAppUserDAL passed
 * to the constructor and hashes the supplied password with the stored salt. It then copies the
 * first user row and an optional organizational unit row into the properties. Only AppUserID
 * raises PropertyChanged, so listeners learn of a login through that property alone.
 */
using BELTATRO.Core.Common.Authentication;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.ComponentModel;
using System.Data;

namespace BELTATRO.Infra.Models
{

    public class LoginUser : ILoginUser, IAppUser, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for AppUserID, compared in the setter so PropertyChanged fires only when
        /// the value actually changes.
        /// </summary>
        private int _appUserId;

        private IAppUserDAL _appUserDAL;

        /// <summary>The property changed event handler</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public LoginUser(IAppUserDAL appUserDAL)
        {
            _appUserDAL = appUserDAL;
        }

        #region IAppUser Members

        public int AppUserID
        {
            get { return _appUserId; }
            set { if (value != _appUserId) { _appUserId = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(nameof(AppUserID))); } } }
        }

        public string UserAccount { get; set; }

        public string Name { get; set; }

        public OrganizationalUnit OrganizationalUnit { get; set; }

        public string Email { get; set; }

        public string EmployeeNumber { get; set; }

        public AppUser CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }

        public AppUser ModifiedBy { get; set; }

        public DateTime ModifiedDate { get; set; }

        public bool DeletedFlag { get; set; }

        #endregion

        /// <summary>
        /// Returns true only when the first table has a row whose stored hash matches. An empty
        /// DataSet or an empty first table gives false and leaves every property unchanged.
        /// </summary>
        public bool checkPasswordForLoginUser(string userAccount, string password)
        {
            DataSet ds = _appUserDAL.GetPassword(userAccount);

            bool result = false;
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count > 0)
            {
                // In the first row, column 3 holds the salt and column 2 the stored hash. The hash
                // is recomputed with that salt and fixed parameters and compared to the stored
                // value with Equals.
                string saltedValue = ds.Tables[0].Rows[0][3].ToString();

                object obj = ds.Tables[0].Rows[0][2];

                string hashedPassword = SaltManager.HashPassword(password, saltedValue, 9809, 35);

                result = obj.Equals(hashedPassword);
            }

            if (result)
            {
                OrganizationalUnit organizationalUnit = null;
                // The second table is optional; without a row there, OrganizationalUnit ends up
                // null. Only the ID, name, description and the deleted flag from column 8 are
                // mapped.
                if (ds.Tables.Count >= 2)
                {
                    if (ds.Tables[1].Rows.Count >= 1)
                    {
                        organizationalUnit = new OrganizationalUnit();

                        DataRow row = ds.Tables[1].Rows[0];
                        organizationalUnit.OrganizationalUnitID = int.Parse(row[0].ToString());
                        organizationalUnit.OrganizationalUnitName = row[1].ToString();
                        organizationalUnit.OrganizationalUnitDescription = row[2].ToString();
                        organizationalUnit.DeletedFlag = bool.Parse(row[8].ToString());
                    }
                }

                // Both breaks mean only the first row of the first table is read, the same row
                // checked above. AppUserID is assigned after account, name, email, number and
                // unit, so a PropertyChanged handler sees those already set, but DeletedFlag is
                // assigned after it.
                foreach (DataTable table in ds.Tables)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        UserAccount = row[1].ToString();
                        Name = row[4].ToString();
                        Email = row[5].ToString();
                        EmployeeNumber = row[6].ToString();
                        OrganizationalUnit = organizationalUnit;
                        AppUserID = int.Parse(row[0].ToString());
                        DeletedFlag = bool.Parse(row[12].ToString());
                        break;
                    }
                    break;
                }
            }
            return result;
        }
    }
}
