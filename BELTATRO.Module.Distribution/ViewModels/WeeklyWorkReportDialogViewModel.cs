/*
 * Runs a Prism dialog for creating, viewing and editing one weekly work report. The host calls
 * OnDialogOpened first, which stores the report id, mode, a hash code and an X/Y position.
 * LoadedCommand then runs OnLoad, which either builds a blank report dated today or loads the
 * stored one and fills HtmlMain and HtmlBody. OnSave writes HtmlBody back and adds or updates the
 * report, while OnCancel compares the two HTML strings to detect edits. Both publish a
 * WeeklyWorkReportUpdatedEvent with the id, hash code and position, and closing returns the entity
 * through RequestClose.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Infra.Views;
using BELTATRO.Module.Distribution;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class WeeklyWorkReportDialogViewModel : SelfEnableDetailsViewModelBase<WeeklyWorkReport, IWeeklyWorkReportService>, IDialogAware
    {
        /// <summary>
        /// Id received on open, replaced by the new id after a first save so later events carry it.
        /// </summary>
        int _workReportID;
        /// <summary>
        /// Holds the HTML as it stood when loaded; OnCancel compares it with HtmlBody to tell
        /// whether anything changed.
        /// </summary>
        private string _htmlMain;
        public string HtmlMain
        {
            get { return _htmlMain; }
            set { SetProperty(ref _htmlMain, value); }
        }
        private bool _isLoaded;
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                SetProperty(ref _isLoaded, value);
                // Setting it true in any mode other than New locks the loaded report as read-only
                // and unchanged; OnLoad sets it false first, so the lock applies only when
                // something sets it true afterwards.
                if (IsLoaded)
                {
                    if (_mode != Mode.New)
                    {
                        Nothing = false;
                        IsReadOnly = true;
                        IsChanged = false;
                    }
                }
            }
        }
        private string _htmlBody;
        public string HtmlBody
        {
            get { return _htmlBody; }
            set { SetProperty(ref _htmlBody, value); }
        }
        /// <summary>
        /// Position received on open and echoed back as a Point in every published event.
        /// </summary>
        private double _x;
        public double X
        {
            get { return _x; }
            set { SetProperty(ref _x, value); }
        }
        private double _y;
        public double Y
        {
            get { return _y; }
            set { SetProperty(ref _y, value); }
        }
        // 로드 커맨드
        public DelegateCommand LoadedCommand { get; private set; }
        #region 창 코드
        private DelegateCommand<string> _closeDialogCommand;
        /// <summary>
        /// Created on first access; CloseDialog maps its string argument to a ButtonResult.
        /// </summary>
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        private IDialogService _dialogService;
        public event Action<IDialogResult> RequestClose;
        public string Title { get; set; }
        public WeeklyWorkReportDialogViewModel(IWeeklyWorkReportService weeklyWorkReportService,
                                                           ILoginUser loginUser,
                                                           IEventAggregator ea,
                                                           IDialogService dialogService)
        : base(weeklyWorkReportService, loginUser, ea)
        {
            _dialogService = dialogService;
            Title = (string)Application.Current.Resources["Title.WeeklyWorkReport"];

            LoadedCommand = new DelegateCommand(OnLoad);
        }
        /// <summary>
        /// Turns literal backslash-n and backslash-r pairs into real newline and carriage-return
        /// characters; for example, the four characters a, backslash, n, b become a, newline, b.
        /// Null or empty input yields a single space.
        /// </summary>
        private string ConvertHtml(string html)
        {
            string conHtml = string.Empty;

            if(!string.IsNullOrEmpty(html))
            {
                conHtml = html.Replace(@"\n", "\n");
                conHtml = conHtml.Replace(@"\r", "\r");
            }
            else
            {
                conHtml = " ";
            }

            return conHtml;
        }

        protected void OnLoad()
        {
            // Both flags are reset before the mode branch so each load starts editable.
            IsLoaded = false;
            IsReadOnly = false;

            switch (_mode)
            {
                case Mode.New:
                    // 신규
                    Entity = new WeeklyWorkReport();
                    Entity.WeeklyWorkReportDateTime = DateTime.Today;
                    // A new report starts with a single space, the same value ConvertHtml gives
                    // for an empty body.
                    HtmlMain = " ";

                    IsReadOnly = false;
                    IsChanged = true;
                    break;

                case Mode.Edit:
                    // Loads by the id stored in OnDialogOpened; both HTML copies come from the
                    // same converted body, so they compare equal until edited.
                    var entity = _entityService.GetWeeklyWorkReportByID(_workReportID);
                    Entity = entity;
                    HtmlMain = ConvertHtml(Entity.WeeklyWorkReportBody);
                    HtmlBody = ConvertHtml(Entity.WeeklyWorkReportBody);

                    break;
            }
        }

        protected sealed override void OnCancel()
        {
            var save = true;
            // A difference between the loaded and current HTML asks for confirmation, and
            // answering No stops the close; save is read after ShowDialog returns.
            if(!HtmlMain.Equals(HtmlBody))
            {
                var messageDialog = new DialogParameters();
                messageDialog.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog(nameof(ConfirmationDialog), messageDialog, r =>
                {
                    if (r.Result == ButtonResult.No)
                        save = false;

                });
            }
            if(save)
            {
                // Both branches close with OK and differ only in the event name: New for a new
                // report, Reload otherwise.
                if (_mode == Mode.New)
                {           
                    _eventAggregator.GetEvent<WeeklyWorkReportUpdatedEvent>().Publish(new EventArgsStrIntPoint("New", _workReportID, _hashcode, new Point(X,Y)));
                    CloseDialog("true");
                }
                else
                {                   
                    _eventAggregator.GetEvent<WeeklyWorkReportUpdatedEvent>().Publish(new EventArgsStrIntPoint("Reload", _workReportID, _hashcode, new Point(X, Y)));
                    CloseDialog("true");
                }
            }            
        }

        protected sealed override void OnSave()
        {
            var saveChk = true;

            if (string.IsNullOrEmpty(HtmlBody))
            {
                var messageDialog = new DialogParameters();
                messageDialog.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog(nameof(ConfirmationDialog), messageDialog, r =>
                {
                    saveChk = false;

                });
            }
            if (!saveChk)
                return;  

            _entity.WeeklyWorkReportBody = HtmlBody;

            // An id of 0 marks a report never stored; AddWeeklyWorkReport returns the new id, and
            // a returned 0 leaves the report editable with no event published.
            if (_entity.WeeklyWorkReportID == 0)
            {
                _workReportID = _entityService.AddWeeklyWorkReport(_entity, _loginUser);
                if (_workReportID != 0)
                {
                    _entity.WeeklyWorkReportID = _workReportID;
                    IsReadOnly = true;
                    IsChanged = false;

                    _eventAggregator.GetEvent<WeeklyWorkReportUpdatedEvent>().Publish(new EventArgsStrIntPoint("Save", _workReportID, _hashcode, new Point(X, Y)));
                }
            }
            else
            {
                // Existing reports are updated in place, and the event carries the entity's own
                // id.
                _entityService.UpdateWeeklyWorkReport(_entity, _loginUser);
                IsReadOnly = true;
                IsChanged = false;
                _eventAggregator.GetEvent<WeeklyWorkReportUpdatedEvent>().Publish(new EventArgsStrIntPoint("Save", _entity.WeeklyWorkReportID, _hashcode, new Point(X, Y)));
            }         
        }


        /// <summary>
        /// Compares the parameter case-insensitively: "true" gives OK, "false" gives Cancel, and
        /// anything else, null included, gives None. The current entity goes back in the result
        /// parameters under the name WeeklyWorkReport.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;

            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            var p = new DialogParameters();
            p.Add(nameof(WeeklyWorkReport), _entity);
            RaiseRequestClose(new DialogResult(result,p));
        }

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            // Does nothing when no host has subscribed.
            RequestClose?.Invoke(dialogResult);
        }

        public virtual bool CanCloseDialog()
        {
            // Closing is never vetoed here; the check for changed data happens in OnCancel.
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            // The keys must match what the opener passes; Prism's GetValue returns the type's
            // default for a missing key, so a missing id becomes 0 and a missing mode becomes the
            // enum's zero value.
            _workReportID = parameters.GetValue<int>("report_id");
            _mode = parameters.GetValue<Mode>("mode");
            _hashcode = parameters.GetValue<int>("HashCode");
            X = parameters.GetValue<double>("X");
            Y = parameters.GetValue<double>("Y");
        }
        #endregion
    }
}
