/*
 * Holds one quotation item: the print specification (material, coating, back sheet, back process,
 * colour code, and width by height), the quantity and the price amounts. It refers back to its
 * quotation only by QuotationID and a copied QuotationDate, not by a Quotation reference, while
 * the Quotation keeps its lines in QuotationLines.
 */
using BELTATRO.Core.Codes;
using System;

// 견적 품목
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 견적 품목
    /// </summary>
    public class QuotationLine : Classes.DomainObject
    {
        private int _quotationLineID;
        public int QuotationLineID { get => _quotationLineID; set { _quotationLineID = value; OnPropertyChanged("QuotationLineID"); } }

        /// <summary>
        /// QuotationID has to match the owning Quotation's QuotationID, and nothing here keeps the
        /// two in step when either one changes.
        /// </summary>
        private int _quotationID;
        public int QuotationID { get => _quotationID; set { _quotationID = value; OnPropertyChanged("QuotationID"); } }

        private DateTime _quotationDate;
        public DateTime QuotationDate { get => _quotationDate; set { _quotationDate = value; OnPropertyChanged("QuotationDate"); } }

        private string _productName;
        public string ProductName { get => _productName; set { _productName = value; OnPropertyChanged("ProductName"); } }

        private Code _materialType;
        public Code MaterialType { get => _materialType; set { _materialType = value; OnPropertyChanged("MaterialType"); } }

        private Code _coatingType;
        public Code CoatingType { get => _coatingType; set { _coatingType = value; OnPropertyChanged("CoatingType"); } }

        private Code _backSheetType;
        public Code BackSheetType { get => _backSheetType; set { _backSheetType = value; OnPropertyChanged("BackSheetType"); } }

        private string _backProcessName;
        public string BackProcessName { get => _backProcessName; set { _backProcessName = value; OnPropertyChanged("BackProcessName"); } }

        private Code _cmyk;
        public Code CMYK { get => _cmyk; set { _cmyk = value; OnPropertyChanged("CMYK"); } }

        /// <summary>
        /// Width and Height are plain doubles with no unit or range check, so zero or negative
        /// values are accepted.
        /// </summary>
        private double _width;
        public double Width { get => _width; set { _width = value; OnPropertyChanged("Width"); } }

        private double _height;
        public double Height { get => _height; set { _height = value; OnPropertyChanged("Height"); } }

        private double _qty;
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }

        /// <summary>
        /// Unlike SalesLine, changing Qty or UnitPrice here recomputes nothing. SupplyPrice, Vat
        /// and TotalPrice keep whatever was last assigned, so code that edits Qty or UnitPrice must
        /// set them as well.
        /// </summary>
        private double _unitPrice;
        public double UnitPrice { get => _unitPrice; set { _unitPrice = value; OnPropertyChanged("UnitPrice"); } }

        private double _supplyPrice;
        public double SupplyPrice { get => _supplyPrice; set { _supplyPrice = value; OnPropertyChanged("SupplyPrice"); } }

        private double _vat;
        public double Vat { get => _vat; set { _vat = value; OnPropertyChanged("Vat"); } }

        private double _totalPrice;
        public double TotalPrice { get => _totalPrice; set { _totalPrice = value; OnPropertyChanged("TotalPrice"); } }

        private string _remark;
        public string Remark { get => _remark; set { _remark = value; OnPropertyChanged("Remark"); } }
    }
}
