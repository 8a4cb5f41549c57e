using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a list screen whose details live in a region of the same tab. The list drives the
    /// details by navigating to them with "Command", "EntityCount", an ID and "HashCode" (this
    /// instance's identity hash); the details answer through an update event carrying
    /// EventArgsStrInt, which OnUpdate handles. Changing SelectedEntity calls OnSelectionChanged.
    /// </summary>
    public class ListBoxViewModelBase<E, S> : BindableBase
    {
        #region 생성자, 소멸자
        public ListBoxViewModelBase(IEventAggregator eventAggregator, S service, IRegionManager regionManager, ILoginUser loginUser)
        {
            _eventAggregator = eventAggregator;
            _service = service;
            _regionManager = regionManager;
            _loginUser = loginUser;

            LoadedCommand = new DelegateCommand(OnLoad);
            EditCommand = new DelegateCommand(OnEdit);
            SaveCommand = new DelegateCommand(OnSave);
            CancelCommand = new DelegateCommand(OnCancel);
            NewCommand = new DelegateCommand(OnNew);
            DeleteCommand = new DelegateCommand(OnDelete);
            RefreshCommand = new DelegateCommand(OnRefresh);

            PropertyChanged += OnSearchTextChanged;
        }
        #endregion

        #region 이벤트 및 델리게이트
        protected S _service;
        protected IRegionManager _regionManager;
        protected ILoginUser _loginUser;
        protected IEventAggregator _eventAggregator;
        #endregion

        #region 명령
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand EditCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public DelegateCommand NewCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand RefreshCommand { get; private set; }
        #endregion

        #region 프로퍼티
        protected ObservableCollection<E> _entityList = new ObservableCollection<E>();
        protected E _selectedEntity;
        // 선택 전 항목 (취소 시 되돌릴 항목)
        protected E _previousEntity;
        protected string _searchText = "";
        // 비어 있지 않으면 다음 선택 변경 한 번의 상세 이동을 건너뜀
        protected string _status = "";
        // 갱신 이벤트가 알려 준 ID (0 = 없음)
        protected int _updatedID;
        protected int _hash;
        protected string _title;

        public ObservableCollection<E> EntityList
        {
            get { return _entityList; }
            set { SetProperty(ref _entityList, value); }
        }

        public E SelectedEntity
        {
            get { return _selectedEntity; }
            set
            {
                if (SetProperty(ref _selectedEntity, value))
                    OnSelectionChanged();
            }
        }

        private string _numberOfRows;
        public string NumberOfRows
        {
            get { return _numberOfRows; }
            set { SetProperty(ref _numberOfRows, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { SetProperty(ref _searchText, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private bool _isEditable;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { SetProperty(ref _isEditable, value); }
        }

        // 다른 화면에서 데이터가 바뀌어 새로 고침이 필요함
        private bool _isChanged;
        public bool IsChanged
        {
            get { return _isChanged; }
            set { SetProperty(ref _isChanged, value); }
        }

        /// <summary>
        /// The tab's scoped region manager; ScopedRegionViewBase sets it so that the detail
        /// regions inside the tab are found.
        /// </summary>
        public IRegionManager LocalRegionManager
        {
            get { return _regionManager; }
            set { SetProperty(ref _regionManager, value); }
        }
        #endregion

        #region 명령구현
        protected virtual void OnLoad() { }
        protected virtual void OnEdit() { }
        protected virtual void OnSave() { }
        protected virtual void OnCancel() { }
        protected virtual void OnNew() { }
        protected virtual void OnDelete() { }
        protected virtual void OnRefresh() { }
        protected virtual void OnSelectionChanged() { }
        protected virtual void GetEntitiesByName() { }

        protected virtual void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == nameof(SearchText))
                GetEntitiesByName();
        }
        #endregion

        #region 이벤트 핸들러
        /// <summary>
        /// Handles the details' update event. Only the list whose hash was sent reacts: "NEW" and
        /// "Update" reload the list and select the record with args.ID without navigating again
        /// (the details already show it); "CANCEL" (a new record given up) changes nothing. Any
        /// other list just marks itself as changed.
        /// </summary>
        protected virtual void OnUpdate(EventArgsStrInt args)
        {
            _hash = RuntimeHelpers.GetHashCode(this);
            if (_hash != args.HashCode)
            {
                IsChanged = true;
                return;
            }

            if (args.Type == "CANCEL")
                return;

            _status = args.Type;
            _updatedID = args.ID;
            _selectedEntity = default(E);
            ReloadEntities();
            _previousEntity = _selectedEntity;
            _status = "";
        }

        private protected virtual void ReloadEntities()
        {
            GetEntitiesByName();
        }

        /// <summary>
        /// After a Show: on success the shown entity becomes the one to return to; on refusal
        /// (unsaved details kept) the selection goes back to it without navigating again.
        /// </summary>
        protected void selectionNavigationCallback(NavigationResult result)
        {
            if (result.Result == true)
            {
                _previousEntity = _selectedEntity;
                IsEditable = false;
            }
            else
            {
                _selectedEntity = _previousEntity;
            }
            RaisePropertyChanged(nameof(SelectedEntity));
        }

        /// <summary>
        /// After a Save: a refused save (invalid details) leaves the list editable.
        /// </summary>
        protected void saveNavigationCallback(NavigationResult result)
        {
            if (result.Result == false)
                IsEditable = true;
        }

        /// <summary>
        /// After a New: the details are being edited and no row of the list is selected.
        /// </summary>
        protected void newNavigationCallback(NavigationResult result)
        {
            if (result.Result == true)
            {
                IsEditable = true;
                _selectedEntity = default(E);
                RaisePropertyChanged(nameof(SelectedEntity));
            }
        }
        #endregion
    }
}
