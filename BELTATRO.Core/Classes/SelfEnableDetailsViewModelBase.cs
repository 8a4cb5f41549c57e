using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a details screen or dialog that enables itself: EditCommand makes it editable, and
    /// SaveCommand and CancelCommand run the subclass's OnSave and OnCancel. Mode tells how it was
    /// opened.
    /// </summary>
    public class SelfEnableDetailsViewModelBase<E, S> : SimpleDetailsViewModelBase<E, S>
    {
        #region 생성자, 소멸자
        public SelfEnableDetailsViewModelBase(S entityService, ILoginUser loginUser, IEventAggregator eventAggregator)
            : base(entityService, loginUser, eventAggregator)
        {
            EditCommand = new DelegateCommand(OnEdit);
            SaveCommand = new DelegateCommand(OnSave);
            CancelCommand = new DelegateCommand(OnCancel);
        }
        #endregion

        #region 명령
        public DelegateCommand EditCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        #endregion

        #region 프로퍼티
        protected Mode _mode;
        public Mode Mode
        {
            get { return _mode; }
            set { SetProperty(ref _mode, value); }
        }
        #endregion

        #region 명령구현
        protected virtual void OnEdit()
        {
            IsReadOnly = false;
        }

        protected virtual void OnSave() { }
        protected virtual void OnCancel() { }
        #endregion
    }
}
