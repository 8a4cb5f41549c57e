/*
 * Maps customer rows from the data-access layer into Customer and CustomerContact objects and
 * sends edited customers back to it. Each read takes a DataSet or DataTable from ICustomerDAL and
 * walks its rows by column name. Stored code ids are turned into code objects by searching the
 * injected code lists. Writes pass the customer's fields, and the CodeID of each chosen code, to
 * the DAL. The customer row and its contact rows are written inside one TransactionScope so that
 * they commit or roll back together. An id with no matching entry in a code list leaves that
 * property null rather than failing.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Keeps no state between calls beyond the injected DAL and code lists, and each read builds a
    /// fresh collection for the caller.
    /// </summary>
    public class CustomerService : ICustomerService, INotifyPropertyChanged
    {
        #region 멤버 변수
        /// <summary>
        /// All database reads and writes in this class go through this DAL, and the shown methods
        /// contain no SQL of their own.
        /// </summary>
        private ICustomerDAL _customerDAL;
        /// <summary>
        /// These code lists turn stored ids such as customer_type_id into the matching code objects
        /// during reads. Writes go the other way, sending each code's CodeID.
        /// </summary>
        private CustomerTypeCodes _customerTypeCodes;
        private DeliveryModeCodes _deliveryModeCoes;
        private ContactPointTypeCodes _contactPointTypeCodes;

        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;
        private InvoiceeTypeCodes _invoiceeTypeCodes;
        #endregion
        #region 생성자
        /// <summary>
        /// All dependencies arrive here and are kept for the life of the service. No argument is
        /// checked for null, so a null one surfaces only when a method first uses it.
        /// </summary>
        public CustomerService(ICustomerDAL customerDAL, CustomerTypeCodes customerTypeCodes, DeliveryModeCodes deliveryModeCodes, ContactPointTypeCodes contactPointTypeCodes, PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes, InvoiceeTypeCodes invoiceeTypeCodes)
        {
            this._contactPointTypeCodes = contactPointTypeCodes;
            _customerDAL = customerDAL;
            _customerTypeCodes = customerTypeCodes;
            _deliveryModeCoes = deliveryModeCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _paymentMethodCodes = paymentMethodCodes;
            _invoiceeTypeCodes = invoiceeTypeCodes;
        }


        #endregion
        #region 프로퍼티
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        #endregion

        #region 메소드
        /// <summary>
        /// Returns one Customer per row of the first table, or an empty collection when the DataSet
        /// has no tables. searchText and chkDelete are handed to the DAL untouched, so any
        /// filtering they imply is decided there.
        /// </summary>
        public ObservableCollection<Customer> GetCustomers(string searchText, bool chkDelete)
        {
            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();

            DataSet ds = _customerDAL.GetCustomers(searchText, chkDelete);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Field<string> yields null for a DBNull column, while Field<int> and
                    // Field<bool> throw on one, so customer_id, customer_type_id and deleted_flag
                    // must be filled in every row. The other code ids are read as int?, so a NULL
                    // id leaves that code property null instead of throwing. Each Find copies the
                    // code list with ToList and returns null when no CodeID matches.
                    customers.Add(
                        new Customer()
                        {
                            CustomerID = dr.Field<int>("customer_id"),
                            CustomerAccount = dr.Field<string>("customer_account"),
                            CustomerName = dr.Field<string>("customer_name"),
                            CustomerDescription = dr.Field<string>("customer_description"),
                            CustomerType = _customerTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("customer_type_id")),
                            InvoiceeType = _invoiceeTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("invoicee_type_id")),
                            PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_terms_id")),
                            PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_method_id")),
                            ProductPrefix = dr.Field<string>("product_prefix"),
                            BusRegNumber = dr.Field<string>("bussiness_number"),
                            MinorBusinessIdentificationNumber = dr.Field<string>("minor_business_identification_number"),
                            BusCondition = dr.Field<string>("bussiness_condition"),
                            BusType = dr.Field<string>("bussiness_type"),
                            RepresentativeName = dr.Field<string>("representative_name"),
                            Zipcode = dr.Field<string>("zipcode"),
                            Address1 = dr.Field<string>("address1"),
                            Address2 = dr.Field<string>("address2"),
                            Phone = dr.Field<string>("phone"),
                            Fax = dr.Field<string>("fax"),
                            Email = dr.Field<string>("email"),
                            Manager = dr.Field<string>("manager"),
                            Position = dr.Field<string>("position"),
                            ManagerPhone = dr.Field<string>("manager_phone"),
                            DeletedFlag = dr.Field<bool>("deleted_flag")
                        }
                    );
                }
            }
            return customers;
        }

        /// <summary>
        /// Reads up to three tables: the customer row, the user who last modified it, and its
        /// contacts. Returns null when the DataSet has no tables, or when it has only an empty
        /// first table.
        /// </summary>
        public Customer GetCustomerByID(int customerID)
        {
            Customer customer = null;

            var dsCustomer = _customerDAL.GetCustomerByID(customerID);
            if (dsCustomer.Tables.Count > 0)
            {
                if (dsCustomer.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is used, and any further rows in that table are ignored.
                    var dr = dsCustomer.Tables[0].Rows[0];
                    customer = new Customer();

                    customer.CustomerID = dr.Field<int>("customer_id");
                    customer.CustomerAccount = dr.Field<string>("customer_account");
                    customer.CustomerName = dr.Field<string>("customer_name");

                    customer.CustomerDescription = dr.Field<string>("customer_description");
                    customer.CustomerType = _customerTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("customer_type_id"));
                    customer.InvoiceeType = _invoiceeTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("invoicee_type_id"));
                    customer.PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_terms_id"));
                    customer.PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_method_id"));
                    customer.ProductPrefix = dr.Field<string>("product_prefix");
                    customer.BusRegNumber = dr.Field<string>("bussiness_number");
                    customer.MinorBusinessIdentificationNumber = dr.Field<string>("minor_business_identification_number");
                    customer.BusCondition = dr.Field<string>("bussiness_condition");
                    customer.BusType = dr.Field<string>("bussiness_type");
                    customer.RepresentativeName = dr.Field<string>("representative_name");
                    customer.Zipcode = dr.Field<string>("zipcode");
                    customer.Address1 = dr.Field<string>("address1");
                    customer.Address2 = dr.Field<string>("address2");
                    customer.Phone = dr.Field<string>("phone");
                    customer.Fax = dr.Field<string>("fax");
                    customer.Email = dr.Field<string>("email");
                    customer.Manager = dr.Field<string>("manager");
                    customer.Position = dr.Field<string>("position");
                    customer.ManagerPhone = dr.Field<string>("manager_phone");
                    customer.DeletedFlag = dr.Field<bool>("deleted_flag");

                }
                // The second table's first row supplies the modifying user. int.Parse works on the
                // column's string form, so it accepts integer or text columns, but a DBNull
                // becomes an empty string and throws.
                if (dsCustomer.Tables.Count > 1)
                {
                    if (dsCustomer.Tables[1].Rows.Count > 0)
                    {
                        AppUser user = new AppUser();
                        (customer as DomainObject).ModifiedBy = user;

                        var dr = dsCustomer.Tables[1].Rows[0];

                        user.AppUserID = int.Parse(dr["app_user_id"].ToString());
                        user.Name = dr["name"].ToString();
                    }
                }
                // Each row of the third table becomes a contact. These columns are read through
                // ToString, so a DBNull text column becomes an empty string rather than the null
                // that Field<string> gives above. contact_point_type_id still uses int?, so a NULL
                // leaves the type null.
                if (dsCustomer.Tables.Count > 2)
                {
                    if (dsCustomer.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsCustomer.Tables[2].Rows)
                        {
                            customer.CustomerContactor.Add(
                                new CustomerContact()
                                {
                                    CustomerContactorID = Convert.ToInt32(dr["contactor_id"].ToString()),
                                    ContactorName = dr["contactor_name"].ToString(),
                                    Position = dr["position"].ToString(),
                                    Phone = dr["contactor_phone"].ToString(),
                                    Tel = dr["tel"].ToString(),
                                    Fax = dr["fax"].ToString(),
                                    ContactPointType = _contactPointTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("contact_point_type_id"))

                                }
                             );
                        }

                        
                    }
                }

            }
            return customer;
        }
        /// <summary>
        /// Generates the account, inserts the customer, then inserts every contact under the new
        /// id, all inside one TransactionScope. If any step throws, Complete is never reached and
        /// disposing the scope rolls the whole batch back. Returns the new id and also writes it
        /// and the generated account onto the passed customer.
        /// </summary>
        public int InsertCustomer(Customer customer, ILoginUser loginUser)
        {
            int newCustomerID;

            using (TransactionScope scope = new TransactionScope())
            {
                // Runs inside the scope, ahead of the insert that stores it. Any CustomerAccount
                // the caller set is overwritten.
                customer.CustomerAccount = _customerDAL.GenerateCustomerAccount();
                newCustomerID = _customerDAL.InsertCustomer(
                                                                customer.CustomerAccount, customer.CustomerName, customer.CustomerDescription,
                                                                customer.CustomerType?.CodeID, customer.InvoiceeType?.CodeID, customer.PaymentTerms?.CodeID, customer.PaymentMethod?.CodeID, customer.ProductPrefix,
                                                                customer.BusRegNumber, customer.MinorBusinessIdentificationNumber, customer.BusCondition, customer.BusType, customer.RepresentativeName, customer.Zipcode, customer.Address1, customer.Address2,
                                                                customer.Phone, customer.Fax, customer.Email, customer.Manager, customer.Position, customer.ManagerPhone,
                                                                customer.DeletedFlag, loginUser.AppUserID
                    );
                // Set before the contact inserts, so the id is already on the object if one of
                // those later throws and the transaction rolls back.
                customer.CustomerID = newCustomerID;

                // Contact Action flags are not consulted here: on a new customer every listed
                // contact is inserted. A null or empty list inserts only the customer.
                if (customer.CustomerContactor != null && customer.CustomerContactor.Count > 0)
                {
                    foreach (CustomerContact cc in customer.CustomerContactor)
                    {
                        _customerDAL.InsertCustomerToContactor(newCustomerID, cc.ContactorName, cc.Position, cc.ContactPointType?.CodeID, cc.Tel, cc.Fax, cc.Phone, loginUser.AppUserID);

                    }
                }
                // Without this call the scope rolls back on dispose and nothing is saved.
                scope.Complete();
            }

            return newCustomerID;
        }

        /// <summary>
        /// Rewrites the customer row, then applies each contact's Action flag, all in one
        /// TransactionScope so the row and its contacts commit or roll back together. Contacts left
        /// out of the collection are not touched, so removing one needs a Remove entry rather than
        /// omission.
        /// </summary>
        public void UpdateCustomer(Customer customer, ILoginUser loginUser)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                _customerDAL.UpdateCustomer(
                                             customer.CustomerID, customer.CustomerAccount, customer.CustomerName, customer.CustomerDescription,
                                             customer.CustomerType?.CodeID, customer.InvoiceeType?.CodeID, customer.PaymentTerms?.CodeID, customer.PaymentMethod?.CodeID, customer.ProductPrefix,
                                             customer.BusRegNumber, customer.MinorBusinessIdentificationNumber, customer.BusCondition, customer.BusType, customer.RepresentativeName, customer.Zipcode, customer.Address1, customer.Address2,
                                             customer.Phone, customer.Fax, customer.Email, customer.Manager, customer.Position, customer.ManagerPhone,
                                             customer.DeletedFlag, loginUser.AppUserID
                    );


                if (customer.CustomerContactor != null && customer.CustomerContactor.Count > 0)
                {
                    foreach (CustomerContact cc in customer.CustomerContactor)
                    {
                        // Add inserts under the customer's id and Remove deletes by
                        // CustomerContactorID. Any other Action value falls through to an update
                        // by that id, so such a contact is rewritten with its current values.
                        if (cc.Action == ListAction.Add)
                            _customerDAL.InsertCustomerToContactor(customer.CustomerID, cc.ContactorName, cc.Position, cc.ContactPointType?.CodeID, cc.Tel, cc.Fax, cc.Phone, loginUser.AppUserID);
                        else if(cc.Action == ListAction.Remove)
                            _customerDAL.DeleteCustomerToContactor(cc.CustomerContactorID);
                        else
                            _customerDAL.UpdateCustomerToContactor(cc.CustomerContactorID, cc.ContactorName, cc.Position, cc.ContactPointType?.CodeID, cc.Tel, cc.Fax, cc.Phone, loginUser.AppUserID);

                    }
                }


                scope.Complete();
            }
        }

        /// <summary>
        /// Pass-through to the DAL without a TransactionScope. It takes a plain appUserID rather
        /// than the ILoginUser that insert and update use.
        /// </summary>
        public void DeleteCustomer(int customerID, int appUserID)
        {
            _customerDAL.DeleteCustomer(customerID, appUserID);
        }


        /// <summary>
        /// Fetches one page of customers plus two row counts. pageNumber, pageRowCount and
        /// searchText go to the DAL unchanged, and the DAL decides which rows make up that page.
        /// The counts come back through the ref arguments.
        /// </summary>
        public ObservableCollection<Customer> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<Customer> customers = new ObservableCollection<Customer>();
            DataSet ds = _customerDAL.GetCustomersBySearchText(pageNumber, pageRowCount, searchText);


            // Rows are read only when both tables are present. A DataSet with just the page table
            // therefore yields an empty collection and leaves the ref counts unchanged.
            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Most text columns here go through ToString, so a DBNull arrives as an empty
                    // string, while product_prefix uses Field<string> and stays null. Customer
                    // type, invoicee type, account, address and zipcode are not read, so those
                    // properties keep whatever a new Customer holds.
                    customers.Add(
                        new Customer()
                        {
                            CustomerID = int.Parse(dr["customer_id"].ToString()),
                            CustomerName = dr["customer_name"].ToString(),

                            CustomerDescription = dr["customer_description"].ToString(),
                            PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_terms_id")),
                            PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_method_id")),
                            ProductPrefix = dr.Field<string>("product_prefix"),
                            BusRegNumber = dr["bussiness_number"].ToString(),
                            BusCondition = dr["bussiness_condition"].ToString(),
                            BusType = dr["bussiness_type"].ToString(),
                            RepresentativeName = dr["representative_name"].ToString(),
                            Phone = dr["phone"].ToString(),
                            Fax = dr["fax"].ToString(),
                            Email = dr["email"].ToString(),
                            Manager = dr["manager"].ToString(),
                            Position = dr["position"].ToString(),
                            ManagerPhone = dr["manager_phone"].ToString(),
                            DeletedFlag = dr.Field<bool>("deleted_flag")
                        }
                    );
                }
            }
            if (ds.Tables.Count > 1)
            {
                // Only the first row of the second table is read. It carries total_row_count and
                // filtered_row_count as int, and the cast turns them into uint.
                DataTable dt = ds.Tables[1];
                DataRow dr = dt.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }

            return customers;
        }

        /// <summary>
        /// The DAL returns a DataTable directly here rather than a DataSet. A null customerID is
        /// passed on unchanged for the DAL to interpret.
        /// </summary>
        public ObservableCollection<CustomerContact> GetCustomerToContactorByCustomerID(int? customerID)
        {
            ObservableCollection<CustomerContact> customs = new ObservableCollection<CustomerContact>();
            DataTable dtCustomer = _customerDAL.GetCustomerToContactorByCustomerID(customerID);


            
            // contactor_id is read with Field<int>, so a NULL id throws. The text columns use
            // Field<string> and keep NULL as null, unlike the ToString reads in GetCustomerByID.
            foreach (DataRow dr in dtCustomer.Rows)
            {
                // contact_point_type_id is read as int? here, so a DBNull leaves the type null,
                // as GetCustomerByID does for the same column.
                customs.Add(
                    new CustomerContact()
                    {
                        CustomerContactorID = dr.Field<int>("contactor_id"),
                        ContactorName = dr.Field<string>("contactor_name"),
                        Position = dr.Field<string>("position"),
                        Phone = dr.Field<string>("contactor_phone"),
                        ContactPointType = _contactPointTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("contact_point_type_id")),
                        Tel = dr.Field<string>("tel"),
                        Fax = dr.Field<string>("fax")

                    }
                 );
            }
            return customs;
        }
        #endregion

    }
}
