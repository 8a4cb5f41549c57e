/*
 * Reads and saves quotation option prices, mapping DAL rows to QuotationOption objects and writing
 * edited lists back in one transaction. Option kinds and currencies are resolved from the injected
 * code and currency lists. A save turns each item's Action into an insert, update or delete, and
 * uses an insert for a modified item whose apply date changed.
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
    public class QuotationOptionService : ServiceBase, IQuotationOptionService
    {
        private static IQuotationOptionDAL _quotationOptionDAL;
        private QuotationOptionKindCodes _quotationOptionKindCodes;
        private Currencies _currencies;

        public QuotationOptionService(IQuotationOptionDAL quotationOptionDAL, QuotationOptionKindCodes quotationOptionKindCodes, Currencies currencies)
        {
            _quotationOptionDAL = quotationOptionDAL;
            _quotationOptionKindCodes = quotationOptionKindCodes;
            _currencies = currencies;
        }

        /// <summary>
        /// visibleRecord is passed to the DAL unchanged. Each row's option kind id and currency id
        /// become objects from the lookup lists, or null when no entry has that id.
        /// Field&lt;int&gt; throws if either column is DBNull.
        /// </summary>
        public ObservableCollection<QuotationOption> GetQuotationOptions(bool visibleRecord)
        {
            ObservableCollection<QuotationOption> quotationOptions = new ObservableCollection<QuotationOption>();

            DataTable dtQLasers = _quotationOptionDAL.GetQuotationOptions(visibleRecord);
            foreach (DataRow dr in dtQLasers.Rows)
            {
                QuotationOption qo = null;

                qo = new QuotationOption();
                qo.QuotationOptionID = dr.Field<int>("quotation_option_id");
                qo.QuotationOptionKind = _quotationOptionKindCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("quotation_option_kind_id"));                
                qo.Currency = _currencies.ListOfCurrencies.ToList().Find(c => c.CurrencyID == dr.Field<int>("currency_id"));
                qo.Price = getDouble(dr["price"]);
                qo.ApplyDate = dr.Field<DateTime>("apply_date");

                quotationOptions.Add(qo);
            }
            return quotationOptions;
        }

        /// <summary>
        /// Items with any Action other than Create, Modify or Delete are skipped. A modified item
        /// needs its original in beginningQuotationOptions, or the ApplyDate read on a null result
        /// throws. Nothing is committed unless the loop finishes and Complete runs.
        /// </summary>
        public void SaveQuotationOption(ObservableCollection<QuotationOption> quotationOptions, ObservableCollection<QuotationOption> beginningQuotationOptions, ILoginUser loginUser)
        {
            using (TransactionScope transactionScope = new TransactionScope())
            {
                foreach (QuotationOption qo in quotationOptions)
                {
                    if (qo.Action == ListAction.Create)
                    {
                        _quotationOptionDAL.InsertQuotationOption(qo, loginUser);
                    }
                    else if (qo.Action == ListAction.Modify)
                    {
                        var originalQuotationOption = beginningQuotationOptions.ToList().Find(c => c.QuotationOptionID == qo.QuotationOptionID);

                        // An unchanged apply date updates the existing row. A new apply date is
                        // stored through an insert, and no update is sent for the original row.
                        if (originalQuotationOption.ApplyDate == qo.ApplyDate)
                        {
                            _quotationOptionDAL.UpdateQuotationOption(qo, loginUser);
                        }
                        else
                        {
                            _quotationOptionDAL.InsertQuotationOption(qo, loginUser);
                        }
                    }
                    else if (qo.Action == ListAction.Delete)
                    {
                        _quotationOptionDAL.DeleteQuotationOption(qo.QuotationOptionID);
                    }
                }

                transactionScope.Complete();
            }
        }
    }
}
