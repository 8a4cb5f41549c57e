using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a paged grid list. It adds to ListBoxViewModelBase the page fields the pager fills
    /// through IPageControlContract.GetRecordsBy, the query by filters, IsRefresh (flipped by the
    /// filter setters so the view tells the pager to start again) and opening a row
    /// (SelectItemCommand). After an update event the current page is queried again.
    /// </summary>
    public class ListViewModelBase<E, S> : ListBoxViewModelBase<E, S>
    {
        #region 생성자, 소멸자
        public ListViewModelBase(IEventAggregator eventAggregator, S service, IRegionManager regionManager, ILoginUser loginUser)
            : base(eventAggregator, service, regionManager, loginUser)
        {
            SelectItemCommand = new DelegateCommand(OnSelectItem);
        }
        #endregion

        #region 명령
        public DelegateCommand SelectItemCommand { get; private set; }
        #endregion

        #region 프로퍼티
        // 페이지 번호, 페이지당 항목 개수, 전체 항목 개수, 검색 개수
        protected uint _pageNumber = 1, _pageRowCount, _numberOfTotalRows, _numberOfFilteredRows;

        public uint PageNumber
        {
            get { return _pageNumber; }
            set { SetProperty(ref _pageNumber, value); }
        }

        public uint PageRowCount
        {
            get { return _pageRowCount; }
            set { SetProperty(ref _pageRowCount, value); }
        }

        private bool _isRefresh;
        public bool IsRefresh
        {
            get { return _isRefresh; }
            set { SetProperty(ref _isRefresh, value); }
        }
        #endregion

        #region 명령구현
        protected virtual void OnSelectItem() { }

        /// <summary>
        /// A list without filters of its own pages through its search by name.
        /// </summary>
        protected virtual void GetEntitiesByFilter()
        {
            GetEntitiesByName();
        }

        private protected override void ReloadEntities()
        {
            GetEntitiesByFilter();
        }
        #endregion
    }
}
