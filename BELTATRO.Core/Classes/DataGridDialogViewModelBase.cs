/*
 * Supplies a Prism dialog view model that lists entities of type E, obtained through a service S,
 * in a bindable grid. The constructor stores the service and wires LoadedCommand to OnLoad and
 * CloseDialogCommand to CloseDialog. The base loads nothing itself: OnLoad, OnDialogOpened and
 * OnDialogClosed are empty virtuals left to subclasses. Closing runs CloseDialog, then
 * RaiseRequestClose, then the RequestClose event, always with an empty DialogParameters.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a dialog that shows a grid to pick from. LoadedCommand runs OnLoad when the view is
    /// loaded; CloseDialogCommand passes "true" (OK) or "false" (Cancel) to CloseDialog, which
    /// closes the dialog through RaiseRequestClose. _filterList holds the rows the caller already
    /// has.
    /// </summary>
    public class DataGridDialogViewModelBase<E, S> : BindableBase, IDialogAware
    {
        #region 생성자, 소멸자
        protected DataGridDialogViewModelBase(S service)
        {
            _service = service;
            LoadedCommand = new DelegateCommand(OnLoad);
            CloseDialogCommand = new DelegateCommand<string>(CloseDialog);
        }
        #endregion

        #region 이벤트 및 델리게이트
        protected S _service;
        public event Action<IDialogResult> RequestClose;
        #endregion

        #region 명령
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand<string> CloseDialogCommand { get; private set; }
        #endregion

        #region 프로퍼티
        protected ObservableCollection<E> _entityList = new ObservableCollection<E>();
        /// <summary>
        /// Never created here, so it stays null until a subclass assigns it.
        /// </summary>
        protected List<E> _filterList;

        public ObservableCollection<E> EntityList
        {
            get { return _entityList; }
            set { SetProperty(ref _entityList, value); }
        }

        /// <summary>
        /// A string, so any count shown must be formatted by the subclass.
        /// </summary>
        private string _numberOfRows;
        public string NumberOfRows
        {
            get { return _numberOfRows; }
            set { SetProperty(ref _numberOfRows, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }
        #endregion

        #region 명령구현
        protected virtual void OnLoad() { }

        /// <summary>
        /// "true" closes with OK, "false" with Cancel, anything else with None.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;
            // ToLower makes the test case-insensitive, so "True" also gives OK. A null parameter
            // fails both comparisons and leaves None.
            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            // The result always carries a new, empty DialogParameters, so a caller's callback gets
            // no selection back from this base.
            RaiseRequestClose(new DialogResult(result, new DialogParameters()));
        }
        #endregion

        #region IDialogAware
        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            // With no subscriber to RequestClose, the null-conditional call does nothing.
            RequestClose?.Invoke(dialogResult);
        }

        public virtual bool CanCloseDialog()
        {
            // Returns true, so no close request is ever refused; an override can block closing.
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
