/*
 * Supplies a Prism dialog view model that shows one entity E, using an entity service S. The
 * constructor keeps the service and wires only CloseDialogCommand. There is no load command, so
 * filling Entity is left to an override such as OnDialogOpened, which is empty here. CloseDialog
 * maps its string to a ButtonResult and raises RequestClose through RaiseRequestClose.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a dialog that shows one entity, handed over in the dialog parameters.
    /// CloseDialogCommand passes its parameter to CloseDialog, which closes the dialog through
    /// RaiseRequestClose.
    /// </summary>
    public class DetailDialogViewModelBase<E, S> : BindableBase, IDialogAware
    {
        #region 생성자, 소멸자
        protected DetailDialogViewModelBase(S entityService)
        {
            _entityService = entityService;
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
        }
        #endregion

        #region 이벤트 및 델리게이트
        protected S _entityService;
        public event Action<IDialogResult> RequestClose;
        #endregion

        #region 명령
        public DelegateCommand<string> CloseDialogCommand { get; private set; }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// Protected so subclasses can assign _entity directly, which skips SetProperty and raises
        /// no change notification for Entity.
        /// </summary>
        protected E _entity;
        public E Entity
        {
            get { return _entity; }
            set { SetProperty(ref _entity, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        #endregion

        #region IDialogAware
        /// <summary>
        /// "true" closes with OK, "false" with Cancel, anything else with None.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;
            // Case is ignored, so "FALSE" gives Cancel. A null parameter leaves None.
            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            // Callers always receive an empty DialogParameters and never the Entity.
            RaiseRequestClose(new DialogResult(result, new DialogParameters()));
        }

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            // With no subscriber, the null-conditional call does nothing.
            RequestClose?.Invoke(dialogResult);
        }

        public virtual bool CanCloseDialog()
        {
            // Never refuses a close.
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
        }
        #endregion
    }
}
