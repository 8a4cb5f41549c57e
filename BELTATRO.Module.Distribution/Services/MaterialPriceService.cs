/*
 * Maps material price rows into MaterialPrice objects and saves a user's edited list back. Each
 * row is keyed by material, backsheet and adhesive type codes and a currency. SaveMaterialPrice
 * goes through the edited list in one transaction, choosing insert, update or delete for each item
 * from its Action flag and, for edits, from whether the apply date differs from the list as first
 * loaded. GetMaterialPricesByFilter reads a DataSet holding one page of rows and a row of counts,
 * and resolves type and currency IDs against the lookup lists given to the constructor.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Classes;
using System.Data;
using BELTATRO.Core.Production.Models;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    public class MaterialPriceService : ServiceBase, IMaterialPriceService
    {
        /// <summary>
        /// Both fields are static, so each new instance replaces the data-access object and user
        /// service for all instances of this class.
        /// </summary>
        private static IMaterialPriceDAL _materialPriceDAL;
        private static IAppUserService _appUserService;

        /// <summary>
        /// These lookup lists are used only while reading rows, to turn stored IDs back into Code
        /// and Currency objects.
        /// </summary>
        private MaterialTypeCodes _materialTypeCodes;
        private BackSheetTypeCodes _backSheetTypeCodes;
        private AdhesiveTypeCodes _adhesiveTypeCodes;
        private Currencies _currencies;

        public MaterialPriceService(IMaterialPriceDAL materialPriceDAL,
                                    IAppUserService appUserService,
                                    MaterialTypeCodes materialTypeCodes,
                                    BackSheetTypeCodes backSheetTypeCodes,
                                    AdhesiveTypeCodes adhesiveTypeCodes,
                                    Currencies currencies)
        {
            _materialPriceDAL = materialPriceDAL;
            _appUserService = appUserService;
            _materialTypeCodes = materialTypeCodes;
            _backSheetTypeCodes = backSheetTypeCodes;
            _adhesiveTypeCodes = adhesiveTypeCodes;
            _currencies = currencies;
        }

        public void SaveMaterialPrice(ObservableCollection<MaterialPrice> materialPrices,
                                    ObservableCollection<MaterialPrice> beginningMaterialPrice,
                                       ILoginUser loginUser)
        {
            // If any DAL call throws, Complete is skipped and disposing the scope rolls back every
            // change made so far in this save. Items with any other Action value are skipped.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                foreach (MaterialPrice mp in materialPrices)
                {
                    if (mp.Action == ListAction.Insert)
                    {
                        _materialPriceDAL.InsertMaterialPrice(mp, loginUser);
                    }
                    else if (mp.Action == ListAction.Modify)
                    {
                        // Finds the loaded copy of this price by ID so its original apply date can
                        // be compared.
                        var priceDate = beginningMaterialPrice.ToList().Find(c => c.MaterialPriceID == mp.MaterialPriceID);
                        // An unchanged date updates the row in place. For example, if an edit
                        // moves the apply date forward one day, the edit is inserted as a new row
                        // and the row under the old date is neither updated nor removed here.
                        if (priceDate.ApplyDate == mp.ApplyDate)
                        {
                            _materialPriceDAL.UpdateMaterialPrice(mp, loginUser);
                        }
                        else
                        {

                            _materialPriceDAL.InsertMaterialPrice(mp, loginUser);
                        }
                    }
                    else if (mp.Action == ListAction.Delete)
                    {
                        // A delete uses only the item's ID; its other values are ignored.
                        _materialPriceDAL.DeleteMaterialPrice(mp.MaterialPriceID);
                    }
                }
                transactionScope.Complete();
            }

        }
        /// <summary>
        /// Removes one price straight through the DAL, outside the transaction scope that
        /// SaveMaterialPrice opens.
        /// </summary>
        public void DeleteMaterialPrice(int materialPriceID)
        {
            _materialPriceDAL.DeleteMaterialPrice(materialPriceID);
        }

        public ObservableCollection<MaterialPrice> GetMaterialPricesByFilter(uint pageNumber, uint pageRowCount,
                                                                              Code materialType, Code backSheetType, Code adhesiveType,
                                                                              Currency currency, DateTime applyDate,
                                                                              bool visibleHistory,
                                                                              bool? sortMaterialType, bool? sortBackSheetType, bool? sortAdhesiveType,
                                                                              bool? sortCurrency, bool? sortPrice, bool? sortDefaultPrice,
                                                                              ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<MaterialPrice> toReturn = new ObservableCollection<MaterialPrice>();

            // Both count arguments pass through to the DAL by ref. They are overwritten below only
            // when a count table comes back.
            DataSet ds = _materialPriceDAL.GetMaterialPricesByFilter(pageNumber, pageRowCount,
                                                                      materialType, backSheetType, adhesiveType,
                                                                      currency, applyDate,
                                                                      visibleHistory,
                                                                      sortMaterialType, sortBackSheetType, sortAdhesiveType,
                                                                      sortCurrency, sortPrice, sortDefaultPrice, ref numberOfTotalRows, ref numberOfFilteredRows);


            // A page needs both the row table and the count table.
            if (ds.Tables.Count > 1)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    MaterialPrice materialPrice = new MaterialPrice();
                    materialPrice.MaterialPriceID = dr.Field<Int32>("material_price_id");
                    // Each type is matched by CodeID in its own list. An ID missing from that list
                    // leaves the property null rather than throwing.
                    materialPrice.MaterialType = _materialTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<Int32>("material_type_id"));
                    materialPrice.BackSheetType = _backSheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<Int32>("backsheet_type_id"));
                    materialPrice.AdhesiveType = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<Int32>("adhesive_type_id"));
                    materialPrice.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<Int32>("currency_id"));
                    // getDouble receives the raw column value, not a typed Field read.
                    materialPrice.Price = getDouble(dr["price"]);
                    materialPrice.DefaultPrice = getDouble(dr["default_price"]);
                    // Field<DateTime> needs a non-null apply_date, because a DBNull value throws
                    // an exception here.
                    materialPrice.ApplyDate = dr.Field<DateTime>("apply_date");
                    

                    toReturn.Add(materialPrice);
                }

                // Only the first row of the count table is read, and both Int32 counts are cast to
                // uint.
                DataRow drr = ds.Tables[1].Rows[0];

                numberOfTotalRows = (uint) drr.Field<Int32>("total_row_count");
                numberOfFilteredRows = (uint) drr.Field<Int32>("filtered_row_count");
            }
            return toReturn;

        }
    }
}
