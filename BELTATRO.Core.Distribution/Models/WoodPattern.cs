/*
 * Holds one wood pattern: its code, description, the Product it refers to, and its purchase and
 * disposal dates. SalesLineProcessAttribute refers to it.
 */
using System;

// 목형
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 목형
    /// </summary>
    public class WoodPattern : Classes.DomainObject
    {
        private int _woodPatternID;
        public int WoodPatternID { get => _woodPatternID; set { _woodPatternID = value; OnPropertyChanged("WoodPatternID"); } }

        /// <summary>
        /// WoodPatternCode is a free string next to the numeric WoodPatternID, and nothing here
        /// keeps it unique.
        /// </summary>
        private string _woodPatternCode;
        public string WoodPatternCode { get => _woodPatternCode; set { _woodPatternCode = value; OnPropertyChanged("WoodPatternCode"); } }

        private string _woodPatternDescription;
        public string WoodPatternDescription { get => _woodPatternDescription; set { _woodPatternDescription = value; OnPropertyChanged("WoodPatternDescription"); } }

        private Product _product;
        public Product Product { get => _product; set { _product = value; OnPropertyChanged("Product"); } }

        /// <summary>
        /// PurchaseDate and DisposedDate are nullable, so null means no date has been set. Nothing
        /// here checks that disposal comes after purchase.
        /// </summary>
        private DateTime? _purchaseDate;
        public DateTime? PurchaseDate { get => _purchaseDate; set { _purchaseDate = value; OnPropertyChanged("PurchaseDate"); } }

        private DateTime? _disposedDate;
        public DateTime? DisposedDate { get => _disposedDate; set { _disposedDate = value; OnPropertyChanged("DisposedDate"); } }
    }
}
