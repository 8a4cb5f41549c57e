using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;
using System.Data;

// 통화 목록
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 통화 목록: every currency, read once through ICurrencyDAL when the list is created.
    /// </summary>
    public class Currencies
    {
        public ObservableCollection<Currency> ListOfCurrencies { get; } = new ObservableCollection<Currency>();

        public Currencies(ICurrencyDAL currencyDAL)
        {
            DataSet ds = currencyDAL.GetAllCurrencies();
            if (ds.Tables.Count == 0) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ListOfCurrencies.Add(new Currency { CurrencyID = (int)dr["currency_id"], CurrencyCode = dr["currency_code"] as string });
            }
        }
    }
}
