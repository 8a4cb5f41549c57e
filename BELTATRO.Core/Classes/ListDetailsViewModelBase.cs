using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a details pane that also edits a grid of child rows (translations, privileges,
    /// contacts): NewCommand, DeleteCommand and RefreshCommand act on the rows through the
    /// subclass's OnNew, OnDelete and OnRefresh.
    /// </summary>
    public class ListDetailsViewModelBase<E, S> : SimpleDetailsViewModelBase<E, S>
    {
        #region 생성자, 소멸자
        public ListDetailsViewModelBase(S entityService, ILoginUser loginUser, IEventAggregator eventAggregator)
            : base(entityService, loginUser, eventAggregator)
        {
            NewCommand = new DelegateCommand(OnNew);
            DeleteCommand = new DelegateCommand(OnDelete);
            RefreshCommand = new DelegateCommand(OnRefresh);
        }
        #endregion

        #region 명령
        public DelegateCommand NewCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand RefreshCommand { get; private set; }
        #endregion

        #region 명령구현
        protected virtual void OnNew() { }
        protected virtual void OnDelete() { }
        protected virtual void OnRefresh() { }
        #endregion
    }
}
