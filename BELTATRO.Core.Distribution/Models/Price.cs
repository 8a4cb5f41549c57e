/*
 * Holds one price record tying a unit price to a product, an optional vendor and customer, a price
 * type code, a currency and an optional date range. Every setter runs the same two-branch check
 * before storing the value, so the Action inherited from DomainObject follows edits. Changing a
 * value that was already set moves Action to ListAction.U. The first edit of a record that is in
 * ListAction.S with PriceID 0 moves it to ListAction.I. Product, PriceType and Currency carry
 * [Required], and UnitPrice carries a pattern check for DataAnnotations validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Utils;

namespace BELTATRO.Core.Distribution.Models
{
    public class Price : DomainObject
    {
        private int _priceID;
        private Product _product;
        private Vendor _vendor;
        private Customer _customer;
        private Code _priceType;
        private Currency _currency;
        private double _unitPrice;
        private DateTime? _fromDate;
        private DateTime? _toDate;

        public int PriceID
        {
            get { return _priceID; }
            set { _priceID = value; OnPropertyChanged("PriceID"); }
        }

        [Required]
        public Product Product
        {
            get { return _product; }
            set
            {
                if (_product != null && _product != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _product = value;
                OnPropertyChanged("Product");
            }
        }

        public Vendor Vendor
        {
            get { return _vendor; }
            set
            {
                if (_vendor != null && _vendor != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _vendor = value;
                OnPropertyChanged("Vendor");
            }
        }

        public Customer Customer
        {
            get { return _customer; }
            set
            {
                if (_customer != null && _customer != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _customer = value;
                OnPropertyChanged("Customer");
            }
        }

        [Required]
        public Code PriceType
        {
            get { return _priceType; }
            set
            {
                if (_priceType != null && _priceType != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _priceType = value;
                OnPropertyChanged("PriceType");
            }
        }

        [Required]
        public Currency Currency
        {
            get { return _currency; }
            set
            {
                if (_currency != null && _currency != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _currency = value;
                OnPropertyChanged("Currency");
            }
        }

        /// <summary>
        /// RegularExpressionAttribute tests the value's string form. It must start with a digit,
        /// continue with digits or dots, and may end with a comma followed by digits. So a negative
        /// price such as -3 fails, while 12.5 or 12,5 passes.
        /// </summary>
        [RegularExpression("^[0-9][\\.\\d]*(,\\d+)?$", ErrorMessageResourceType = typeof(LocalizedErrorMessage), ErrorMessageResourceName = "RequiredPositivieNumber")]
        public double UnitPrice
        {
            get { return _unitPrice; }
            set
            {
                // The first branch tests _unitPrice != 0 where the other setters test for null. On
                // a loaded record (PriceID nonzero), a change from 0 to 5.5 leaves Action at S,
                // while a later change from 5.5 to 6 sets U.
                if (_unitPrice != 0 && _unitPrice != value && Action    != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _unitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // For the nullable dates, != compares the wrapped DateTime values, so setting the
                // same date again leaves Action unchanged. Setting null over an existing date on a
                // loaded record still passes the first branch and sets U.
                if (_fromDate != null && _fromDate != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _fromDate = value;
                OnPropertyChanged("FromDate");
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (_toDate != null && _toDate != value && Action != ListAction.I)
                {
                    Action = ListAction.U;
                }
                else if (Action == ListAction.S && PriceID == 0)
                {
                    Action = ListAction.I;
                }

                _toDate = value;
                OnPropertyChanged("ToDate");
            }
        }
    }
}
