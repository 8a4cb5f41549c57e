/*
 * A notice record with an id, a title and a body string; each setter stores the value and raises a
 * change notification under the property's name. Unlike the organizational unit, privilege and
 * role models, no field carries a validation attribute.
 */
namespace BELTATRO.Core.Models
{
    /// <summary>
    /// A notice shown on the notice board and the dashboard; the body is HTML.
    /// </summary>
    public class Notice : Classes.DomainObject
    {
        #region Variables
        private int _noticeID;
        private string _noticeTitle;
        private string _noticeBody;
        #endregion

        #region Properties
        public int NoticeID
        {
            get => _noticeID;
            set { _noticeID = value; OnPropertyChanged(nameof(NoticeID)); }
        }
        public string NoticeTitle
        {
            get => _noticeTitle;
            set { _noticeTitle = value; OnPropertyChanged(nameof(NoticeTitle)); }
        }
        public string NoticeBody
        {
            get => _noticeBody;
            set { _noticeBody = value; OnPropertyChanged(nameof(NoticeBody)); }
        }
        #endregion
    }
}
