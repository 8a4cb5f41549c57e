/*
 * Holds an estimate header: its customer, contact, payment codes, currency, price totals, status
 * and list of lines. Each setter stores the value and calls OnPropertyChanged with its property
 * name.
 */
using BELTATRO.Core.Codes;
using System;
using System.Collections.ObjectModel;

// 견적
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 견적
    /// </summary>
    public class Estimate : Classes.DomainObject
    {
        private int _estimateID;
        public int EstimateID { get => _estimateID; set { _estimateID = value; OnPropertyChanged("EstimateID"); } }

        private Customer _customer;
        public Customer Customer { get => _customer; set { _customer = value; OnPropertyChanged("Customer"); } }

        private CustomerContact _customerContact;
        public CustomerContact CustomerContact { get => _customerContact; set { _customerContact = value; OnPropertyChanged("CustomerContact"); } }

        private Code _paymentTerms;
        public Code PaymentTerms { get => _paymentTerms; set { _paymentTerms = value; OnPropertyChanged("PaymentTerms"); } }

        private Code _paymentMethod;
        public Code PaymentMethod { get => _paymentMethod; set { _paymentMethod = value; OnPropertyChanged("PaymentMethod"); } }

        private DateTime _estimateDate;
        public DateTime EstimateDate { get => _estimateDate; set { _estimateDate = value; OnPropertyChanged("EstimateDate"); } }

        private Currency _currency;
        public Currency Currency { get => _currency; set { _currency = value; OnPropertyChanged("Currency"); } }

        /// <summary>
        /// SupplyPrice, Vat and TotalPrice are stored as given. Nothing here adds Vat to
        /// SupplyPrice or sums the lines, so code that changes one must also set the others.
        /// </summary>
        private double _supplyPrice;
        public double SupplyPrice { get => _supplyPrice; set { _supplyPrice = value; OnPropertyChanged("SupplyPrice"); } }

        private double _vat;
        public double Vat { get => _vat; set { _vat = value; OnPropertyChanged("Vat"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private Code _estimateStatus;
        public Code EstimateStatus { get => _estimateStatus; set { _estimateStatus = value; OnPropertyChanged("EstimateStatus"); } }

        private ObservableCollection<EstimateLine> _estimateLines;
        public ObservableCollection<EstimateLine> EstimateLines
        {
            // The getter never returns null. The first read, or a read after null was set, creates
            // an empty collection without calling OnPropertyChanged, so callers can add lines at
            // once.
            get { if (_estimateLines == null) _estimateLines = new ObservableCollection<EstimateLine>(); return _estimateLines; }
            set { _estimateLines = value; OnPropertyChanged("EstimateLines"); }
        }
    }
}
