/*
 * Runs a Prism dialog that creates or edits one notice record. OnDialogOpened must run first,
 * because it stores the notice id, the mode, a hash code and an X/Y position that every later step
 * uses. The view's LoadedCommand then runs OnLoad, which builds a blank notice or loads the stored
 * one and fills HtmlMain and HtmlBody. OnSave writes HtmlBody back through the service, while
 * OnCancel may ask for confirmation before it closes. Each NoticsUpdatedEvent published here
 * carries the id, the hash code and a point built from X and Y.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class NoticsDialogViewModel : SelfEnableDetailsViewModelBase<Notics, INoticsService>, IDialogAware
    {
        private int _noticsID;
        private string _htmlMain;
        private bool _isLoaded;
        private string _htmlBody;
        private double _x;
        private double _y;
        private DelegateCommand<string> _closeDialogCommand;
        private IDialogService _dialogService;
       


        public string HtmlMain
        {
            get => _htmlMain;
            set => SetProperty(ref _htmlMain, value);
        }


        /// <summary>
        /// Setting this to true outside New mode clears Nothing and IsChanged and makes the form
        /// read-only. Setting it to false only stores the value.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                SetProperty(ref _isLoaded, value);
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

        public string HtmlBody
        {
            get => _htmlBody;
            set => SetProperty(ref _htmlBody, value);
        }

        /// <summary>
        /// X and Y arrive through the dialog parameters and go back unchanged as the Point in each
        /// published event.
        /// </summary>
        public double X
        {
            get => _x;
            set => SetProperty(ref _x, value);
        }
        public double Y
        {
            get => _y;
            set => SetProperty(ref _y, value);
        }
        public DelegateCommand LoadedCommand { get; private set; }
        /// <summary>
        /// The command is created on the first read, and later reads return that same instance.
        /// </summary>
        public DelegateCommand<string> CloseDialogCommand => _closeDialogCommand ?? (_closeDialogCommand = new DelegateCommand<string>(CloseDialog));
        public event Action<IDialogResult> RequestClose;
        public string Title { get; set; }

        public NoticsDialogViewModel(INoticsService NoticsService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService) : base(NoticsService, loginUser, ea)
        {
            _dialogService = dialogService;
            Title = (string)Application.Current.Resources["Title.Notics"];
            LoadedCommand = new DelegateCommand(OnLoad);
        }

        /// <summary>
        /// HTML 문자열을 변환 처리
        /// </summary>
        /// <param name="html">HTML</param>
        private string ConvertHtml(string html)
        {
            // Turns the two-character text sequences backslash-n and backslash-r into real line
            // breaks. For example, the text a, backslash, n, b becomes "a", a newline, "b". Null
            // or empty input returns a single space instead of an empty string.
            string Result = string.Empty;

            if(!string.IsNullOrEmpty(html))
            {

                Result = html.Replace("\\n", "\n");
                Result = Result.Replace("\\r", "\r");
            }else
            {
                Result = " ";
            }
            return Result;
        }

        protected void OnLoad()
        {
            IsLoaded = false;
            IsReadOnly = false;

            // The flags are reset first. Any mode other than New or Edit leaves Entity as it was.
            switch (_mode)
            {
                case Mode.New:
                    {
                        Entity = new Notics();
                        Entity.NoticsDateTime = DateTime.Today;
                        // This is the same single space that ConvertHtml returns for an empty
                        // body.
                        HtmlMain = " ";
                        IsReadOnly = false;
                        IsChanged = true;
                        break;
                    }

                case Mode.Edit:
                    {
                        Notics notics = _entityService.GetNoticsByID(_noticsID);
                        Entity = notics;
                       
                        // Both properties start from the same converted body. OnCancel treats any
                        // later difference between them as unsaved changes, and HtmlBody is the
                        // value that OnSave stores.
                        HtmlMain = ConvertHtml(Entity.NoticsBody);
                        HtmlBody = ConvertHtml(Entity.NoticsBody);

                        break;
                    }            
            }
        }

        protected sealed override void OnCancel()
        {
            bool Result = true;
            if (!HtmlMain.Equals(HtmlBody))
            {
                var parameter = new DialogParameters();

                parameter.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // The callback sets Result to false only when the user answers No. Any other
                // answer lets the cancel go ahead.
                _dialogService.ShowDialog("ConfirmationDialog", parameter, r =>
                {
                    if (r.Result == ButtonResult.No) Result = false;
                });
            }

            if (Result)
            {
                // A new notice publishes "New" and an existing one publishes "Reload". Both close
                // the dialog with "true", which maps to OK.
                if (_mode == Mode.New)
                {
                    _eventAggregator.GetEvent<NoticsUpdatedEvent>().Publish(new EventArgsStrIntPoint("New", _noticsID, _hashcode, new Point(X,Y)));
                    CloseDialog("true");
                }else
                {
                    _eventAggregator.GetEvent<NoticsUpdatedEvent>().Publish(new EventArgsStrIntPoint("Reload", _noticsID, _hashcode, new Point(X, Y)));
                    CloseDialog("true");
                }
            }
        }

        protected sealed override void OnSave()
        {
            bool saveChk = true;

            if(string.IsNullOrEmpty(HtmlBody))
            {
                var parameter = new DialogParameters();

                parameter.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                _dialogService.ShowDialog("ConfirmationDialog", parameter, r =>
                {
                    saveChk = false;
                });
            }

            if (saveChk == false) return;

            _entity.NoticsBody = HtmlBody;
            
            // A NoticsID of 0 means the record has not been stored yet, so it is added. Otherwise
            // the existing record is updated.
            if (_entity.NoticsID == 0)
            {
                _noticsID = _entityService.AddNotics(_entity, _loginUser);

                // AddNotics returns the new id, and 0 is taken as no record added. In that case
                // the form stays editable and no event is published.
                if (_noticsID != 0)
                {
                    _entity.NoticsID = _noticsID;

                    IsReadOnly = true;
                    IsChanged = false;

                    _eventAggregator.GetEvent<NoticsUpdatedEvent>().Publish(new EventArgsStrIntPoint("Save", _noticsID, _hashcode, new Point(X, Y)));
                }
            }
            else
            {
                _entityService.UpdateNotics(_entity, _loginUser);

                IsReadOnly = true;
                IsChanged = false;

                _eventAggregator.GetEvent<NoticsUpdatedEvent>().Publish(new EventArgsStrIntPoint("Save", _entity.NoticsID, _hashcode, new Point(X, Y)));
            }
        }

        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;

            // The comparison ignores case. "true" gives OK, "false" gives Cancel, and null or any
            // other text gives None.
            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            DialogParameters p = new DialogParameters();
            // The current entity is returned under the key "Notics" so the caller can read it from
            // the dialog result.
            p.Add("Notics", _entity);
            RaiseRequestClose(new DialogResult(result, p));
        }

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }

        /// <summary>
        /// Returns true unconditionally, so closing is never blocked.
        /// </summary>
        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {         
            // These keys must match the ones the opener passes. _mode set here decides which
            // branch OnLoad takes.
            _noticsID = parameters.GetValue<int>("notics_id");
            _mode = parameters.GetValue<Mode>("mode");
            _hashcode = parameters.GetValue<int>("HashCode");
            X = parameters.GetValue<double>("X");
            Y = parameters.GetValue<double>("Y");
        }
    }
}
