/*
 * Holds one base calculation price row: the material kind, back sheet, adhesive, CMYK and currency
 * it applies to, three area prices and an apply date. Each setter stores the value and then calls
 * OnPropertyChanged with the property's name.
 */
using BELTATRO.Core.Codes;
using System;
using System.ComponentModel.DataAnnotations;

// 기본 계산 단가
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 기본 계산 단가
    /// </summary>
    public class BaseCalculation : Classes.DomainObject
    {
        /// <summary>
        /// This is the key that DeleteBaseCalculation takes.
        /// </summary>
        private int _baseCalculationID;
        public int BaseCalculationID { get => _baseCalculationID; set { _baseCalculationID = value; OnPropertyChanged("BaseCalculationID"); } }

        private Code _materialKind;
        public Code MaterialKind { get => _materialKind; set { _materialKind = value; OnPropertyChanged("MaterialKind"); } }

        private Code _backSheetType;
        public Code BackSheetType { get => _backSheetType; set { _backSheetType = value; OnPropertyChanged("BackSheetType"); } }

        private Code _adhesiveType;
        public Code AdhesiveType { get => _adhesiveType; set { _adhesiveType = value; OnPropertyChanged("AdhesiveType"); } }

        private Code _cmyk;
        /// <summary>
        /// CMYK and Currency are the only members marked Required, so DataAnnotations validation
        /// flags them when null, while the other codes may stay empty.
        /// </summary>
        [Required]
        public Code CMYK { get => _cmyk; set { _cmyk = value; OnPropertyChanged("CMYK"); } }

        private Currency _currency;
        [Required]
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        /// <summary>
        /// The three area prices are plain doubles with no range check, and nothing here relates
        /// one to another.
        /// </summary>
        private double _priceByArea1;
        public double PriceByArea1 { get => _priceByArea1; set { _priceByArea1 = value; OnPropertyChanged("PriceByArea1"); } }

        private double _priceByArea2;
        public double PriceByArea2 { get => _priceByArea2; set { _priceByArea2 = value; OnPropertyChanged("PriceByArea2"); } }

        private double _priceByArea3;
        public double PriceByArea3 { get => _priceByArea3; set { _priceByArea3 = value; OnPropertyChanged("PriceByArea3"); } }

        private DateTime _applyDate;
        /// <summary>
        /// Together with the material kind and CMYK, this date is what GetBaseCalculations filters
        /// on.
        /// </summary>
        public DateTime ApplyDate { get => _applyDate; set { _applyDate = value; OnPropertyChanged("ApplyDate"); } }
    }
}
