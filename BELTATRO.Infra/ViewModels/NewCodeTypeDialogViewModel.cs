/*
 * Backs a dialog for entering a new code type. When the dialog opens, it receives an optional
 * parent CodeType. OnSave reloads every code type from ICodeService, rejects a name or description
 * already in use, sets the hierarchy flags, validates, saves and shows an information dialog.
 * CloseDialog then raises RequestClose, handing the entity back under "NewCodeType".
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    public class NewCodeTypeDialogViewModel : BindableBase, IDialogAware
    {
        private CodeType _codeType;
        private ObservableCollection<CodeType> _subCodeTypes;
        /// <summary>
        /// Created once with the view model; the form binds to it, and it is returned in the close
        /// parameters whether the result is OK or Cancel.
        /// </summary>
        private CodeType _newCodeType = new CodeType();
        private ICodeService _codeService;
        private ILoginUser _loginUser;
        private string _title;
        private string _message;
        private IDialogService _dialogService;

        #region 이벤트 & 델리게이트

        /// <summary>
        /// 대화상자를 닫은 경우 발생
        /// </summary>
        public event Action<IDialogResult> RequestClose;
        #endregion

        #region 명령
        public DelegateCommand SaveCommand { get; private set; }
        #endregion

        #region 프로퍼티

        /// <summary>
        /// 등록할 코드유형 엔티티
        /// </summary>
        public CodeType NewCodeType
        {
            get { return _newCodeType; }
            set { SetProperty(ref _newCodeType, value); }
        }

        /// <summary>
        /// 대화상자 타이틀
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// 메시지박스 메시지
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }
        #endregion

        public NewCodeTypeDialogViewModel(ICodeService codeService, IDialogService dialogService, ILoginUser loginUser)
        {
            Title = (string)Application.Current.Resources["Title.CodeType"];
            SaveCommand = new DelegateCommand(OnSave);
            _codeService = codeService;
            _dialogService = dialogService;
            _loginUser = loginUser;
        }

        

        #region 레거시 코드
        /// <summary>
        /// With no subscriber attached, the null-conditional call does nothing.
        /// </summary>
        public void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }

        /// <summary>
        /// The dialog can always be closed, whatever state the form is in.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// _subCodeTypes is overwritten with the service's list, so the collection passed in at
        /// opening is not used for the duplicate check.
        /// </summary>
        public void OnSave()
        {
            _subCodeTypes = _codeService.GetCodeTypes();
            // Either field matching rejects the entry. For example, if an existing type has
            // description "desc1", a new type named "B" with description "desc1" is still
            // rejected.
            if (!_subCodeTypes.ToList().Any(ct => ct.CodeTypeName.Equals(_newCodeType.CodeTypeName) || ct.CodeTypeDescription.Equals(_newCodeType.CodeTypeDescription)))
            {
                // A null parent makes the new type primary; otherwise it is attached under the
                // parent and marked non-primary.
                if (_codeType == null)
                {
                    _newCodeType.IsPrimary = true;
                }
                else
                {
                    _newCodeType.ParentCodeType = _codeType;
                    _newCodeType.IsPrimary = false;
                }
                _newCodeType.IsEditable = true;

                // Saving proceeds only when ValidateProperties returns false. When it returns
                // true, the dialog stays open and no message is set.
                if (!_newCodeType.ValidateProperties())
                {
                    // A nonzero return value is stored as the new CodeTypeID. The dialog closes
                    // with OK even when the count is zero.
                    int updateCount = _codeService.addCodeType(_newCodeType, _loginUser);
                    if (updateCount != 0)
                    {
                        _newCodeType.CodeTypeID = updateCount;
                        var myParameters = new DialogParameters();
                        string text = (string)Application.Current.Resources["Information.Saved"];
                        myParameters.Add("Message", text);
                        // ShowDialog is modal, so the close below runs only after the information
                        // dialog is dismissed.
                        _dialogService.ShowDialog("InformationDialog", myParameters, null, "InformDialogWindow");
                    }
                    CloseDialog("true");
                }
            }
            else
                Message = (string)Application.Current.Resources["CodeType.Duplicated"];
        }

        /// <summary>
        /// "true" in any letter case gives OK; any other string, including null, gives Cancel.
        /// </summary>
        public void CloseDialog(string parameter)
        {
            ButtonResult result = new ButtonResult();
            var confirmParams = new DialogParameters();
            confirmParams.Add("NewCodeType", _newCodeType);
            if (parameter?.ToLower() == "true")
            {
                result = ButtonResult.OK;
            }
            else
                result = ButtonResult.Cancel;
            RaiseRequestClose(new DialogResult(result, confirmParams));
        }

        public virtual void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters) // 부모의 코드유형(_codeType), 하위 코드유형 컬렉션(_subCodeTypes) 전달
        {
            // These values arrive from the caller's dialog parameters.
            _codeType = parameters.GetValue<CodeType>("CodeType");
            _subCodeTypes = parameters.GetValue<ObservableCollection<CodeType>>("SubCodeTypes");
        }
        #endregion
    }
}
