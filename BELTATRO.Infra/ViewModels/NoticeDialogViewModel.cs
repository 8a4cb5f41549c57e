/*
 * Drives a Prism dialog that shows, creates, copies or edits one notice whose body is HTML text.
 * OnDialogOpened reads the notice ID, mode and a hash code from the dialog parameters. The view's
 * LoadedCommand then runs OnLoad, which builds or fetches the entity for that mode and fills
 * HtmlMain and HtmlBody from its body. Saving writes HtmlBody back and adds or updates the notice
 * through the notice service. Cancelling compares the two HTML strings to decide whether to ask
 * before closing. Save and cancel can publish a NoticeUpdatedEvent carrying the ID and hash code.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Resources;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    /// <summary>
    /// Entity, _mode, the notice service, event aggregator, login user, _hashcode and the
    /// IsReadOnly/IsChanged flags come from the generic base class.
    /// </summary>
    public class NoticeDialogViewModel : SelfEnableDetailsViewModelBase<Notice, INoticeService>, IDialogAware
    {
        /// <summary>
        /// Comes from the "notice_id" dialog parameter, and is replaced by the new ID once
        /// AddNotice succeeds.
        /// </summary>
        private int _noticeID;
        /// <summary>
        /// Keeps the body as it was loaded, so OnCancel can compare it with HtmlBody to detect
        /// edits.
        /// </summary>
        private string _htmlMain;
        private bool _isLoaded;
        /// <summary>
        /// Holds the body text that OnSave writes into the entity.
        /// </summary>
        private string _htmlBody;
        private DelegateCommand<string> _closeDialogCommand;
        public event Action<IDialogResult> RequestClose;

        private IDialogService _dialogService;

        private Notice _notice;

        public Notice Notice
        {
            get { return _notice; }
            set { SetProperty(ref _notice, value); }
        }

        public string HtmlMain
        {
            get { return _htmlMain; }
            set { SetProperty(ref _htmlMain, value); }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            // Set to false at the start of OnLoad; when later set to true outside Insert mode, it
            // locks the form and clears the changed flag.
            set
            {
                SetProperty(ref _isLoaded, value);
                if (IsLoaded == true)
                {
                    if (_mode != Mode.Insert)
                    {
                        Nothing = false;
                        IsReadOnly = true;
                        IsChanged = false;
                    }
                }
            }
        }

        public string HtmlBody
        {
            get { return _htmlBody; }
            set { SetProperty(ref _htmlBody, value); }
        }

        public DelegateCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Created lazily on first access and then reused.
        /// </summary>
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public string Title { get; set; }

        public NoticeDialogViewModel(INoticeService NoticeService,
            ILoginUser loginUser, IEventAggregator ea , IDialogService dialogService) : base(NoticeService, loginUser, ea)
        {
            _dialogService = dialogService;
            Title = (string)Application.Current.Resources["Title.Notice"];

            LoadedCommand = new DelegateCommand(OnLoad);
        }
        /// <summary>
        /// Turns the two-character sequences backslash-n and backslash-r into real newline and
        /// carriage-return characters. For example, the text a, backslash, n, b becomes "a", a
        /// newline, then "b". Null or empty input becomes a single space, not an empty string.
        /// </summary>
        private string ConvertHtml(string html)
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(html))
            {
                result = html.Replace(@"\n", "\n");
                result = result.Replace(@"\r", "\r");
            }
            else
            {
                result = " ";
            }

            return result;
        }
        /// <summary>
        /// Depends on _mode and _noticeID having been set by OnDialogOpened before the view raises
        /// LoadedCommand.
        /// </summary>
        protected void OnLoad()
        {
            IsLoaded = false;
            IsReadOnly = false;

            switch (_mode)
            {
                case Mode.Insert:
                    // A new notice has ID zero, so OnSave will add it; the single space matches
                    // what ConvertHtml gives for an empty body.
                    Entity = new Notice();
                    
                    HtmlMain = " ";
                    IsReadOnly = false;
                    IsChanged = true;
                    break;
                case Mode.Copy:
                    Notice notice = _entityService.GetNoticeByID(_noticeID);
                    // Zeroing the ID makes the later save go to AddNotice instead of overwriting
                    // the source notice. The copy stays editable.
                    notice.NoticeID = 0;
                    Entity = notice;

                    HtmlMain = ConvertHtml(Entity.NoticeBody);
                    HtmlBody = ConvertHtml(Entity.NoticeBody);
                    break;
                case Mode.Update:
                // Update and Complete load the same way and open read-only.
                case Mode.Complete:
                    Notice entity = _entityService.GetNoticeByID(_noticeID);
                    Entity = entity;

                    HtmlMain = ConvertHtml(Entity.NoticeBody);
                    HtmlBody = ConvertHtml(Entity.NoticeBody);
                    IsReadOnly = true;
                    IsChanged = false;
                    break;
                default:
                    break;
            }
        }

        
        protected override sealed void OnCancel()
        {
            bool result = true;

            // ShowDialog returns only after the callback has run, so a No answer sets result to
            // false before it is checked below.
            if (!HtmlMain.Equals(HtmlBody))
            {
                IDialogParameters p = new DialogParameters();
                p.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", p, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                });
            }

            if (result)
            {
                // An insert reports "New" and anything else reports "Reload"; both then close with
                // an OK result.
                if (_mode == Mode.Insert)
                {
                    _eventAggregator.GetEvent<NoticeUpdatedEvent>().Publish(new EventArgsStrInt("New", _noticeID, _hashcode));
                    CloseDialog("true");
                }
                else
                {
                    _eventAggregator.GetEvent<NoticeUpdatedEvent>().Publish(new EventArgsStrInt("Reload", _noticeID, _hashcode));
                    CloseDialog("true");
                }
            }
        }        

        protected override sealed void OnSave()
        {
            bool saveChk = true;
            // An empty body asks for confirmation, and a No answer aborts the save.
            if (string.IsNullOrEmpty(HtmlBody))
            {
                IDialogParameters p = new DialogParameters();
                p.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", p, r =>
                {
                    if (r.Result == ButtonResult.No)
                        saveChk = false;
                });
            }

            if (!saveChk) return;

            _entity.NoticeBody = HtmlBody;
            // A NoticeID of zero marks a notice that was never stored, so it is added rather than
            // updated. Copy mode clears the source ID on load, so a copy goes to AddNotice.
            if (_entity.NoticeID == 0) 
            {
                _noticeID = _entityService.AddNotice(_entity, _loginUser);
                // Zero from AddNotice is treated as failure: the entity stays unsaved and
                // editable, and no event is published.
                if (_noticeID != 0)
                {
                    _entity.NoticeID = _noticeID;
                    IsReadOnly = true;
                    IsChanged = false;
                    _eventAggregator.GetEvent<NoticeUpdatedEvent>().Publish(new EventArgsStrInt("Save", _noticeID, _hashcode));
                }
            }
            else
            {
                // The update path publishes "Save" without checking any result from UpdateNotice.
                _entityService.UpdateNotice(_entity, _loginUser);
                
                _eventAggregator.GetEvent<NoticeUpdatedEvent>().Publish(new EventArgsStrInt("Save", _noticeID, _hashcode));

                IsReadOnly = true;
                IsChanged = false;
            }
        }

        /// <summary>
        /// Compares case-insensitively, so "true" gives OK and "false" gives Cancel; null or any
        /// other text gives None. The entity is always returned under "Notice".
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;

            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            IDialogParameters param = new DialogParameters();
            param.Add("Notice", _entity);

            RaiseRequestClose(new DialogResult(result, param));
        }

        

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }

        /// <summary>
        /// Closing is never vetoed; unsaved-change checks happen only in OnCancel.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        /// <summary>
        /// Reads the keys "notice_id", "mode" and "HashCode"; these must be set here before OnLoad
        /// runs.
        /// </summary>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            _noticeID = parameters.GetValue<int>("notice_id");
            Mode = parameters.GetValue<Mode>("mode");
            _hashcode = parameters.GetValue<int>("HashCode");
        }
    }
}
