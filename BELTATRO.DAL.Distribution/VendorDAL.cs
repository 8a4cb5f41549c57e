/*
 * Wraps the vendor and vendor contact procedures: list, single and paged reads; insert, update and
 * delete of vendors; insert, update and delete of contacts; and generation of a new vendor account
 * number. Vendor insert and update pass 24 loose arguments into AddVendorParameters, so both
 * writes send the same 24 parameters with the same types and sizes, and contacts share
 * AddContactorParameters in the same way. InsertVendor and GenerateVendorAccount read their
 * results from output parameters after execution. Each call builds and runs its own command, and
 * the class holds no fields.
 */
using BELTATRO.Core.Distribution.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Vendor and contact-person access, one stored procedure per method, sized like CustomerDAL.
    /// Result sets the service reads:
    /// USP_Distribution_GetVendors: table 0 vendor_id, vendor_account, vendor_name, vendor_description,
    /// payment_terms_id, payment_method_id, bussiness_number, minor_business_identification_number,
    /// bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax,
    /// email, manager, position, manager_phone, bank_name, bank_account, depositor, deleted_flag.
    /// USP_Distribution_GetVendorByID: table 0 the same columns for one vendor; table 1 app_user_id, name
    /// of the last modifier; table 2 the contacts: contactor_id, contactor_name, position, contactor_phone,
    /// tel, fax, contact_point_type_id.
    /// USP_Distribution_GetVendorsBySearchText: table 0 one page of vendor_id, vendor_name,
    /// vendor_description, bussiness_number, bussiness_condition, bussiness_type, representative_name,
    /// phone, fax, email, manager, position, manager_phone, bank_name, bank_account, depositor,
    /// deleted_flag; table 1 total_row_count, filtered_row_count.
    /// </summary>
    public class VendorDAL : DALBase.DALBase, IVendorDAL
    {
        public DataSet GetVendors(string searchText, bool chkDelete)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetVendors", CommandType.StoredProcedure);
            // The search text is bound to @vendor_name here, while GetVendorsBySearchText sends
            // its text as @search_text.
            AddSqlParameter(sqlCmd, "@vendor_name", SqlDbType.NVarChar, 50, searchText);
            // chkDelete goes as the deleted flag, a bit; how it narrows the list is left to the
            // procedure.
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return ExecuteDataSet(sqlCmd);
        }

        public DataSet GetVendorByID(int vendorID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetVendorByID", CommandType.StoredProcedure);
            // One call returns the vendor, its last modifier and its contacts, which is why this
            // class has no separate read for contacts.
            AddSqlParameter(sqlCmd, "@vendor_id", SqlDbType.Int, 4, vendorID);
            return ExecuteDataSet(sqlCmd);
        }

        public int InsertVendor(string vendorAccount, string vendorName, string vendorDescription,
                        int? paymentTermsID, int? paymentMethodID,
                        string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition,
                        string bussnessType, string representativeName,
                        string zipcode, string address1, string address2, string phone,
                        string fax, string email, string manager,
                        string position, string managerPhone, string bankName, string depositor,
                        string bankAccount, bool deletedFlag, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_InsertVendor", CommandType.StoredProcedure);
            // The arguments must follow AddVendorParameters' order exactly: all of them except the
            // two payment ids, the flag and the user id are strings, so swapping two, such as
            // depositor and bankAccount, still compiles but stores each value in the other's
            // column.
            AddVendorParameters(sqlCmd, vendorAccount, vendorName, vendorDescription, paymentTermsID, paymentMethodID,
                bussnessNumber, minorBusinessIdentificationNumber, bussnessCondition, bussnessType, representativeName,
                zipcode, address1, address2, phone, fax, email, manager, position, managerPhone, bankName, depositor,
                bankAccount, deletedFlag, appUserID);
            // The new id comes back through @out_vendor_id, not the @output_id used by the other
            // DAL classes here, and must be read under that name.
            AddSqlParameter(sqlCmd, "@out_vendor_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            // Read only after ExecuteNonQuery, once SqlClient has filled the output; a DBNull
            // would make Convert.ToInt32 throw.
            return Convert.ToInt32(sqlCmd.Parameters["@out_vendor_id"].Value);
        }

        public void UpdateVendor(int vendorID, string vendorAccount, string vendorName, string vendorDescription,
                        int? paymentTermsID, int? paymentMethodID,
                        string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition,
                        string bussnessType, string representativeName,
                        string zipcode, string address1, string address2, string phone,
                        string fax, string email, string manager, string position, string managerPhone, string bankName, string depositor,
                        string bankAccount, bool deletedFlag, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_UpdateVendor", CommandType.StoredProcedure);
            // The vendor id is the only parameter the update adds beyond the shared set, and
            // unlike InsertVendor nothing is returned.
            AddSqlParameter(sqlCmd, "@vendor_id", SqlDbType.Int, 4, vendorID);
            AddVendorParameters(sqlCmd, vendorAccount, vendorName, vendorDescription, paymentTermsID, paymentMethodID,
                bussnessNumber, minorBusinessIdentificationNumber, bussnessCondition, bussnessType, representativeName,
                zipcode, address1, address2, phone, fax, email, manager, position, managerPhone, bankName, depositor,
                bankAccount, deletedFlag, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// The columns shared by insert and update.
        /// </summary>
        private void AddVendorParameters(SqlCommand sqlCmd, string vendorAccount, string vendorName, string vendorDescription,
                        int? paymentTermsID, int? paymentMethodID,
                        string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition,
                        string bussnessType, string representativeName,
                        string zipcode, string address1, string address2, string phone,
                        string fax, string email, string manager, string position, string managerPhone, string bankName, string depositor,
                        string bankAccount, bool deletedFlag, int appUserID)
        {
            // Each text column has its own size here, for example 20 for the account, 100 for the
            // name and 200 for the description; SqlClient binds by name, so the order of these
            // calls does not matter.
            AddSqlParameter(sqlCmd, "@vendor_account", SqlDbType.NVarChar, 20, vendorAccount);
            AddSqlParameter(sqlCmd, "@vendor_name", SqlDbType.NVarChar, 100, vendorName);
            AddSqlParameter(sqlCmd, "@vendor_description", SqlDbType.NVarChar, 200, vendorDescription);
            // Both payment ids are nullable, so either may be sent without a value.
            AddSqlParameter(sqlCmd, "@payment_terms_id", SqlDbType.Int, 4, paymentTermsID);
            AddSqlParameter(sqlCmd, "@payment_method_id", SqlDbType.Int, 4, paymentMethodID);
            AddSqlParameter(sqlCmd, "@bussiness_number", SqlDbType.NVarChar, 20, bussnessNumber);
            AddSqlParameter(sqlCmd, "@minor_business_identification_number", SqlDbType.NVarChar, 50, minorBusinessIdentificationNumber);
            AddSqlParameter(sqlCmd, "@bussiness_condition", SqlDbType.NVarChar, 50, bussnessCondition);
            AddSqlParameter(sqlCmd, "@bussiness_type", SqlDbType.NVarChar, 50, bussnessType);
            AddSqlParameter(sqlCmd, "@representative_name", SqlDbType.NVarChar, 50, representativeName);
            AddSqlParameter(sqlCmd, "@zipcode", SqlDbType.NVarChar, 10, zipcode);
            AddSqlParameter(sqlCmd, "@address1", SqlDbType.NVarChar, 100, address1);
            AddSqlParameter(sqlCmd, "@address2", SqlDbType.NVarChar, 100, address2);
            AddSqlParameter(sqlCmd, "@phone", SqlDbType.NVarChar, 40, phone);
            AddSqlParameter(sqlCmd, "@fax", SqlDbType.NVarChar, 40, fax);
            AddSqlParameter(sqlCmd, "@email", SqlDbType.NVarChar, 100, email);
            AddSqlParameter(sqlCmd, "@manager", SqlDbType.NVarChar, 40, manager);
            AddSqlParameter(sqlCmd, "@position", SqlDbType.NVarChar, 40, position);
            AddSqlParameter(sqlCmd, "@manager_phone", SqlDbType.NVarChar, 100, managerPhone);
            AddSqlParameter(sqlCmd, "@bank_name", SqlDbType.NVarChar, 50, bankName);
            AddSqlParameter(sqlCmd, "@depositor", SqlDbType.NVarChar, 50, depositor);
            AddSqlParameter(sqlCmd, "@bank_account", SqlDbType.NVarChar, 50, bankAccount);
            // The deleted flag goes with every insert and update as a bit, separate from
            // DeleteVendor.
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, deletedFlag);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
        }

        /// <summary>
        /// The vendor delete sends the acting user id, which DeleteVendorToContactor does not.
        /// </summary>
        public void DeleteVendor(int vendorID, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_DeleteVendor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@vendor_id", SqlDbType.Int, 4, vendorID);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// This is the only place where a contact is tied to a vendor; later updates and deletes
        /// address the contact by its own id.
        /// </summary>
        public void InsertVendorToContactor(int vendorID, string contactorName, string position, int? contactPointTypeID, string phone,
                                    string tel, string fax, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_InsertVendorToContactor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@vendor_id", SqlDbType.Int, 4, vendorID);
            // No id comes back, so a new contact's id is only known by reading GetVendorByID
            // again.
            AddContactorParameters(sqlCmd, contactorName, position, contactPointTypeID, phone, tel, fax, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        public void UpdateVendorToContactor(int contactorId, string contactorName, string position,
                        int? contactPointTypeID, string phone, string tel, string fax, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_UpdateVendorToContactor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@contactor_id", SqlDbType.Int, 4, contactorId);
            AddContactorParameters(sqlCmd, contactorName, position, contactPointTypeID, phone, tel, fax, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        private void AddContactorParameters(SqlCommand sqlCmd, string contactorName, string position, int? contactPointTypeID,
                                    string phone, string tel, string fax, int appUserID)
        {
            // @position is also filled by AddVendorParameters, but it is sized 30 here and 40
            // there, because each helper fills a different procedure.
            AddSqlParameter(sqlCmd, "@contactor_name", SqlDbType.NVarChar, 30, contactorName);
            AddSqlParameter(sqlCmd, "@position", SqlDbType.NVarChar, 30, position);
            AddSqlParameter(sqlCmd, "@contactor_phone", SqlDbType.NVarChar, 50, phone);
            AddSqlParameter(sqlCmd, "@contact_point_type_id", SqlDbType.Int, 4, contactPointTypeID);
            AddSqlParameter(sqlCmd, "@contactor_tel", SqlDbType.NVarChar, 50, tel);
            AddSqlParameter(sqlCmd, "@contactor_fax", SqlDbType.NVarChar, 50, fax);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
        }

        public void DeleteVendorToContactor(int contactorId)
        {
            // Only the contact id is sent; no user id goes with this delete.
            var sqlCmd = GetSqlCommand("USP_Distribution_DeleteVendorToContactor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@contactor_id", SqlDbType.Int, 4, contactorId);
            ExecuteNonQuery(sqlCmd);
        }

        public DataSet GetVendorsBySearchText(uint pageNumber, uint pageRowCount, string searchText)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetVendorsBySearchText", CommandType.StoredProcedure);
            // The paging values arrive as uint and are declared as SQL int; unlike GetVendors, no
            // deleted flag is sent, so this search cannot be narrowed by it.
            AddSqlParameter(sqlCmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(sqlCmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(sqlCmd, "@search_text", SqlDbType.NVarChar, 50, searchText);
            return ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// Advances the "Vendor" series of the shared number procedure.
        /// </summary>
        public string GenerateVendorAccount()
        {
            // Each call asks the shared procedure for the next number of the "Vendor" series, so a
            // call that is not followed by saving a vendor still advances the series.
            var sqlCmd = GetSqlCommand("USP_Distribution_GenerateNewNumber", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@number_type_name", SqlDbType.NVarChar, 50, "Vendor");
            AddSqlParameter(sqlCmd, "@o_sequence_number", SqlDbType.NVarChar, 50, "", ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            return Convert.ToString(sqlCmd.Parameters["@o_sequence_number"].Value);
        }
    }
}
