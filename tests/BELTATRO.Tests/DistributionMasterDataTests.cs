/*
 * Drives the customer, vendor, location, notice and weekly work report services against DAL
 * doubles. It checks both what each service returns and the exact sequence of DAL calls it makes.
 * Each double appends one formatted line to its Calls list per write or search and answers reads
 * with DataSets built by Set and Table, so a test can compare the whole log in order after several
 * service calls. Members a test does not expect to be reached throw NotSupportedException, so a
 * service that reaches one raises an exception instead of getting a made-up answer. The notice and
 * weekly report services also resolve the last editor through an app user service double.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Module.Distribution.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Xunit;
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>
    /// The customer, vendor, location, notice (Notics) and weekly work report jobs of 010 through their
    /// services, with DAL doubles that answer with DataSets shaped like the procedures' results and
    /// record the calls they get.
    /// </summary>
    public class DistributionMasterDataTests
    {
        #region Doubles
        /// <summary>
        /// Only GetUserByID answers, with a user whose Name is "user" followed by the requested ID.
        /// An assertion on that name therefore shows that the service looked the editor up here and
        /// with which ID.
        /// </summary>
        private class AppUserServiceDouble : IAppUserService
        {
            public AppUser GetUserByID(int userID) => new AppUser { AppUserID = userID, Name = "user" + userID };

            /// <summary>
            /// The other five members throw, so a notice or report test that reaches any of them
            /// stops with an exception.
            /// </summary>
            public ObservableCollection<AppUser> GetUsers(string searchText, bool chkDelete) => throw new NotSupportedException();
            public int AddUser(AppUser user, ILoginUser LoginUser) => throw new NotSupportedException();
            public void UpdateUser(AppUser user, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteUser(int userID, ILoginUser loginUser) => throw new NotSupportedException();
            public void ChangePassword(AppUser user, ILoginUser loginUser) => throw new NotSupportedException();
        }

        private class CustomerDALDouble : ICustomerDAL
        {
            /// <summary>
            /// Each logged call adds one line in call order, and tests compare the whole list, so
            /// an extra, missing or reordered call fails the assertion. Only the fields the tests
            /// assert on are logged; other arguments are accepted unchecked.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// A fixed account, so a test can see the service store the generated value on the
            /// customer and pass it on to InsertCustomer.
            /// </summary>
            public string GenerateCustomerAccount() => "C0001";

            public int InsertCustomer(string customerAccount, string customerName, string customerDescription, int? customerTypeID, int? invoiceeTypeID,
                int? paymentTermsID, int? paymentMethodID, string productPrefix, string busRegNumber, string minorBusinessIdentificationNumber, string busCondition,
                string busType, string representativeName, string zipcode, string address1, string address2, string phone, string fax, string email,
                string manager, string position, string managerPhone, bool deletedFlag, int appUserID)
            {
                // customerTypeID is logged as passed; a chosen type from the Codes double arrives
                // as 1, while a null one would print as an empty field.
                Calls.Add($"InsertCustomer {customerAccount} {customerName} {customerTypeID} {appUserID}");
                // The new customer ID, which the service must copy back onto the customer and use
                // as the parent ID of each contact insert.
                return 7;
            }

            /// <summary>
            /// Logs only the ID and name, which is enough to place the customer update in the
            /// sequence before its contact calls.
            /// </summary>
            public void UpdateCustomer(int customerID, string customerAccount, string customerName, string customerDescription, int? customerTypeID, int? invoiceeTypeID,
                int? paymentTermsID, int? paymentMethodID, string productPrefix, string busRegNumber, string minorBusinessIdentificationNumber, string busCondition,
                string busType, string representativeName, string zipcode, string address1, string address2, string phone, string fax, string email,
                string manager, string position, string managerPhone, bool deletedFlag, int appUserID)
                => Calls.Add($"UpdateCustomer {customerID} {customerName}");

            public void InsertCustomerToContactor(int customerID, string contactorName, string position, int? contactPointTypeID, string tel, string fax, string phone, int appUserID)
                => Calls.Add($"InsertCustomerToContactor {customerID} {contactorName}");

            public void UpdateCustomerToContactor(int contactorID, string contactorName, string position, int? contactPointTypeID, string tel, string fax, string phone, int appUserID)
                => Calls.Add($"UpdateCustomerToContactor {contactorID} {contactorName}");

            public void DeleteCustomerToContactor(int contactorID) => Calls.Add($"DeleteCustomerToContactor {contactorID}");

            /// <summary>
            /// Logs the paging arguments and answers with two tables: the page rows first, then one
            /// row of total and filtered counts that the service copies into its ref arguments.
            /// </summary>
            public DataSet GetCustomersBySearchText(uint pageNumber, uint pageRowCount, string searchText)
            {
                Calls.Add($"GetCustomersBySearchText {pageNumber} {pageRowCount} {searchText}");
                // The page row gives values only for customer_id, customer_name and deleted_flag.
                // The lookup test expects Phone, one of the columns without a value, to come back
                // as an empty string.
                return Set(Table("customer_id, customer_name, deleted_flag, customer_description, payment_terms_id, payment_method_id, product_prefix, bussiness_number, "
                                 + "bussiness_condition, bussiness_type, representative_name, phone, fax, email, manager, position, manager_phone",
                                 new object[] { 3, "Kim Label", false }),
                           Table("total_row_count, filtered_row_count", new object[] { 40, 11 }));
            }

            public DataSet GetCustomers(string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetCustomerByID(int customerID) => throw new NotSupportedException();
            public void DeleteCustomer(int customerID, int appUserID) => throw new NotSupportedException();
            public DataTable GetCustomerToContactorByCustomerID(int? customerID) => throw new NotSupportedException();
        }

        private class VendorDALDouble : IVendorDAL
        {
            public readonly List<string> Calls = new List<string>();

            public void UpdateVendor(int vendorID, string vendorAccount, string vendorName, string vendorDescription, int? paymentTermsID, int? paymentMethodID,
                string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition, string bussnessType, string representativeName,
                string zipcode, string address1, string address2, string phone, string fax, string email, string manager, string position, string managerPhone,
                string bankName, string depositor, string bankAccount, bool deletedFlag, int appUserID)
                => Calls.Add($"UpdateVendor {vendorID} {vendorName} {bankName} {depositor} {bankAccount}");

            /// <summary>
            /// The contact parameters here run phone, tel, fax, unlike the customer DAL's tel, fax,
            /// phone. Logging phone shows that the service puts the contact's Phone into the right
            /// slot.
            /// </summary>
            public void InsertVendorToContactor(int vendorID, string contactorName, string position, int? contactPointTypeID, string phone, string tel, string fax, int appUserID)
                => Calls.Add($"InsertVendorToContactor {vendorID} {contactorName} {phone}");

            public void UpdateVendorToContactor(int contactorId, string contactorName, string position, int? contactPointTypeID, string phone, string tel, string fax, int appUserID)
                => Calls.Add($"UpdateVendorToContactor {contactorId} {contactorName}");

            public void DeleteVendorToContactor(int contactorId) => Calls.Add($"DeleteVendorToContactor {contactorId}");

            /// <summary>
            /// Same two-table shape as the customer search: one page row, then a total of 12 and a
            /// filtered count of 1.
            /// </summary>
            public DataSet GetVendorsBySearchText(uint pageNumber, uint pageRowCount, string searchText)
            {
                Calls.Add($"GetVendorsBySearchText {pageNumber} {pageRowCount} {searchText}");
                return Set(Table("vendor_id, vendor_name, deleted_flag, vendor_description, bussiness_number, bussiness_condition, bussiness_type, representative_name, "
                                 + "phone, fax, email, manager, position, manager_phone, bank_name, bank_account, depositor",
                                 new object[] { 4, "Park Paper", false }),
                           Table("total_row_count, filtered_row_count", new object[] { 12, 1 }));
            }

            public DataSet GetVendors(string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetVendorByID(int vendorID) => throw new NotSupportedException();
            public int InsertVendor(string vendorAccount, string vendorName, string vendorDescription, int? paymentTermsID, int? paymentMethodID,
                string bussnessNumber, string minorBusinessIdentificationNumber, string bussnessCondition, string bussnessType, string representativeName,
                string zipcode, string address1, string address2, string phone, string fax, string email, string manager, string position, string managerPhone,
                string bankName, string depositor, string bankAccount, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void DeleteVendor(int vendorID, int appUserID) => throw new NotSupportedException();
            public string GenerateVendorAccount() => throw new NotSupportedException();
        }

        /// <summary>
        /// Reads answer any ID with one fixed row that echoes the requested ID. Inserts log and
        /// return 21, and updates log and return the location's own ID.
        /// </summary>
        private class LocationDALDouble : ILocationDAL
        {
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// The modified_by and name columns carry the last editor's ID and name. The test
            /// expects both on ModifiedBy without any app user lookup.
            /// </summary>
            public DataSet GetLocationByID(int locationID)
                => Set(Table("location_id, location_name, deleted_flag, modified_by, name", new object[] { locationID, "2층 창고", false, 5, "관리자" }));

            public int InsertLocation(Location location, ILoginUser loginUser)
            {
                // Logging loginUser.AppUserID shows that the service hands the login user through
                // to the DAL.
                Calls.Add($"InsertLocation {location.LocationName} {loginUser.AppUserID}");
                return 21;
            }

            public int UpdateLocation(Location location, ILoginUser loginUser)
            {
                Calls.Add($"UpdateLocation {location.LocationID} {location.LocationName}");
                return location.LocationID;
            }

            public DataSet GetLocations(string locationName, bool chkDelete) => throw new NotSupportedException();
            public void DeleteLocation(int locationID, int appUserID) => throw new NotSupportedException();
        }

        private class NoticsDALDouble : INoticsDAL
        {
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// Only this search and the three writes log. The by-ID read leaves no line, so it does
            /// not appear in the expected sequence.
            /// </summary>
            public DataSet GetNotics(string searchText)
            {
                Calls.Add($"GetNotics {searchText}");
                return Set(Table("notics_id, notics_title, notics_body, notics_date, modified_by", new object[] { 2, "휴무 안내", "<p>5일 휴무</p>", new DateTime(2024, 5, 1), 5 }));
            }

            /// <summary>
            /// Adds modified_date to the list columns. The modified_by value 5 is what the service
            /// turns into ModifiUser through GetUserByID.
            /// </summary>
            public DataSet GetNoticsByID(int noticsID)
                => Set(Table("notics_id, notics_title, notics_body, notics_date, modified_by, modified_date",
                             new object[] { noticsID, "휴무 안내", "<p>5일 휴무</p>", new DateTime(2024, 5, 1), 5, new DateTime(2024, 5, 2) }));

            public int InsertNotics(DateTime? noticsDate, string noticsTitle, string noticsBody, int appUserID)
            {
                // The date is logged as yyyy-MM-dd, so the test checks the passed date without its
                // time part. The returned 3 must end up in the notice's NoticsID.
                Calls.Add($"InsertNotics {noticsDate:yyyy-MM-dd} {noticsTitle} {appUserID}");
                return 3;
            }

            public void UpdateNotics(int noticsID, DateTime? noticsDate, string noticsTitle, string noticsBody, int appUserID)
                => Calls.Add($"UpdateNotics {noticsID} {noticsTitle} {noticsBody}");

            public void DeleteNotics(int noticsID, int appUserID) => Calls.Add($"DeleteNotics {noticsID}");
        }

        private class WeeklyWorkReportDALDouble : IWeeklyWorkReportDAL
        {
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// Mirrors the notice double: one logged search returning one row, and an unlogged
            /// by-ID read.
            /// </summary>
            public DataSet GetWeeklyWorkReport(string searchText)
            {
                Calls.Add($"GetWeeklyWorkReport {searchText}");
                return Set(Table("weekly_work_report_id, weekly_work_report_title, weekly_work_report_body, weekly_work_report_date, modified_by",
                                 new object[] { 8, "19주차 영업", "<p>납품 3건</p>", new DateTime(2024, 5, 10), 5 }));
            }

            public DataSet GetWeeklyWorkReportByID(int reportID)
                => Set(Table("weekly_work_report_id, weekly_work_report_title, weekly_work_report_body, weekly_work_report_date, modified_by, modified_date",
                             new object[] { reportID, "19주차 영업", "<p>납품 3건</p>", new DateTime(2024, 5, 10), 5, new DateTime(2024, 5, 11) }));

            public int InsertWeeklyWorkReport(DateTime? weeklyWorkReportDate, string weeklyWorkReportTitle, string weeklyWorkReportBody, int appUserID)
            {
                Calls.Add($"InsertWeeklyWorkReport {weeklyWorkReportDate:yyyy-MM-dd} {weeklyWorkReportTitle} {appUserID}");
                return 9;
            }

            public void UpdateWeeklyWorkReport(int weeklyWorkReportID, DateTime? weeklyWorkReportDate, string weeklyWorkReportTitle, string weeklyWorkReportBody, int appUserID)
                => Calls.Add($"UpdateWeeklyWorkReport {weeklyWorkReportID} {weeklyWorkReportTitle} {weeklyWorkReportBody}");

            /// <summary>
            /// Unlike DeleteNotics, this logs the user ID as well, so the test checks that the
            /// login user's ID reaches the delete.
            /// </summary>
            public void DeleteWeeklyWorkReport(int weeklyWorkReportID, int appUserID) => Calls.Add($"DeleteWeeklyWorkReport {weeklyWorkReportID} {appUserID}");
        }

        /// <summary>Every code list holds one code, id 1, named after its code type.</summary>
        private static readonly ICodeDAL Codes = new CodeDALDouble(type => new[] { new object[] { 1, type } });

        /// <summary>
        /// Builds a CustomerService whose six code lists all read from the shared Codes double, so
        /// each list offers the single code with ID 1.
        /// </summary>
        private static CustomerService NewCustomerService(ICustomerDAL dal)
            => new CustomerService(dal, new CustomerTypeCodes(Codes), new DeliveryModeCodes(Codes), new ContactPointTypeCodes(Codes),
                                   new PaymentTermsCodes(Codes), new PaymentMethodCodes(Codes), new InvoiceeTypeCodes(Codes));
        #endregion

        /// <summary>
        /// Updating a customer first writes the customer, then walks its contacts in list order. A
        /// stored contact marked Delete is deleted by its contact ID, an unmarked stored contact is
        /// still updated, and a contact marked Insert is inserted under the customer's ID 7.
        /// </summary>
        [Fact]
        public void ACustomerIsSavedWithItsNewContactInsertedAndItsRemovedContactDeleted()
        {
            var dal = new CustomerDALDouble();
            var customer = new Customer { CustomerID = 7, CustomerName = "Kim Label" };
            customer.CustomerContactor.Add(new CustomerContact { CustomerContactorID = 71, ContactorName = "Lee" });
            customer.CustomerContactor.Add(new CustomerContact { CustomerContactorID = 72, ContactorName = "Cho" });
            // As CustomerDetailsViewModel marks them: a stored row to delete, a new row to insert.
            customer.CustomerContactor[0].Action = ListAction.Delete;
            // This contact has no CustomerContactorID, so its insert is keyed by the customer's
            // ID, which is why the log shows 7.
            customer.CustomerContactor.Add(new CustomerContact { ContactorName = "Han", Action = ListAction.Insert });

            NewCustomerService(dal).UpdateCustomer(customer, new LoginUserDouble(5));

            Assert.Equal(new[] { "UpdateCustomer 7 Kim Label", "DeleteCustomerToContactor 71", "UpdateCustomerToContactor 72 Cho",
                                 "InsertCustomerToContactor 7 Han" }, dal.Calls);
        }

        /// <summary>
        /// Inserting a customer first takes an account from GenerateCustomerAccount, then inserts
        /// the customer with the type ID 1 and user ID 5. It writes the account and the returned ID
        /// 7 back onto the customer, and only then inserts the contacts under ID 7.
        /// </summary>
        [Fact]
        public void ANewCustomerGetsAGeneratedAccountAndEachOfItsContactsIsInsertedUnderItsNewID()
        {
            var dal = new CustomerDALDouble();
            var service = NewCustomerService(dal);
            var customerType = new CustomerTypeCodes(Codes).ListOfCodes[0];
            var customer = new Customer { CustomerName = "Kim Label", CustomerType = customerType };
            customer.CustomerContactor.Add(new CustomerContact { ContactorName = "Han", Action = ListAction.Insert });
            // Left at the default Normal, yet still inserted: for a new customer the unmarked
            // contact goes in just like the one marked Insert.
            customer.CustomerContactor.Add(new CustomerContact { ContactorName = "Yoo" });

            // InsertCustomer returns the same ID that it stores on the customer.
            Assert.Equal(7, service.InsertCustomer(customer, new LoginUserDouble(5)));

            Assert.Equal(("C0001", 7), (customer.CustomerAccount, customer.CustomerID));
            Assert.Equal(new[] { "InsertCustomer C0001 Kim Label 1 5", "InsertCustomerToContactor 7 Han", "InsertCustomerToContactor 7 Yoo" }, dal.Calls);
        }

        /// <summary>
        /// The lookup passes page number, page size and search text straight to the DAL and maps
        /// the first table to customers. It copies the second table's total 40 and filtered 11 into
        /// the ref arguments.
        /// </summary>
        [Fact]
        public void TheCustomerLookupPagesBySearchTextAndReportsTheRowCounts()
        {
            var dal = new CustomerDALDouble();
            uint total = 0, filtered = 0;

            var page = NewCustomerService(dal).GetEntitesBySearchText(2, 10, "Kim", ref total, ref filtered);

            Assert.Equal("GetCustomersBySearchText 2 10 Kim", dal.Calls.Single());
            // The double's row gives no phone value, and the service maps it to an empty string
            // rather than null.
            Assert.Equal((3, "Kim Label", ""), page.Select(c => (c.CustomerID, c.CustomerName, c.Phone)).Single());
            Assert.Equal((40u, 11u), (total, filtered));
        }

        /// <summary>
        /// The same contact walk as for customers, with the delete on the second contact. The
        /// first, unmarked, is updated, the second is deleted, and the new one is inserted under
        /// vendor ID 4 with its phone. The vendor update itself carries the bank name, depositor
        /// and account.
        /// </summary>
        [Fact]
        public void AVendorIsSavedWithItsNewContactInsertedAndItsRemovedContactDeleted()
        {
            var dal = new VendorDALDouble();
            var vendor = new Vendor { VendorID = 4, VendorName = "Park Paper", BankName = "Bank", Depositor = "Park", BankAccount = "100-2" };
            vendor.VendorContactor.Add(new VendorContact { VendorContactorID = 41, ContactorName = "Lee" });
            vendor.VendorContactor.Add(new VendorContact { VendorContactorID = 42, ContactorName = "Cho" });
            // As VendorDetailsViewModel marks them.
            vendor.VendorContactor[1].Action = ListAction.Delete;
            vendor.VendorContactor.Add(new VendorContact { ContactorName = "Han", Phone = "010-1", Action = ListAction.Insert });

            new VendorService(dal, new ContactPointTypeCodes(Codes), new PaymentTermsCodes(Codes), new PaymentMethodCodes(Codes))
                .UpdateVendor(vendor, new LoginUserDouble(5));

            Assert.Equal(new[] { "UpdateVendor 4 Park Paper Bank Park 100-2", "UpdateVendorToContactor 41 Lee", "DeleteVendorToContactor 42",
                                 "InsertVendorToContactor 4 Han 010-1" }, dal.Calls);
        }

        [Fact]
        public void TheVendorLookupPagesBySearchTextAndReportsTheRowCounts()
        {
            var dal = new VendorDALDouble();
            uint total = 0, filtered = 0;

            // Page 1 of 20 rows; the counts 12 and 1 come from the double's second table.
            var page = new VendorService(dal, new ContactPointTypeCodes(Codes), new PaymentTermsCodes(Codes), new PaymentMethodCodes(Codes))
                .GetEntitesBySearchText(1, 20, "Park", ref total, ref filtered);

            Assert.Equal("GetVendorsBySearchText 1 20 Park", dal.Calls.Single());
            Assert.Equal((4, "Park Paper"), page.Select(v => (v.VendorID, v.VendorName)).Single());
            Assert.Equal((12u, 1u), (total, filtered));
        }

        /// <summary>
        /// Reading a location fills its name and last editor from one row. Insert returns the DAL's
        /// new ID, and update returns the location's own ID.
        /// </summary>
        [Fact]
        public void ALocationIsShownWithItsLastEditorAndSavedAsNewOrChanged()
        {
            var dal = new LocationDALDouble();
            var service = new LocationService(dal);

            var shown = service.GetLocationByID(20);
            // ModifiedBy is built from the row's modified_by 5 and name columns, not from an app
            // user service.
            Assert.Equal((20, "2층 창고", 5, "관리자"), (shown.LocationID, shown.LocationName, shown.ModifiedBy.AppUserID, shown.ModifiedBy.Name));

            // The new ID 21 is the double's answer, and the log shows the login user's ID 5.
            Assert.Equal(21, service.InsertLocation(new Location { LocationName = "3층 창고" }, new LoginUserDouble(5)));
            shown.LocationName = "2층 자재 창고";
            // The update returns 20 because the double hands back the location's own ID.
            Assert.Equal(20, service.UpdateLocation(shown, new LoginUserDouble(5)));
            Assert.Equal(new[] { "InsertLocation 3층 창고 5", "UpdateLocation 20 2층 자재 창고" }, dal.Calls);
        }

        [Fact]
        public void NoticesAreListedBySearchTextAddedChangedAndDeleted()
        {
            var dal = new NoticsDALDouble();
            var service = new NoticsService(dal, new AppUserServiceDouble());
            var user = new LoginUserDouble(5);

            // The search text reaches the DAL unchanged, and the single row becomes one notice
            // with ID 2, its title and date.
            var listed = service.GetNotics("휴무").Single();
            Assert.Equal((2, "휴무 안내", new DateTime(2024, 5, 1)), (listed.NoticsID, listed.NoticsTitle, listed.NoticsDateTime));

            var added = new Notics { NoticsDateTime = new DateTime(2024, 6, 3), NoticsTitle = "점검", NoticsBody = "<p>서버 점검</p>" };
            // AddNotics returns the DAL's new ID 3 and also stores it on the notice object it was
            // given.
            Assert.Equal(3, service.AddNotics(added, user));
            Assert.Equal(3, added.NoticsID);

            var opened = service.GetNoticsByID(2);
            // The name "user5" can only come from GetUserByID(5) on the app user double, fed by
            // the row's modified_by.
            Assert.Equal(("<p>5일 휴무</p>", "user5"), (opened.NoticsBody, opened.ModifiUser.Name));
            opened.NoticsBody = "<p>6일 휴무</p>";
            // The update sends the opened notice's ID and title unchanged, together with the
            // edited body.
            service.UpdateNotics(opened, user);
            service.DeleteNotics(2, user);

            // The by-ID read is not logged, so the log holds only the search and the three writes,
            // in call order.
            Assert.Equal(new[] { "GetNotics 휴무", "InsertNotics 2024-06-03 점검 5", "UpdateNotics 2 휴무 안내 <p>6일 휴무</p>", "DeleteNotics 2" }, dal.Calls);
        }

        [Fact]
        public void WeeklyWorkReportsAreListedBySearchTextAddedChangedAndDeleted()
        {
            var dal = new WeeklyWorkReportDALDouble();
            var service = new WeeklyWorkReportService(dal, new AppUserServiceDouble());
            var user = new LoginUserDouble(5);

            // Same flow as the notice test, over the weekly report service and its double.
            var listed = service.GetWeeklyWorkReports("영업").Single();
            Assert.Equal((8, "19주차 영업", new DateTime(2024, 5, 10)), (listed.WeeklyWorkReportID, listed.WeeklyWorkReportTitle, listed.WeeklyWorkReportDateTime));

            var added = new WeeklyWorkReport { WeeklyWorkReportDateTime = new DateTime(2024, 5, 17), WeeklyWorkReportTitle = "20주차 영업" };
            Assert.Equal(9, service.AddWeeklyWorkReport(added, user));
            // The returned ID 9 is also written onto the report object.
            Assert.Equal(9, added.WeeklyWorkReportID);

            var opened = service.GetWeeklyWorkReportByID(8);
            // As for notices, the editor's name is resolved from modified_by 5 through the app
            // user double.
            Assert.Equal("user5", opened.ModifiUser.Name);
            opened.WeeklyWorkReportBody = "<p>납품 4건</p>";
            service.UpdateWeeklyWorkReport(opened, user);
            service.DeleteWeeklyWorkReport(8, user);

            // The delete line ends with user 5, which proves that the login user's ID is passed to
            // DeleteWeeklyWorkReport.
            Assert.Equal(new[] { "GetWeeklyWorkReport 영업", "InsertWeeklyWorkReport 2024-05-17 20주차 영업 5",
                                 "UpdateWeeklyWorkReport 8 19주차 영업 <p>납품 4건</p>", "DeleteWeeklyWorkReport 8 5" }, dal.Calls);
        }
    }
}
