/*
 * Holds one weekly work report: its date and time, a title, a body and the AppUser kept in
 * ModifiUser.
 */
using BELTATRO.Core.Models;
using System;

// 주간 업무 보고
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 주간 업무 보고
    /// </summary>
    public class WeeklyWorkReport : Classes.DomainObject
    {
        private int _weeklyWorkReportID;
        public int WeeklyWorkReportID { get => _weeklyWorkReportID; set { _weeklyWorkReportID = value; OnPropertyChanged("WeeklyWorkReportID"); } }

        /// <summary>
        /// WeeklyWorkReportDateTime is non-nullable, so a report whose date was never set reads as
        /// DateTime.MinValue. It keeps the time of day as well as the date.
        /// </summary>
        private DateTime _weeklyWorkReportDateTime;
        public DateTime WeeklyWorkReportDateTime { get => _weeklyWorkReportDateTime; set { _weeklyWorkReportDateTime = value; OnPropertyChanged("WeeklyWorkReportDateTime"); } }

        /// <summary>
        /// The title and body are free strings with no length limit here. ModifiUser holds the
        /// AppUser object itself, and each setter calls OnPropertyChanged even for an unchanged
        /// value.
        /// </summary>
        private string _weeklyWorkReportTitle;
        public string WeeklyWorkReportTitle { get => _weeklyWorkReportTitle; set { _weeklyWorkReportTitle = value; OnPropertyChanged("WeeklyWorkReportTitle"); } }

        private string _weeklyWorkReportBody;
        public string WeeklyWorkReportBody { get => _weeklyWorkReportBody; set { _weeklyWorkReportBody = value; OnPropertyChanged("WeeklyWorkReportBody"); } }

        private AppUser _modifiUser;
        public AppUser ModifiUser { get => _modifiUser; set { _modifiUser = value; OnPropertyChanged("ModifiUser"); } }
    }
}
