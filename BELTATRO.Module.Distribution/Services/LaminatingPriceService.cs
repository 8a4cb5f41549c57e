/*
 * Turns laminating price rows from the data layer into LaminatingPrice objects and writes a user's
 * edited list back. SaveLaminatingPrice goes through the edited list in one transaction, choosing
 * insert, update or delete for each item from its Action flag and, for edits, from a comparison
 * with the list as first loaded. GetLaminatingPricesByFilter reads a DataSet holding one page of
 * rows and a row of counts. The Currencies list passed to the constructor turns stored currency
 * IDs into Currency objects.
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
    public class LaminatingPriceService : ServiceBase, ILaminatingPriceService
    {
        /// <summary>
        /// Both service fields are static, so each new instance replaces the data-access object and
        /// user service for every instance of the class, not only for itself.
        /// </summary>
        private static ILaminatingPriceDAL _laminatingPriceDAL;
        private static IAppUserService _appUserService;

        private Currencies _currencies;

        public LaminatingPriceService(ILaminatingPriceDAL laminatingPriceDAL,
                                        IAppUserService appUserService,
                                        Currencies currencies)
        {
            _laminatingPriceDAL = laminatingPriceDAL;
            _appUserService = appUserService;
            _currencies = currencies;
        }

        public void SaveLaminatingPrice(ObservableCollection<LaminatingPrice> laminatingPrices,
                                        ObservableCollection<LaminatingPrice> beginningLaminatingPrices,
                                        ILoginUser loginUser)
        {
            // All changes share one ambient transaction: if any DAL call throws, Complete is never
            // reached and disposing the scope rolls back the inserts, updates and deletes already
            // made.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // Items whose Action is not Insert, Modify or Delete are left untouched.
                foreach (LaminatingPrice lp in laminatingPrices)
                {
                    if (lp.Action == ListAction.Insert)
                    {
                        _laminatingPriceDAL.InsertLaminatingPrice(lp, loginUser);
                    }
                    else if (lp.Action == ListAction.Modify)
                    {
                        // Finds the same price in the list as first loaded, matched by ID, to tell
                        // whether its apply date was edited.
                        var priceDate = beginningLaminatingPrices.ToList().Find(c => c.LaminatingPriceID == lp.LaminatingPriceID);
                        // An unchanged apply date means an in-place update. A changed date is
                        // saved as a new row instead, so moving a price to a later date adds a row
                        // and the service neither updates nor removes the row under the old date.
                        if (priceDate.ApplyDate == lp.ApplyDate)
                        {
                            _laminatingPriceDAL.UpdateLaminatingPrice(lp, loginUser);
                        }
                        else
                        {
                            _laminatingPriceDAL.InsertLaminatingPrice(lp, loginUser);
                        }
                    }
                    else if (lp.Action == ListAction.Delete)
                    {
                        _laminatingPriceDAL.DeleteLaminatingPrice(lp.LaminatingPriceID);
                    }
                }
                transactionScope.Complete();
            }
        }
        public void DeleteLaminatingPrice(int laminatingPriceID)
        {
        }

        public ObservableCollection<LaminatingPrice> GetLaminatingPricesByFilter(uint pageNumber, uint pageRowCount,
                                                                              DateTime applyDate, Currency currency,
                                                                              bool visibleRecord,
                                                                              bool? sortApplyDate, bool? SortCurrency, bool? sortBasePrice, bool? sortMaterialPrice,
                                                                              ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            ObservableCollection<LaminatingPrice> toReturn = new ObservableCollection<LaminatingPrice>();

            DataSet ds = _laminatingPriceDAL.GetLaminatingPricesByFilter(pageNumber, pageRowCount,
                                                                      applyDate, currency,
                                                                      visibleRecord,
                                                                      sortApplyDate, SortCurrency, sortBasePrice, sortMaterialPrice, ref numberOfTotalRows, ref numberOfFilteredRows);


            // Needs the row table at index 0 and the count table at index 1. With fewer tables an
            // empty collection is returned, and both counts stay as the DAL call left them.
            if (ds.Tables.Count > 1)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    LaminatingPrice laminatingPrice = new LaminatingPrice();
                    laminatingPrice.LaminatingPriceID = dr.Field<Int32>("laminating_price_id");
                    // List.Find returns null when no currency has this currency_id, which leaves
                    // Currency null.
                    laminatingPrice.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<Int32>("currency_id"));
                    laminatingPrice.BasePrice = getDouble(dr["base_price"]);
                    laminatingPrice.MaterialPrice = getDouble(dr["material_price"]);
                    laminatingPrice.ApplyDate = dr.Field<DateTime>("apply_date");

                    toReturn.Add(laminatingPrice);
                }

                // Only the first row of the count table is read. Both counts are stored as Int32
                // and cast to uint.
                DataRow drr = ds.Tables[1].Rows[0];

                numberOfTotalRows = (uint)drr.Field<Int32>("total_row_count");
                numberOfFilteredRows = (uint)drr.Field<Int32>("filtered_row_count");
            }
            return toReturn;

        }
    }
}
