using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System.ComponentModel;

namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Base of a details pane shown in a region and driven by its list through navigation. The
    /// subclass declares INavigationAware and its own OnNavigatedTo; IsNavigationTarget and
    /// OnNavigatedFrom come from here. A shown entity is given _propertyChangedEventHandler, so an
    /// edit of the entity sets IsChanged.
    /// </summary>
    public class SimpleDetailsViewModelBase<E, S> : BindableBase
    {
        #region 생성자, 소멸자
        public SimpleDetailsViewModelBase(S entityService, ILoginUser loginUser, IEventAggregator eventAggregator)
        {
            _entityService = entityService;
            _loginUser = loginUser;
            _eventAggregator = eventAggregator;
            _propertyChangedEventHandler = new PropertyChangedEventHandler(OnNotifiedOfPropertyChanged);
        }
        #endregion

        #region 이벤트 및 델리게이트
        protected S _entityService;
        protected ILoginUser _loginUser;
        protected IEventAggregator _eventAggregator;
        protected PropertyChangedEventHandler _propertyChangedEventHandler;
        // 이동을 요청한 화면의 해시 코드
        protected int _hashcode;
        #endregion

        #region 프로퍼티
        protected E _entity;
        public E Entity
        {
            get { return _entity; }
            set { SetProperty(ref _entity, value); }
        }

        private bool _isReadOnly = true;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { SetProperty(ref _isReadOnly, value); }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        private bool _isChanged;
        public bool IsChanged
        {
            get { return _isChanged; }
            set { SetProperty(ref _isChanged, value); }
        }

        // 표시할 항목 없음
        private bool _nothing;
        public bool Nothing
        {
            get { return _nothing; }
            set { SetProperty(ref _nothing, value); }
        }
        #endregion

        #region 이벤트 핸들러
        protected virtual void OnNotifiedOfPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
