// 통화
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 통화
    /// </summary>
    public class Currency : Classes.DomainObject
    {
        /// <summary>
        /// Filled from the currency_id column when Currencies loads its list.
        /// </summary>
        private int _currencyID;
        public int CurrencyID { get => _currencyID; set { _currencyID = value; OnPropertyChanged("CurrencyID"); } }

        /// <summary>
        /// Read with "as string", so a DBNull currency_code leaves this null.
        /// </summary>
        private string _currencyCode;
        public string CurrencyCode { get => _currencyCode; set { _currencyCode = value; OnPropertyChanged("CurrencyCode"); } }
    }
}
