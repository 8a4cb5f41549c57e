using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    /// <summary>
    /// 고객 관리 서비스: customer records and their contact persons.
    /// </summary>
    public interface ICustomerService
    {
        ObservableCollection<Customer> GetCustomers(string searchText, bool chkDelete);
        Customer GetCustomerByID(int customerID);
        int InsertCustomer(Customer customer, ILoginUser loginUser);
        void UpdateCustomer(Customer customer, ILoginUser loginUser);
        void DeleteCustomer(int customerID, int appUserID);
        ObservableCollection<Customer> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Without a customer ID (null) the contacts of every customer are returned.
        /// </summary>
        ObservableCollection<CustomerContact> GetCustomerToContactorByCustomerID(int? customerID = null);
    }
}
