/*
 * Holds one option price for quotations: an option kind, a currency, a price and the date it
 * applies from.
 */
using BELTATRO.Core.Codes;
using System;
using System.ComponentModel.DataAnnotations;

// 견적 옵션 단가
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 견적 옵션 단가
    /// </summary>
    public class QuotationOption : Classes.DomainObject
    {
        private int _quotationOptionID;
        public int QuotationOptionID { get => _quotationOptionID; set { _quotationOptionID = value; OnPropertyChanged("QuotationOptionID"); } }

        private Code _quotationOptionKind;
        /// <summary>
        /// Required makes DataAnnotations validation fail while the reference is null. It takes
        /// effect only where a validator runs, not in this setter.
        /// </summary>
        [Required]
        public Code QuotationOptionKind { get => _quotationOptionKind; set { _quotationOptionKind = value; OnPropertyChanged("QuotationOptionKind"); } }

        private Currency _currency;
        [Required]
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        /// <summary>
        /// Price and ApplyDate carry no Required attribute, and an unset ApplyDate reads as
        /// DateTime.MinValue.
        /// </summary>
        private double _price;
        public double Price { get => _price; set { _price = value; OnPropertyChanged("Price"); } }

        private DateTime _applyDate;
        public DateTime ApplyDate { get => _applyDate; set { _applyDate = value; OnPropertyChanged("ApplyDate"); } }
    }
}
