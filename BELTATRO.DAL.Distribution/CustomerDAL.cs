/*
 * Reads and writes customers and their contact persons through SQL Server stored procedures, using
 * DALBase's GetSqlCommand, AddSqlParameter, ExecuteNonQuery and ExecuteDataSet. Customer insert
 * and update share one long parameter list and differ only in the id: update takes the customer id
 * in, while insert gets the new id back through an output parameter. Contactor rows are tied to a
 * customer id and have their own insert, update, delete and list calls. Searches return DataSets,
 * and GenerateCustomerAccount asks the database for a new number.
 */
using BELTATRO.Core.Distribution.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Codes;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Holds no state, like BaseCalculationDAL. User ids arrive here as plain ints rather than
    /// through an ILoginUser.
    /// </summary>
    public class CustomerDAL : DALBase.DALBase, ICustomerDAL
    {
        /// <summary>
        /// Sends the name text, declared as NVarChar(50), and the deleted flag exactly as given,
        /// then returns the whole DataSet.
        /// </summary>
        public DataSet GetCustomers(string searchText, bool chkDelete)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetCustomers", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_name", SqlDbType.NVarChar, 50, searchText);
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// Returns the whole DataSet for one customer id. No table is picked out here, unlike
        /// GetCustomerToContactorByCustomerID.
        /// </summary>
        public DataSet GetCustomerByID(int customerID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetCustomerByID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_id", SqlDbType.Int, 4, customerID);
            return ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// Adds a contact person to the customer given by CustomerID. contactPointTypeID is
        /// nullable and is passed as is. Declared lengths are 30 for name and position and 50 for
        /// phone, tel and fax; these need to stay in step with the procedure's parameters.
        /// </summary>
        public void InsertCustomerToContactor(int CustomerID, string contactorName, string position,
                                            int? contactPointTypeID, string tel, string fax, string phone, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_InsertCustomerToContactor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_id", SqlDbType.Int, 4, CustomerID);
            AddSqlParameter(sqlCmd, "@contactor_name", SqlDbType.NVarChar, 30, contactorName);
            AddSqlParameter(sqlCmd, "@position", SqlDbType.NVarChar, 30, position);
            // Parameters are added in a different order from the method signature. SqlClient binds
            // stored-procedure parameters by name, so the order of these calls does not matter.
            AddSqlParameter(sqlCmd, "@contactor_phone", SqlDbType.NVarChar, 50, phone);
            AddSqlParameter(sqlCmd, "@contact_point_type_id", SqlDbType.Int, 4, contactPointTypeID);
            AddSqlParameter(sqlCmd, "@contactor_tel", SqlDbType.NVarChar, 50, tel);
            AddSqlParameter(sqlCmd, "@contactor_fax", SqlDbType.NVarChar, 50, fax);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// Creates a customer and returns its new id. The four nullable code ids may be null.
        /// Strings go out with their declared lengths, for example 20 for the account, 100 for the
        /// name and 200 for the description.
        /// </summary>
        public int InsertCustomer(string customerAccount, string customerName, string customerDescription, int? customerTypeID, int? invoiceeTypeID,
            int? paymentTermsID, int? paymentMethodID, string productPrefix, string busRegNumber, string minorBusinessIdentificationNumber, string busCondition,
            string busType, string representativeName, string zipcode, string address1,
            string address2, string phone, string fax, string email, string manager, string position, string managerPhone,
            bool deletedFlag, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_InsertCustomer", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_account", SqlDbType.NVarChar, 20, customerAccount);
            AddSqlParameter(sqlCmd, "@customer_name", SqlDbType.NVarChar, 100, customerName);
            AddSqlParameter(sqlCmd, "@customer_description", SqlDbType.NVarChar, 200, customerDescription);
            AddSqlParameter(sqlCmd, "@customer_type_id", SqlDbType.Int, 4, customerTypeID);
            AddSqlParameter(sqlCmd, "@invoicee_type_id", SqlDbType.Int, 4, invoiceeTypeID);
            AddSqlParameter(sqlCmd, "@payment_terms_id", SqlDbType.Int, 4, paymentTermsID);
            AddSqlParameter(sqlCmd, "@payment_method_id", SqlDbType.Int, 4, paymentMethodID);
            AddSqlParameter(sqlCmd, "@product_prefix", SqlDbType.NVarChar, 10, productPrefix);
            AddSqlParameter(sqlCmd, "@bussiness_number", SqlDbType.NVarChar, 20, busRegNumber);
            AddSqlParameter(sqlCmd, "@minor_business_identification_number", SqlDbType.NVarChar, 50, minorBusinessIdentificationNumber);
            AddSqlParameter(sqlCmd, "@bussiness_condition", SqlDbType.NVarChar, 50, busCondition);
            AddSqlParameter(sqlCmd, "@bussiness_type", SqlDbType.NVarChar, 50, busType);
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
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, deletedFlag);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Output parameter with starting value 0. The procedure's value replaces it only after
            // ExecuteNonQuery returns.
            AddSqlParameter(sqlCmd, "@out_customer_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            // If the procedure leaves the output as DBNull, Convert.ToInt32 throws
            // InvalidCastException instead of returning an id.
            return Convert.ToInt32(sqlCmd.Parameters["@out_customer_id"].Value);

        }

        /// <summary>
        /// Takes the same fields and lengths as InsertCustomerToContactor. The row is chosen by
        /// contactorID, so the owning customer is not passed.
        /// </summary>
        public void UpdateCustomerToContactor(int contactorID, string contactorName, string position,
                                            int? contactPointTypeID, string tel, string fax, string phone, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_UpdateCustomerToContactor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@contactor_id", SqlDbType.Int, 4, contactorID);
            AddSqlParameter(sqlCmd, "@contactor_name", SqlDbType.NVarChar, 30, contactorName);
            AddSqlParameter(sqlCmd, "@position", SqlDbType.NVarChar, 30, position);
            AddSqlParameter(sqlCmd, "@contactor_phone", SqlDbType.NVarChar, 50, phone);
            AddSqlParameter(sqlCmd, "@contact_point_type_id", SqlDbType.Int, 4, contactPointTypeID);
            AddSqlParameter(sqlCmd, "@contactor_tel", SqlDbType.NVarChar, 50, tel);
            AddSqlParameter(sqlCmd, "@contactor_fax", SqlDbType.NVarChar, 50, fax);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// Deletes one contactor by id, with no user id sent.
        /// </summary>
        public void DeleteCustomerToContactor(int contactorID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_DeleteCustomerToContactor", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@contactor_id", SqlDbType.Int, 4, contactorID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// Uses the same parameter list and lengths as InsertCustomer, plus customerID to pick the
        /// row. When a column changes, both lists must be changed together. There is no output
        /// parameter, and the method returns nothing.
        /// </summary>
        public void UpdateCustomer(int customerID, string customerAccount, string customerName, string customerDescription,
            int? customerTypeID, int? invoiceeTypeID,
            int? paymentTermsID, int? paymentMethodID, string productPrefix, string busRegNumber, string minorBusinessIdentificationNumber, string busCondition,
            string busType, string representativeName, string zipcode, string address1,
            string address2, string phone, string fax, string email, string manager, string position, string managerPhone,
            bool deletedFlag, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_UpdateCustomer", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_id", SqlDbType.Int, 4, customerID);
            AddSqlParameter(sqlCmd, "@customer_account", SqlDbType.NVarChar, 20, customerAccount);
            AddSqlParameter(sqlCmd, "@customer_name", SqlDbType.NVarChar, 100, customerName);
            AddSqlParameter(sqlCmd, "@customer_description", SqlDbType.NVarChar, 200, customerDescription);
            AddSqlParameter(sqlCmd, "@customer_type_id", SqlDbType.Int, 4, customerTypeID);
            AddSqlParameter(sqlCmd, "@invoicee_type_id", SqlDbType.Int, 4, invoiceeTypeID);
            AddSqlParameter(sqlCmd, "@payment_terms_id", SqlDbType.Int, 4, paymentTermsID);
            AddSqlParameter(sqlCmd, "@payment_method_id", SqlDbType.Int, 4, paymentMethodID);
            AddSqlParameter(sqlCmd, "@product_prefix", SqlDbType.NVarChar, 10, productPrefix);
            AddSqlParameter(sqlCmd, "@bussiness_number", SqlDbType.NVarChar, 20, busRegNumber);
            AddSqlParameter(sqlCmd, "@minor_business_identification_number", SqlDbType.NVarChar, 50, minorBusinessIdentificationNumber);
            AddSqlParameter(sqlCmd, "@bussiness_condition", SqlDbType.NVarChar, 50, busCondition);
            AddSqlParameter(sqlCmd, "@bussiness_type", SqlDbType.NVarChar, 50, busType);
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
            AddSqlParameter(sqlCmd, "@deleted_flag", SqlDbType.Bit, deletedFlag);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// Unlike DeleteCustomerToContactor, this passes appUserID along with the customer id.
        /// </summary>
        public void DeleteCustomer(int customerID, int appUserID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_DeleteCustomer", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_id", SqlDbType.Int, 4, customerID);
            AddSqlParameter(sqlCmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(sqlCmd);
        }

        /// <summary>
        /// Paged search. Page number and size are uint values sent as Int, and the search text is
        /// sent as NVarChar(50).
        /// </summary>
        public DataSet GetCustomersBySearchText(uint pageNumber, uint pageRowCount, string searchText)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetCustomersBySearchText", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(sqlCmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            AddSqlParameter(sqlCmd, "@search_text", SqlDbType.NVarChar, 50, searchText);
            // The culture comes from the static Culture.culture rather than from an argument, so
            // the result depends on whatever that field holds at call time.
            AddSqlParameter(sqlCmd, "@culture", SqlDbType.NVarChar, 5, Culture.culture);
            return ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// customerID is nullable, and a null is handed to AddSqlParameter as is.
        /// </summary>
        public DataTable GetCustomerToContactorByCustomerID(int? customerID)
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GetCustomerToContactorByCustomerID", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@customer_id", SqlDbType.Int, customerID);
            var ds = ExecuteDataSet(sqlCmd);
            // A table is returned only when the result holds exactly one table. Zero tables, or
            // for example two, both give null. This is stricter than GetBaseCalculations, which
            // takes the first table of any number.
            if (ds.Tables.Count==1)
            {
                return ds.Tables[0];
            }
            else
                return null;

        }

        /// <summary>
        /// Asks the numbering procedure for the next number of type "Customer" and returns it as a
        /// string.
        /// </summary>
        public string GenerateCustomerAccount()
        {
            var sqlCmd = GetSqlCommand("USP_Distribution_GenerateNewNumber", CommandType.StoredProcedure);
            AddSqlParameter(sqlCmd, "@number_type_name", SqlDbType.NVarChar, 50, "Customer");
            // Output parameter declared as NVarChar(50). Its value is available only after
            // ExecuteNonQuery returns.
            AddSqlParameter(sqlCmd, "@o_sequence_number", SqlDbType.NVarChar, 50, "", ParameterDirection.Output);
            ExecuteNonQuery(sqlCmd);
            return Convert.ToString(sqlCmd.Parameters["@o_sequence_number"].Value);
        }

    }
}
