/*
 * Holds one laminating price in a currency: a base price, a material price and the date it applies
 * from. Each setter passes the property's name to the inherited OnPropertyChanged on every
 * assignment, even an unchanged one.
 */
using System;
using System.ComponentModel.DataAnnotations;

// 합지 단가
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 합지 단가
    /// </summary>
    public class LaminatingPrice : Classes.DomainObject
    {
        private int _laminatingPriceID;
        public int LaminatingPriceID { get => _laminatingPriceID; set { _laminatingPriceID = value; OnPropertyChanged("LaminatingPriceID"); } }

        private Currency _currency;
        /// <summary>
        /// Required only marks Currency for DataAnnotations validation; the setter itself still
        /// accepts null.
        /// </summary>
        [Required]
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        private double _basePrice;
        public double BasePrice { get => _basePrice; set { _basePrice = value; OnPropertyChanged("BasePrice"); } }

        private double _materialPrice;
        public double MaterialPrice { get => _materialPrice; set { _materialPrice = value; OnPropertyChanged("MaterialPrice"); } }

        private DateTime _applyDate;
        public DateTime ApplyDate { get => _applyDate; set { _applyDate = value; OnPropertyChanged("ApplyDate"); } }
    }
}
