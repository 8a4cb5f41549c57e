/*
 * Loads wood patterns page by page through IWoodPatternDAL, and also saves, deletes and checks
 * them for duplicate codes. GetWoodPatternsBySearchText first rebuilds Product objects from a
 * separate result table, so each pattern can be joined to its product by product_id. Product type
 * and unit codes come from the injected code lists. SaveWoodPattern sends a batch of added and
 * updated patterns inside one TransactionScope. GetEntitesBySearchText runs the same DAL query but
 * maps only a summary of each pattern and the page counts.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    public class WoodPatternService : IWoodPatternService
    {
        private IWoodPatternDAL _woodPatternDAL;

        /// <summary>
        /// Code lists and organizational units searched by ID while mapping product and user rows.
        /// </summary>
        private ProductType1Codes _productType1Codes;
        private ProductType2Codes _productType2Codes;
        private UOMCodes _uomCodes;
        private OrganizationalUnits _organizationalUnits;

        public event PropertyChangedEventHandler PropertyChanged;

        public WoodPatternService(IWoodPatternDAL woodPatternDAL, ProductType1Codes productType1Codes, ProductType2Codes productType2Codes, UOMCodes uomCodes, OrganizationalUnits organizationalUnits)
        {
            this._woodPatternDAL = woodPatternDAL;

            this._productType1Codes = productType1Codes;
            this._productType2Codes = productType2Codes;
            this._uomCodes = uomCodes;
            this._organizationalUnits = organizationalUnits;
        }

        // 조건에 알맞는 Wood Pattern 조회
        public ObservableCollection<WoodPattern> GetWoodPatternsBySearchText(string searchText, uint pageNumber, uint pageRowCount, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<WoodPattern> wpList = new ObservableCollection<WoodPattern>();
            ObservableCollection<AppUser> appUserList = new ObservableCollection<AppUser>();
            ObservableCollection<Product> productList = new ObservableCollection<Product>();

            // Expects four tables by position: 0 patterns, 1 counts, 2 users, 3 products. There is
            // no Tables.Count check, so a data set with fewer tables, or an empty table 1, throws.
            DataSet ds = _woodPatternDAL.GetWoodPatternsBySearchText(searchText, pageNumber, pageRowCount);

            // Products are mapped before patterns because each pattern picks its Product from this
            // list.
            DataTable dtProduct = ds.Tables[3];

            foreach (DataRow dr in dtProduct.Rows)
            {
                // product_type1_id and uom_id are read as non-nullable int, so DBNull there
                // throws. product_type2_id may be null, and then no code in the list matches it.
                productList.Add(new Product
                {
                    ProductID = dr.Field<int>("product_id"),
                    ProductNumber = dr.Field<string>("product_number"),
                    ProductName = dr.Field<string>("product_name"),
                    ProductType1 = _productType1Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("product_type1_id")),
                    ProductType2 = _productType2Codes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("product_type2_id")),
                    ProductDescription = dr.Field<string>("product_description"),
                    UnitDecimalPoint = dr.Field<int>("unit_decimal_point"),
                    UOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("uom_id")),
                    InventoryControlled = dr.Field<bool>("inventory_controlled")
                });
            }

            DataTable dtAppUser = ds.Tables[2];

            foreach (DataRow dr in dtAppUser.Rows)
            {
                appUserList.Add(new AppUser
                {
                    AppUserID = dr.Field<int>("app_user_id"),
                    UserAccount = dr.Field<string>("user_account"),
                    Name = dr.Field<string>("name"),
                    Email = dr.Field<string>("email"),
                    EmployeeNumber = dr.Field<string>("employee_number"),
                    OrganizationalUnit = _organizationalUnits.ListOfOrganizationalUnits.ToList().Find(ou => ou.OrganizationalUnitID == dr.Field<int?>("organizational_unit_id")),
                    DeletedFlag = dr.Field<bool>("deleted_flag")
                });
            }

            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // Product is found by matching product_id against the list built above, so a null
                // or unmatched product_id leaves Product null. Purchase and disposed dates may be
                // null, while created and modified dates must be present.
                wpList.Add(new WoodPattern
                {
                    WoodPatternID = dr.Field<int>("wood_pattern_id"),
                    WoodPatternCode = dr.Field<string>("wood_pattern_code"),
                    WoodPatternDescription = dr.Field<string>("wood_pattern_description"),
                    Product = productList.ToList().Find(prd => prd.ProductID == dr.Field<int?>("product_id")),
                    PurchaseDate = dr.Field<DateTime?>("purchase_date"),
                    DisposedDate = dr.Field<DateTime?>("disposed_date"),
                    CreatedDate = dr.Field<DateTime>("created_date"),
                    ModifiedDate = dr.Field<DateTime>("modified_date")
                });
            }

            dt = ds.Tables[1];
            DataRow drTotal = dt.Rows[0];

            // Cast from int to uint into the caller's ref arguments.
            numberOfTotalRows = (uint)drTotal.Field<int>("total_row_count");
            numberOfFilteredRows = (uint)drTotal.Field<int>("filtered_row_count");

            return wpList;
        }

        // Wood Pattern 삭제
        public int DeleteWoodPattern(WoodPattern woodPattern)
        {
            // Only WoodPatternID is sent to the DAL, and its int result is returned unchanged.
            int result = _woodPatternDAL.DeleteWoodPattern(woodPattern.WoodPatternID);

            return result;
        }

        /// <summary>
        /// Sends both the pattern's ID and its code to the DAL, and returns the DAL's answer as is.
        /// </summary>
        public bool ChkWoodPatternForDuplication(WoodPattern woodPattern)
        {
            // Code로 중복 검사 
            bool isDuplicated = _woodPatternDAL.ChkWoodPatternForDuplication(woodPattern.WoodPatternID, woodPattern.WoodPatternCode);

            return isDuplicated;
        }

        /// <summary>
        /// Only Add and Update entries are written. Entries with any other Action are skipped, so
        /// deletions go through DeleteWoodPattern instead.
        /// </summary>
        public void SaveWoodPattern(ObservableCollection<WoodPattern> entityList, ILoginUser loginUser)
        {
            using (TransactionScope txs = new TransactionScope())
            {
                foreach (WoodPattern wP in entityList)
                {
                    if (wP.Action == ListAction.Add)
                    {
                        int result = _woodPatternDAL.InsertWoodPattern(wP, loginUser.AppUserID);

                        // A zero result leaves WoodPatternID as it was. Any other value is taken
                        // as the new ID; e.g. 42 sets WoodPatternID to 42 on the caller's object.
                        if (result != 0)
                            wP.WoodPatternID = result;
                    }
                    else if (wP.Action == ListAction.Update)
                    {
                        _woodPatternDAL.UpdateWoodPattern(wP, loginUser.AppUserID);
                    }
                }

                // Runs after every entry has been written, so a failing write leaves Complete
                // uncalled and the scope rolls back on disposal.
                txs.Complete();
            }
        }

        #region 검색(MainView)
        /// <summary>
        /// Makes the same DAL call as GetWoodPatternsBySearchText, but ignores tables 2 and 3. Each
        /// pattern carries only its ID, code, description and modified date. With fewer than two
        /// tables, the list is empty and the ref counts stay unchanged.
        /// </summary>
        public ObservableCollection<WoodPattern> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<WoodPattern> wpList = new ObservableCollection<WoodPattern>();
            DataSet ds = _woodPatternDAL.GetWoodPatternsBySearchText(searchText, pageNumber, pageRowCount);

            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    wpList.Add(new WoodPattern
                    {
                        WoodPatternID = dr.Field<int>("wood_pattern_id"),
                        WoodPatternCode = dr.Field<string>("wood_pattern_code"),
                        WoodPatternDescription = dr.Field<string>("wood_pattern_description"),
                        ModifiedDate = dr.Field<DateTime>("modified_date")
                    });
                }
            }

            if (ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[1];
                DataRow dr = dt.Rows[0];
                numberOfTotalRows = (uint)dr.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)dr.Field<int>("filtered_row_count");
            }

            return wpList;
        }
        #endregion
    }
}
