/*
 * Maps vendor rows from IVendorDAL data sets into Vendor models and writes vendor changes back
 * through the same DAL. Read methods take result tables by position. They turn payment-term,
 * payment-method and contact-point-type IDs into code objects by searching the injected code
 * lists. InsertVendor and UpdateVendor wrap the vendor write and its contact writes in one
 * TransactionScope, so both are completed together, and the ID returned by the insert becomes the
 * key for the new vendor's contacts. The DAL sits in a static field, so every instance shares it
 * and the most recent constructor sets it.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    public class VendorService : IVendorService, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so the DAL passed to the latest VendorService constructor is the one every
        /// instance uses from then on, including instances built earlier.
        /// </summary>
        private static IVendorDAL vendorDAL;

        /// <summary>
        /// Code lists searched by CodeID to turn stored IDs into code objects on read; writes send
        /// back only the CodeID of the chosen object, or null when none is set.
        /// </summary>
        private ContactPointTypeCodes _contactPointTypeCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;

        public event PropertyChangedEventHandler PropertyChanged;

        public VendorService(IVendorDAL _vendorDAL, ContactPointTypeCodes contactPointTypeCodes, PaymentTermsCodes paymentTermsCodes, PaymentMethodCodes paymentMethodCodes)
        {
            _contactPointTypeCodes = contactPointTypeCodes;
            _paymentTermsCodes = paymentTermsCodes;
            _paymentMethodCodes = paymentMethodCodes;

            vendorDAL = _vendorDAL;
        }

        #region 조회
        /// <summary>
        /// Returns one Vendor per row of the first result table, or an empty collection when the
        /// DAL returns no tables; searchText and chkDelete are passed through unchanged, so all
        /// filtering happens in the DAL.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Vendor> GetVendors(string searchText, bool chkDelete)
        {
            System.Collections.ObjectModel.ObservableCollection<Vendor> lists = new System.Collections.ObjectModel.ObservableCollection<Vendor>();
            DataSet ds = vendorDAL.GetVendors(searchText, chkDelete);
            if ((ds.Tables.Count > 0))
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Field<string> yields null for a DBNull column, while Field<int> and
                    // Field<bool> throw on DBNull, so vendor_id and deleted_flag must always hold
                    // values. For the code lookups, Find returns null when no code's CodeID equals
                    // the stored ID, e.g. payment_terms_id 7 with no code 7 in the list leaves
                    // PaymentTerms null.
                    lists.Add(new Vendor
                    {
                        VendorID = dr.Field<int>("vendor_id"),
                        VendorAccount = dr.Field<string>("vendor_account"),
                        VendorName = dr.Field<string>("vendor_name"),
                        VendorDescription = dr.Field<string>("vendor_description"),
                        PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_terms_id")),
                        PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_method_id")),
                        BussinessNumber = dr.Field<string>("bussiness_number"),
                        MinorBusinessIdentificationNumber = dr.Field<string>("minor_business_identification_number"),
                        BussinessCondition = dr.Field<string>("bussiness_condition"),
                        BussinessType = dr.Field<string>("bussiness_type"),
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
                        BankName = dr.Field<string>("bank_name"),
                        BankAccount = dr.Field<string>("bank_account"),
                        Depositor = dr.Field<string>("depositor"),
                        DeletedFlag = dr.Field<bool>("deleted_flag")
                    });
                }
            }

            return lists;
        }
        #endregion
        

        #region Vendor 단건 조회
        /// <summary>
        /// Builds one Vendor from up to three result tables taken by position: table 0 is the
        /// vendor row, table 1 the user who last modified it and table 2 its contacts. The result
        /// stays null unless table 0 has a row, and only the first row of table 0 is used.
        /// </summary>
        public Vendor GetVendorByID(int vendorID)
        {
            Vendor value = null;
            AppUser modifiedBy = null;

            DataSet ds = vendorDAL.GetVendorByID(vendorID);

            if ((ds.Tables.Count > 0))
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    value = new Vendor();
                    value.VendorID = dr.Field<int>("vendor_id");
                    value.VendorAccount = dr.Field<string>("vendor_account");
                    value.VendorName = dr.Field<string>("vendor_name");
                    value.VendorDescription = dr.Field<string>("vendor_description");
                    value.PaymentTerms = _paymentTermsCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_terms_id"));
                    value.PaymentMethod = _paymentMethodCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("payment_method_id"));
                    value.BussinessNumber = dr.Field<string>("bussiness_number");
                    value.MinorBusinessIdentificationNumber = dr.Field<string>("minor_business_identification_number");
                    value.BussinessCondition = dr.Field<string>("bussiness_condition");
                    value.BussinessType = dr.Field<string>("bussiness_type");
                    value.RepresentativeName = dr.Field<string>("representative_name");
                    value.Zipcode = dr.Field<string>("zipcode");
                    value.Address1 = dr.Field<string>("address1");
                    value.Address2 = dr.Field<string>("address2");
                    value.Phone = dr.Field<string>("phone");
                    value.Fax = dr.Field<string>("fax");
                    value.Email = dr.Field<string>("email");
                    value.Manager = dr.Field<string>("manager");
                    value.Position = dr.Field<string>("position");
                    value.ManagerPhone = dr.Field<string>("manager_phone");
                    value.BankName = dr.Field<string>("bank_name");
                    value.BankAccount = dr.Field<string>("bank_account");
                    value.Depositor = dr.Field<string>("depositor");
                    value.DeletedFlag = dr.Field<bool>("deleted_flag");
                }

                // Only the first row of table 1 is read, and app_user_id goes through ToString and
                // int.Parse, so that column must hold a numeric value.
                if(ds.Tables.Count > 1)
                {
                    if(ds.Tables[1].Rows.Count > 0)
                    {
                        modifiedBy = new AppUser();
                        // The AppUser is attached before its fields are filled; because the vendor
                        // holds the same object, the ID and name set below still show through
                        // value.ModifiedBy.
                        value.ModifiedBy = modifiedBy;

                        DataRow dr = ds.Tables[1].Rows[0];
                        modifiedBy.AppUserID = int.Parse(dr["app_user_id"].ToString());
                        modifiedBy.Name = dr["name"].ToString();
                    }
                }

                if (ds.Tables.Count > 2)
                {
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        DataTable dt = ds.Tables[2];
                        foreach (DataRow row in dt.Rows)
                        {
                            // Every row of table 2 becomes a contact added to the vendor's
                            // VendorContactor collection. Text columns go through ToString, so a
                            // DBNull column becomes an empty string here, not the null that
                            // Field<string> gives for table 0.
                            value.VendorContactor.Add(new VendorContact
                            {
                                VendorContactorID = Convert.ToInt32(row["contactor_id"].ToString()),
                                ContactorName = row["contactor_name"].ToString(),
                                Position = row["position"].ToString(),
                                Phone = row["contactor_phone"].ToString(),
                                Tel = row["tel"].ToString(),
                                Fax = row["fax"].ToString(),
                                ContactPointType = _contactPointTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int?>("contact_point_type_id")),
                            });
                        }
                    }
                }

                
               
            }
            return value;
        }
        #endregion


        #region Vendor 생성
        /// <summary>
        /// Returns the new vendor ID reported by the DAL and also writes it into vendor.VendorID.
        /// VendorAccount is overwritten with a freshly generated account, so any value the caller
        /// set is discarded.
        /// </summary>
        public int InsertVendor(Vendor vendor, ILoginUser loginUser)
        {
            int result;

            // Operations that enlist in the ambient transaction commit only when Complete runs. An
            // exception from any DAL call skips Complete, and the scope rolls back when disposed,
            // so the vendor and its contacts are saved together or not at all.
            using (TransactionScope txs = new TransactionScope())
            {
                // Generated inside the scope so the account number and the insert that uses it
                // belong to the same transaction.
                vendor.VendorAccount = vendorDAL.GenerateVendorAccount();

                result = vendorDAL.InsertVendor(vendor.VendorAccount, vendor.VendorName, vendor.VendorDescription, vendor.PaymentTerms?.CodeID, vendor.PaymentMethod?.CodeID, vendor.BussinessNumber, vendor.MinorBusinessIdentificationNumber, vendor.BussinessCondition, vendor.BussinessType, vendor.RepresentativeName, vendor.Zipcode, vendor.Address1, vendor.Address2, vendor.Phone, vendor.Fax, vendor.Email, vendor.Manager, vendor.Position, vendor.ManagerPhone, vendor.BankName, vendor.Depositor, vendor.BankAccount, vendor.DeletedFlag, loginUser.AppUserID);

                vendor.VendorID = result;

                // A null or empty contact list saves just the vendor. Each contact's Action is
                // ignored here: every entry is inserted under the new vendor ID.
                if (vendor.VendorContactor != null && vendor.VendorContactor.Count > 0)
                {
                    foreach (VendorContact vendorContactor in vendor.VendorContactor)
                    {
                        vendorDAL.InsertVendorToContactor(result, vendorContactor.ContactorName, vendorContactor.Position, vendorContactor.ContactPointType?.CodeID, vendorContactor.Phone, vendorContactor.Tel, vendorContactor.Fax, loginUser.AppUserID);
                    }
                }

                // Marks the scope to commit on disposal; it comes after every write so that all of
                // them must succeed first.
                txs.Complete();
            }

            return result;
        }
        #endregion


        #region Vendor 수정
        /// <summary>
        /// Rewrites every vendor column from the passed object, including VendorAccount and
        /// DeletedFlag. It then replays each contact's Action against the DAL inside the same
        /// transaction.
        /// </summary>
        public void UpdateVendor(Vendor vendor, ILoginUser loginUser)
        {
            using (TransactionScope txs = new TransactionScope())
            {
                vendorDAL.UpdateVendor(vendor.VendorID, vendor.VendorAccount, vendor.VendorName, vendor.VendorDescription, vendor.PaymentTerms?.CodeID, vendor.PaymentMethod?.CodeID, vendor.BussinessNumber, vendor.MinorBusinessIdentificationNumber, vendor.BussinessCondition, vendor.BussinessType, vendor.RepresentativeName, vendor.Zipcode, vendor.Address1, vendor.Address2, vendor.Phone, vendor.Fax, vendor.Email, vendor.Manager, vendor.Position, vendor.ManagerPhone, vendor.BankName, vendor.Depositor, vendor.BankAccount, vendor.DeletedFlag, loginUser.AppUserID);


                if (vendor.VendorContactor != null && vendor.VendorContactor.Count > 0)
                {
                    foreach (VendorContact vendorContactor in vendor.VendorContactor)
                    {
                        // Add inserts under vendor.VendorID and Delete removes by
                        // VendorContactorID. Any other Action value falls to the update branch, so
                        // every contact left in the list is written back.
                        if(vendorContactor.Action == ListAction.Add)
                        {
                            vendorDAL.InsertVendorToContactor(vendor.VendorID, vendorContactor.ContactorName, vendorContactor.Position, vendorContactor.ContactPointType?.CodeID, vendorContactor.Phone, vendorContactor.Tel, vendorContactor.Fax, loginUser.AppUserID);
                        }
                        else if(vendorContactor.Action == ListAction.Delete)
                        {
                            vendorDAL.DeleteVendorToContactor(vendorContactor.VendorContactorID);
                        }
                        else
                        {
                            vendorDAL.UpdateVendorToContactor(vendorContactor.VendorContactorID, vendorContactor.ContactorName, vendorContactor.Position, vendorContactor.ContactPointType?.CodeID, vendorContactor.Phone, vendorContactor.Tel, vendorContactor.Fax, loginUser.AppUserID);
                        }
                    }
                }

                txs.Complete();
            }
        }
        #endregion


        #region Vendor Delete(Delete Flag)
        /// <summary>
        /// A single DAL call with no transaction scope; the vendor ID and the acting user's ID are
        /// passed through unchanged.
        /// </summary>
        public void DeleteVendor(int vendorID, int appUserID)
        {
            vendorDAL.DeleteVendor(vendorID, appUserID);
        }
        #endregion

        //검색 조건에 따른 Vendor 정보들 가져오기
        public System.Collections.ObjectModel.ObservableCollection<Vendor> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // Paging happens in the DAL: pageNumber and pageRowCount go straight through. Table 0
            // holds the page's rows and table 1 holds the row counts.
            System.Collections.ObjectModel.ObservableCollection<Vendor> lists = new System.Collections.ObjectModel.ObservableCollection<Vendor>();
            DataSet ds = vendorDAL.GetVendorsBySearchText(pageNumber, pageRowCount, searchText);

            // Rows are read only when the count table is present too. With fewer than two tables,
            // the method returns an empty list and leaves both ref counts as the caller passed
            // them.
            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Unlike GetVendors, text columns use ToString, so DBNull becomes an empty
                    // string. Payment codes, account, zipcode and address fields are left unset.
                    lists.Add(new Vendor
                    {
                        VendorID = Int32.Parse(dr["vendor_id"].ToString()),
                        VendorName = dr["vendor_name"].ToString(),
                        VendorDescription = dr["vendor_description"].ToString(),
                        BussinessNumber = dr["bussiness_number"].ToString(),
                        BussinessCondition = dr["bussiness_condition"].ToString(),
                        BussinessType = dr["bussiness_type"].ToString(),
                        RepresentativeName = dr["representative_name"].ToString(),
                        Phone = dr["phone"].ToString(),
                        Fax = dr["fax"].ToString(),
                        Email = dr["email"].ToString(),
                        Manager = dr["manager"].ToString(),
                        Position = dr["position"].ToString(),
                        ManagerPhone = dr["manager_phone"].ToString(),
                        BankName = dr["bank_name"].ToString(),
                        BankAccount = dr["bank_account"].ToString(),
                        Depositor = dr["depositor"].ToString(),
                        DeletedFlag = dr.Field<bool>("deleted_flag"),
                    });
                }
            }

            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[1];
                DataRow dr = dt.Rows[0];
                // Both counts come from the first row of table 1 and are cast from int to uint;
                // e.g. total_row_count 250 and filtered_row_count 37 set the ref arguments to 250
                // and 37.
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }

            return lists;
        }
    }
}
