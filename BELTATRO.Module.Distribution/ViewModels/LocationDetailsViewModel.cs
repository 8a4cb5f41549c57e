/*
 * Edits a single Location in the details region, driven by the "Command" navigation parameter that
 * the list sends. ConfirmNavigationRequest runs first and can stop the navigation: it asks before
 * unsaved changes are dropped and blocks Save when validation fails. OnNavigatedTo then acts on
 * New, Show, Edit or Save. Save inserts or updates through the location service and publishes
 * LocationUpdatedEvent carrying the sender's HashCode so the list can react.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Events;
using BELTATRO.Core.Classes;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class LocationDetailsViewModel: SimpleDetailsViewModelBase<Location, ILocationService>, INavigationAware, IConfirmNavigationRequest
    {
        private IDialogService _dialogService;

        // Prism.Regiions.IConfirmNavigationRequest 인터페이스 구현 메서드
        // 네비게이션을 계속할 지 결정함
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Navigation is allowed by default; only a No answer or a validation error turns it
            // off.
            bool result = true;
            string command = navigationContext.Parameters.GetValue<string>("Command");

            if (base.IsChanged && !command.Equals("Save"))
            {
                IDialogParameters parameters = new DialogParameters();
                parameters.Add("Message", (string)System.Windows.Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // ShowDialog is modal, so this callback has already set result before
                // continuationCallback is called below.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                }
                );
            }
            // 저장일 때는 여기서 유효성 체크
            else if (command.Equals("Save"))
            {
                // 유효성 검사 오류 발생시, true 리턴
                if (_entity.ValidateProperties())
                {
                    // Refusing here means OnNavigatedTo never receives Save for an entity that
                    // fails validation.
                    result = false;
                }
            }

            continuationCallback(result);
        }

        // Constructor
        public LocationDetailsViewModel(ILocationService locationService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService) : base(locationService, loginUser, ea)
        {
            _dialogService = dialogService;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var command = navigationContext.Parameters.GetValue<string>("Command");
            // Identifies the list view model that sent the request. It is passed back unchanged in
            // LocationUpdatedEvent.
            var hashCode = navigationContext.Parameters.GetValue<int>("HashCode");
            Location location = null;
            var id = -1;

            // 리스트에서 검색한 것과 똑 같은 사항을 처리함
            switch (command)
            {
                // 신규일 경우, _entity를 신규생성함
                case "New":
                    base.IsReadOnly = false;
                    base.Nothing = false;
                    base.Entity = new Location();
                    // Each entity assigned in this method gets _propertyChangedEventHandler
                    // attached before IsChanged is reset.
                    base.Entity.setEventHandler(_propertyChangedEventHandler);
                    base.IsChanged = false;
                    break;

                // show시, 리스트 카운트가 없을 경우는 Content를 비우고 show가 아닌 경우, entity를 보여줌
                case "Show":
                    // EntityCount 0 means the list has no rows, so the details area is blanked
                    // instead of loading an ID.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        base.Nothing = true;
                    }
                    else
                    {
                        id = navigationContext.Parameters.GetValue<int>("LocationID");

                        location = _entityService.GetLocationByID(id);

                        base.Entity = location;
                        base.Entity.setEventHandler(_propertyChangedEventHandler);
                        base.Nothing = false;
                    }
                    base.IsReadOnly = true;
                    base.IsChanged = false;
                    break;

                // 수정일 경우, Detail 화면에 textbox 등을 활성화 시킴
                case "Edit":
                    // Edit keeps the entity already shown and only unlocks it for input.
                    base.IsReadOnly = false;
                    base.IsChanged = false;
                    break;

                // 저장명령이 입력되면, 그 때 데이터베이스에 입력, 수정을 수행함
                case "Save":
                    // A LocationID of 0 marks an entity that has not been inserted yet.
                    if (_entity.LocationID == 0)
                    {
                        int returnLocationID = _entityService.InsertLocation(_entity, _loginUser);
                        // A returned ID of 0 is treated as a failed insert: the entity keeps ID 0,
                        // stays editable, and no event is published. Inserts publish with "NEW",
                        // updates with "Update".
                        if (returnLocationID != 0)
                        {
                            _entity.LocationID = returnLocationID;
                            location = _entity;
                            base.IsReadOnly = true;
                            base.IsChanged = false;

                            _eventAggregator.GetEvent<LocationUpdatedEvent>().Publish(new EventArgsStrInt("NEW", returnLocationID, hashCode));
                        }
                    }
                    else
                    {
                        _entityService.UpdateLocation(_entity, _loginUser);
                        base.IsReadOnly = true;
                        base.IsChanged = false;
                        
                        _eventAggregator.GetEvent<LocationUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.LocationID, hashCode)); 
                    }
                    base.Nothing = false;
                    break;
                default:
                    break;
            }
        }
        // 구현 인터페이스 처리용
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext)
        {
            return base.IsNavigationTarget(navigationContext);
        }
        // 구현 인터페이스 처리용
        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }
    }
}
