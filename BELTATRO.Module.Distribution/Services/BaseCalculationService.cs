/*
 * Loads and saves base calculation price rows, turning DAL DataSets into BaseCalculation objects
 * and sending edited lists back as inserts, updates and deletes. The integer ids in each row are
 * resolved against the code and currency lists injected through the constructor. Those lists
 * therefore need to hold every id the data can contain. SaveBaseCalculation compares each modified
 * item with the list as it was first loaded to choose between update and insert, and runs the
 * whole batch inside one TransactionScope. GetBaseCalculationsByFilter serves a paged, sortable
 * grid and also reports row counts. GetBaseCalculations returns a lighter set of rows for one
 * material kind, CMYK id and apply date.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Module.Distribution.Services
{
    public class BaseCalculationService : ServiceBase, IBaseCalculationService
    {
        /// <summary>
        /// Each instance keeps the data access object it was given.
        /// </summary>
        private IBaseCalculationDAL _baseCalculationDAL;
        private IAppUserService _appUserService;
        /// <summary>
        /// Lookup lists that turn the integer ids read from each row into code and currency
        /// objects. List.Find returns null when no entry has the id, so a row whose id is missing
        /// from a list gets null for that property.
        /// </summary>
        private MaterialKindCodes _materialKindCodes;
        private BackSheetTypeCodes _backSheetTypeCodes;
        private AdhesiveTypeCodes _adhesiveTypeCodes;
        private CMYKCodes _cmykCodes;
        private Currencies _currencies;

        public BaseCalculationService(IBaseCalculationDAL baseCalculationDAL,
                                        IAppUserService appUserService,
                                        MaterialKindCodes materialKindCodes,
                                        BackSheetTypeCodes backSheetTypeCodes,
                                        AdhesiveTypeCodes adhesiveTypeCodes,
                                        CMYKCodes cmykCodes,
                                        Currencies currencies)
        {
            _baseCalculationDAL = baseCalculationDAL;
            _appUserService = appUserService;
            _materialKindCodes = materialKindCodes;
            _backSheetTypeCodes = backSheetTypeCodes;
            _adhesiveTypeCodes = adhesiveTypeCodes;
            _cmykCodes = cmykCodes;
            _currencies = currencies;
        }
        
        /// <summary>
        /// Applies a batch of edits. beginningBaseCalculation is the list as it was loaded, and
        /// each item's Action says what to do with it. Items whose Action is not Create, Modify or
        /// Delete are passed over without any DAL call.
        /// </summary>
        public void SaveBaseCalculation(ObservableCollection<BaseCalculation> baseCalculations, ObservableCollection<BaseCalculation> beginningBaseCalculation, ILoginUser loginUser)
        {
            // Work on connections that enlist in this ambient transaction is committed only when
            // Complete runs. If any DAL call throws, Complete is never reached, and disposing the
            // scope rolls the whole batch back.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                foreach (BaseCalculation bc in baseCalculations)
                {
                    if (bc.Action == ListAction.Create)
                    {
                        _baseCalculationDAL.InsertBaseCalculation(bc, loginUser);
                    }
                    else if (bc.Action == ListAction.Modify)
                    {
                        // The matching original must be present in beginningBaseCalculation. Find
                        // returns null when no id matches, and reading ApplyDate on null then
                        // throws, which aborts the transaction.
                        var originalBaseCalculation = beginningBaseCalculation.ToList().Find(c => c.BaseCalculationID == bc.BaseCalculationID);

                        // An unchanged apply date means the existing row is updated in place. A
                        // changed apply date is saved through the insert call instead, and no
                        // update is issued for the original row. For example, moving a price to a
                        // later date adds a row for that date rather than editing the earlier one.
                        if (originalBaseCalculation.ApplyDate == bc.ApplyDate)
                        {
                            _baseCalculationDAL.UpdateBaseCalculation(bc, loginUser);
                        }
                        else
                        {
                            _baseCalculationDAL.InsertBaseCalculation(bc, loginUser);
                        }
                    }
                    else if (bc.Action == ListAction.Delete)
                    {
                        // Deletion needs only the id, so the item's other fields and the login
                        // user play no part.
                        _baseCalculationDAL.DeleteBaseCalculation(bc.BaseCalculationID);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Deletes a single row straight through the DAL, without opening a transaction scope of
        /// its own.
        /// </summary>
        public void DeleteBaseCalculation(int baseCalculationID)
        {
            _baseCalculationDAL.DeleteBaseCalculation(baseCalculationID);
        }

        /// <summary>
        /// Returns one page of rows for a grid. Each nullable sort flag is handed to the DAL
        /// unchanged. The two counts are passed to the DAL by reference and are then overwritten
        /// from the second result table when that table exists.
        /// </summary>
        public ObservableCollection<BaseCalculation> GetBaseCalculationsByFilter(uint pageNumber,
                                                                                    uint pageRowCount,
                                                                                    Code materialKind,
                                                                                    Code backSheetType,
                                                                                    Code adhesiveType,
                                                                                    Currency currency,
                                                                                    Code cmyk,
                                                                                    DateTime applyDate,
                                                                                    bool visibleRecord,
                                                                                    bool? sortMaterialKind,
                                                                                    bool? sortBackSheetType,
                                                                                    bool? sortAdhesiveType,
                                                                                    bool? sortCMYK,
                                                                                    bool? sortCurrency,
                                                                                    bool? sortPriceByArea1,
                                                                                    bool? sortPriceByArea2,
                                                                                    bool? sortPriceByArea3,
                                                                                    bool? sortApplyDate,
                                                                                    ref uint numberOfTotalRows,
                                                                                    ref uint numberOfFilteredRows)
        {
            ObservableCollection<BaseCalculation> baseCalculations = new ObservableCollection<BaseCalculation>();

            DataSet dsBaseCalculations = _baseCalculationDAL.GetBaseCalculationsByFilter(pageNumber,
                                                                                            pageRowCount,
                                                                                            materialKind,
                                                                                            backSheetType,
                                                                                            adhesiveType,
                                                                                            currency,
                                                                                            cmyk,
                                                                                            applyDate,
                                                                                            visibleRecord,
                                                                                            sortMaterialKind,
                                                                                            sortBackSheetType,
                                                                                            sortAdhesiveType,
                                                                                            sortCMYK,
                                                                                            sortCurrency,
                                                                                            sortPriceByArea1,
                                                                                            sortPriceByArea2,
                                                                                            sortPriceByArea3,
                                                                                            sortApplyDate,
                                                                                            ref numberOfTotalRows,
                                                                                            ref numberOfFilteredRows);
            // The DataSet is expected to hold the page rows in table 0 and a counts row in table
            // 1. With fewer than two tables, an empty collection is returned and the counts keep
            // whatever the DAL call left in them.
            if (dsBaseCalculations.Tables.Count > 1)
            {
                foreach (DataRow dr in dsBaseCalculations.Tables[0].Rows)
                {
                    BaseCalculation bc = null;

                    bc = new BaseCalculation();
                    bc.BaseCalculationID = dr.Field<int>("base_calculation_id");
                    // Field<int> throws on DBNull, so the material kind, CMYK and currency ids
                    // must be present in every row.
                    bc.MaterialKind = _materialKindCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("material_kind_id"));
                    // The back sheet and adhesive ids are read as int?, so a DBNull yields null
                    // instead of throwing. These two columns may be empty, unlike the other ids.
                    bc.BackSheetType = _backSheetTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("backsheet_type_id"));
                    bc.AdhesiveType = _adhesiveTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("adhesive_type_id"));
                    bc.CMYK = _cmykCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("cmyk_id"));
                    bc.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id"));
                    bc.PriceByArea1 = getDouble(dr["price_by_area1"]);
                    bc.PriceByArea2 = getDouble(dr["price_by_area2"]);
                    bc.PriceByArea3 = getDouble(dr["price_by_area3"]);
                    bc.ApplyDate = dr.Field<DateTime>("apply_date");

                    baseCalculations.Add(bc);
                }

                // Row 0 of the second table carries both counts, so that table must contain at
                // least one row.
                DataRow rowCount = dsBaseCalculations.Tables[1].Rows[0];
                // The counts arrive as int and are cast to uint for the ref outputs.
                numberOfTotalRows = (uint)rowCount.Field<int>("total_row_count");
                numberOfFilteredRows = (uint)rowCount.Field<int>("filtered_row_count");
            }
            return baseCalculations;
        }

        /// <summary>
        /// Returns the rows for one material kind, CMYK id and apply date from a plain DataTable,
        /// with no paging or counts. Only the id, material kind, CMYK and the three area prices are
        /// filled. Back sheet, adhesive, currency and apply date keep whatever a new
        /// BaseCalculation starts with.
        /// </summary>
        public ObservableCollection<BaseCalculation> GetBaseCalculations(int materialKindID, int CMYKID, DateTime applyDate)
        {
            ObservableCollection<BaseCalculation> baseCalculations = new ObservableCollection<BaseCalculation>();

            DataTable dtBaseCalculations = _baseCalculationDAL.GetBaseCalculations(materialKindID, CMYKID, applyDate);

            foreach (DataRow dr in dtBaseCalculations.Rows)
            {
                BaseCalculation bc = null;

                bc = new BaseCalculation();
                bc.BaseCalculationID = dr.Field<int>("base_calculation_id");
                bc.MaterialKind = _materialKindCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("material_kind_id"));
                bc.CMYK = _cmykCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("cmyk_id"));
                bc.PriceByArea1 = getDouble(dr["price_by_area1"]);
                bc.PriceByArea2 = getDouble(dr["price_by_area2"]);
                bc.PriceByArea3 = getDouble(dr["price_by_area3"]);

                baseCalculations.Add(bc);
            }

            return baseCalculations;
        }
    }
}
