/*
 * Declares raw data access for customers and their contact persons using flat scalar arguments.
 * Insert and update take every customer column separately, with nullable IDs for the optional code
 * lookups, and reads come back as DataSet or DataTable.
 */
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// 고객 데이터 액세스: customer rows and their contact persons.
    /// </summary>
    public interface ICustomerDAL
    {
        DataSet GetCustomers(string searchText, bool chkDelete);
        DataSet GetCustomerByID(int customerID);
        /// <summary>
        /// Returns an int. The argument list matches UpdateCustomer's except that UpdateCustomer
        /// also takes customerID first, so a new customer column has to be added to both
        /// signatures.
        /// </summary>
        int InsertCustomer(string customerAccount, string customerName, string customerDescription, int? customerTypeID, int? invoiceeTypeID,
            int? paymentTermsID, int? paymentMethodID, string productPrefix, string busRegNumber, string minorBusinessIdentificationNumber, string busCondition,
            string busType, string representativeName, string zipcode, string address1,
            string address2, string phone, string fax, string email, string manager, string position, string managerPhone,
            bool deletedFlag, int appUserID);
        void UpdateCustomer(int customerID, string customerAccount, string customerName, string customerDescription,
            int? customerTypeID, int? invoiceeTypeID,
            int? paymentTermsID, int? paymentMethodID, string productPrefix, string busRegNumber, string minorBusinessIdentificationNumber, string busCondition,
            string busType, string representativeName, string zipcode, string address1,
            string address2, string phone, string fax, string email, string manager, string position, string managerPhone,
            bool deletedFlag, int appUserID);
        /// <summary>
        /// Customer deletion takes the acting user's ID, but contact deletion through
        /// DeleteCustomerToContactor does not.
        /// </summary>
        void DeleteCustomer(int customerID, int appUserID);
        /// <summary>
        /// Contacts are inserted under a customerID but updated by their own contactorID. The
        /// CustomerContact model carries no customer ID, so the caller has to supply it here.
        /// </summary>
        void InsertCustomerToContactor(int customerID, string contactorName, string position, int? contactPointTypeID, string tel, string fax, string phone, int appUserID);
        void UpdateCustomerToContactor(int contactorID, string contactorName, string position, int? contactPointTypeID, string tel, string fax, string phone, int appUserID);
        void DeleteCustomerToContactor(int contactorID);
        DataSet GetCustomersBySearchText(uint pageNumber, uint pageRowCount, string searchText);
        DataTable GetCustomerToContactorByCustomerID(int? customerID);
        string GenerateCustomerAccount();
    }
}
