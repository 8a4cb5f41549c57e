/*
 * Base view model for lookup dialogs that adds a search term, paging counters and a refresh flag
 * to the grid dialog base. Writing SearchText stores the term and then flips IsRefresh, which
 * gives bound views a change signal. Derived classes supply the search and the grid selection
 * handling by overriding the two empty virtual methods.
 */
using Prism.Commands;

namespace BELTATRO.Core.Classes
{
    public class LookupDialogViewModelBase<Entity, Service> : DataGridDialogViewModelBase<Entity, Service>
    {
        // 전체 항목 개수, 페이지 번호, 페이지당 항목 개수, 검색 개수
        protected uint _numberOfTotalRows = 0, _pageNumber = 0, _pageRowCount = 0, _numberOfFilteredRows = 0;
        #region COMMAND
        // 그리드 열을 클릭했을 때 발생할 커맨드 생성
        public DelegateCommand<object> SelectionChangedCommand { get; private set; }
        #endregion

        #region MEMBER VARIABLE
        // 검색어, 갱신 여부
        protected string _searchText = "";
        protected bool _isRefresh = false;

        #endregion
        protected LookupDialogViewModelBase(Service service) : base(service)
        {
            // 커맨드 초기화
            SelectionChangedCommand = new DelegateCommand<object>(OnSelectionChanged);
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {   // 검색어 멤버 변수에 전달
                SetProperty(ref _searchText, value);
                // 새로고침
                IsRefresh = !IsRefresh;
            }
        }

        public uint NumberOfTotalRows
        {
            get { return _numberOfTotalRows; }
            set { SetProperty(ref _numberOfTotalRows, value); }
        }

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

        public uint NumberOfFilteredRows
        {
            get { return _numberOfFilteredRows; }
            set { SetProperty(ref _numberOfFilteredRows, value); }
        }

        public bool IsRefresh
        {
            get { return _isRefresh; }
            set { SetProperty(ref _isRefresh, value); }
        }

        protected virtual void GetEntitesBySearchText()
        {
        }

        /// <summary>
        /// Returns the filtered count, not _numberOfTotalRows, so callers see how many rows the
        /// current search matched.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        // 상속 받은 클래스에서 오버라이드해서 실행
        protected virtual void OnSelectionChanged(object parameter)
        {

        }
    }
}
