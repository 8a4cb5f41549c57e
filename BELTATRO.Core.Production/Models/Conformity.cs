/*
 * Holds one nonconformity record of a sales production, the model that IConformityDAL inserts and
 * updates: what occurred, the defect type and reason, the result and disposal, who handled it and
 * when, and the quantity and price. Every setter stores the value and then calls OnPropertyChanged
 * with the property's name. It does this on every assignment, even when the value is unchanged.
 */
using BELTATRO.Core.Codes;
using System;

// 부적합 처리
namespace BELTATRO.Core.Production.Models
{
    /// <summary>
    /// 부적합 처리
    /// </summary>
    public class Conformity : Classes.DomainObject
    {
        private int _conformityID;
        public int ConformityID { get => _conformityID; set { _conformityID = value; OnPropertyChanged("ConformityID"); } }

        /// <summary>
        /// Only its SalesProductionID is modelled on SalesProduction; that is the key
        /// GetConformities takes to list a production's conformities.
        /// </summary>
        private SalesProduction _salesProduction;
        public SalesProduction SalesProduction { get => _salesProduction; set { _salesProduction = value; OnPropertyChanged("SalesProduction"); } }

        private Code _occurrenceType;
        public Code OccurrenceType { get => _occurrenceType; set { _occurrenceType = value; OnPropertyChanged("OccurrenceType"); } }

        private CodeType _defectiveType;
        /// <summary>
        /// Unlike the other coded fields here, the defect type is a CodeType rather than a Code.
        /// </summary>
        public CodeType DefectiveType { get => _defectiveType; set { _defectiveType = value; OnPropertyChanged("DefectiveType"); } }

        private Code _defectiveReason;
        public Code DefectiveReason { get => _defectiveReason; set { _defectiveReason = value; OnPropertyChanged("DefectiveReason"); } }

        private string _result;
        public string Result { get => _result; set { _result = value; OnPropertyChanged("Result"); } }

        private Code _disposalRecord;
        public Code DisposalRecord { get => _disposalRecord; set { _disposalRecord = value; OnPropertyChanged("DisposalRecord"); } }

        private string _workerName;
        public string WorkerName { get => _workerName; set { _workerName = value; OnPropertyChanged("WorkerName"); } }

        /// <summary>
        /// A non-nullable DateTime, so until it is set it holds DateTime.MinValue rather than "no
        /// date".
        /// </summary>
        private DateTime _conformityDate;
        public DateTime ConformityDate { get => _conformityDate; set { _conformityDate = value; OnPropertyChanged("ConformityDate"); } }

        /// <summary>
        /// Qty and Price are plain doubles and start at 0 on a new instance.
        /// </summary>
        private double _qty;
        public double Qty { get => _qty; set { _qty = value; OnPropertyChanged("Qty"); } }

        private double _price;
        public double Price { get => _price; set { _price = value; OnPropertyChanged("Price"); } }
    }
}
