using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// SelfEnableDetailsViewModelBase with a grid of child rows (order lines, picking lines):
    /// NewCommand, DeleteCommand and RefreshCommand run the subclass's OnNew, OnDelete and
    /// OnRefresh.
    /// </summary>
    public class SelfEnableListDetailsViewModelBase<E, S> : SelfEnableDetailsViewModelBase<E, S>
    {
        #region 생성자, 소멸자
        public SelfEnableListDetailsViewModelBase(S entityService, ILoginUser loginUser, IEventAggregator eventAggregator)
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
