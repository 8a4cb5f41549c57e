/*
 * Defines the vendor data-access contract. Reads hand back raw DataSets, and writes take every
 * vendor field as a separate scalar argument. Contact-person rows are added by vendorID but
 * changed or removed by their own contactorId. Every write except DeleteVendorToContactor also
 * takes the acting appUserID.
 */
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IVendorDAL
    {
        DataSet GetVendors(string searchText, bool chkDelete);
        DataSet GetVendorByID(int vendorID);

        /// <summary>
        /// paymentTermsID and paymentMethodID are nullable, so a vendor can be inserted without
        /// either one, while the text fields are all plain strings.
        /// </summary>
        int InsertVendor(string vendorAccount, string vendorName, string vendorDescription,
                        int? paymentTermsID, int? paymentMethodID,
                        string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition,
                        string bussnessType, string representativeName,
                        string zipcode, string address1, string address2, string phone,
                        string fax, string email, string manager,
                        string position, string managerPhone, string bankName, string depositor,
                        string bankAccount, bool deletedFlag, int appUserID);

        /// <summary>
        /// UpdateVendor takes the same field list as InsertVendor, prefixed by vendorID, so adding
        /// a vendor field means changing both signatures in step.
        /// </summary>
        void UpdateVendor(int vendorID, string vendorAccount, string vendorName, string vendorDescription,
                        int? paymentTermsID, int? paymentMethodID,
                        string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition,
                        string bussnessType, string representativeName,
                        string zipcode, string address1, string address2, string phone,
                        string fax, string email, string manager, string position, string managerPhone, string bankName, string depositor,
                        string bankAccount, bool deletedFlag, int appUserID);


        void DeleteVendor(int vendorID, int appUserID);

        void InsertVendorToContactor(int vendorID, string contactorName, string position, int? contactPointTypeID, string phone,
                                    string tel, string fax, int appUserID);
        /// <summary>
        /// Once inserted, a contact row is addressed only by contactorId, so updating or deleting
        /// it does not need the vendor's id.
        /// </summary>
        void UpdateVendorToContactor(int contactorId, string contactorName, string position,
                        int? contactPointTypeID, string phone, string tel, string fax, int appUserID);

        void DeleteVendorToContactor(int contactorId);

        //------------------------------------------------------------------------------
        /// <summary>
        ///     Get Vendors By SearchText
        /// <summary>
        /// <param name="pageNumber">Page Number</param>
        /// <param name="pageRowCount">Page Row Count</param>        
        /// <param name="searchText">Search Text</param>
        /// <returns>Vendors</returns>
        //------------------------------------------------------------------------------
        DataSet GetVendorsBySearchText(uint pageNumber, uint pageRowCount, string searchText);

        string GenerateVendorAccount();
    }
}
