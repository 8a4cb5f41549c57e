/*
 * Holds a raw material price keyed by three Code values (material, back sheet and adhesive type)
 * in one currency, from an apply date on. Price and DefaultPrice are stored side by side; nothing
 * in this class chooses between them or derives one from the other.
 */
using BELTATRO.Core.Codes;
using System;

// 원자재 단가
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 원자재 단가
    /// </summary>
    public class MaterialPrice : Classes.DomainObject
    {
        private int _materialPriceID;
        public int MaterialPriceID { get => _materialPriceID; set { _materialPriceID = value; OnPropertyChanged("MaterialPriceID"); } }

        private Code _materialType;
        public Code MaterialType { get => _materialType; set { _materialType = value; OnPropertyChanged("MaterialType"); } }

        private Code _backSheetType;
        public Code BackSheetType { get => _backSheetType; set { _backSheetType = value; OnPropertyChanged("BackSheetType"); } }

        private Code _adhesiveType;
        public Code AdhesiveType { get => _adhesiveType; set { _adhesiveType = value; OnPropertyChanged("AdhesiveType"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        private double _price;
        public double Price { get => _price; set { _price = value; OnPropertyChanged("Price"); } }

        /// <summary>
        /// Kept apart from Price; setting either one leaves the other as it is.
        /// </summary>
        private double _defaultPrice;
        public double DefaultPrice { get => _defaultPrice; set { _defaultPrice = value; OnPropertyChanged("DefaultPrice"); } }

        /// <summary>
        /// A plain DateTime, so an unset record holds DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _applyDate;
        public DateTime ApplyDate { get => _applyDate; set { _applyDate = value; OnPropertyChanged("ApplyDate"); } }
    }
}
