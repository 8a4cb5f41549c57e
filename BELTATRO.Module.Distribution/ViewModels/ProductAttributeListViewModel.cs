/*
 * Lists the product attribute codes for the selected sub code type and drives the
 * ProductAttributeDetails region by navigating to it. Each navigation carries a "Command" (Show,
 * New, Edit or Save) plus the code ID, the "ProductAttribute" code type, the selected sub code
 * type and this instance's identity hash code. GetSubCodeTypes must run before GetEntitiesByName,
 * which does nothing until a sub code type is selected. Saved changes come back through
 * ProcessAttributeUpdatedEvent, which the details view model publishes. Deleting goes straight to
 * the code service, and new sub code types come from a dialog.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

using System.ComponentModel;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Events;
namespace BELTATRO.Module.Distribution.ViewModels
{
    public class ProductAttributeListViewModel : ListBoxViewModelBase<Code, ICodeService>
    {

        private IDialogService _dialogService;
        /// <summary>
        /// The parent "ProductAttribute" code type, set by GetSubCodeTypes.
        /// </summary>
        private CodeType _codeType;
        private ObservableCollection<CodeType> _subCodeTypes;
        /// <summary>
        /// Sub code type whose codes are listed; GetEntitiesByName uses it as a filter.
        /// </summary>
        private CodeType _selectedCodeType;

        public DelegateCommand CodeTypeChangedCommand { get; private set; }
        public DelegateCommand NewSubCodeTypeCommand { get; private set; }

        public ProductAttributeListViewModel(IEventAggregator eventAggregator, ICodeService codeService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
            : base(eventAggregator, codeService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            // CodeTypeChangedCommand reloads the codes for the newly chosen sub code type.
            CodeTypeChangedCommand = new DelegateCommand(OnCodeTypeChanged);
            NewSubCodeTypeCommand = new DelegateCommand(OnNewSubCodeType);
            // Receives the events that the details view model publishes after a save.
            eventAggregator.GetEvent<ProcessAttributeUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.ProductAttribute"];
        }

        public CodeType CodeType
        {
            get
            {
                return _codeType;
            }
            set
            {
                SetProperty(ref _codeType, value);
            }
        }
        public ObservableCollection<CodeType> SubCodeTypes
        {
            get
            {
                return _subCodeTypes;
            }
            set
            {
                SetProperty(ref _subCodeTypes, value);
            }
        }
        public CodeType SelectedCodeType
        {
            get
            {
                return _selectedCodeType;
            }
            set
            {
                SetProperty(ref _selectedCodeType, value);
            }
        }

        protected sealed override void OnLoad()
        {
            // Setup runs only while the list is empty, so later loads keep the current codes and
            // selection.
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("ProductAttributeDetails", typeof(Views.ProductAttributeDetails));
                GetSubCodeTypes();
                // The first sub code type is preselected so that GetEntitiesByName has something
                // to query.
                if (SubCodeTypes.Count > 0)
                    SelectedCodeType = SubCodeTypes[0];
                GetEntitiesByName();
                // With no codes, the details pane is told EntityCount 0 so it shows its empty
                // state.
                if (_entityList.Count == 0)
                {
                    var parameters = new NavigationParameters();
                    parameters.Add("Command", "Show");
                    parameters.Add("EntityCount", 0);
                    parameters.Add("CodeType", _codeType);
                    parameters.Add("SubCodeType", _selectedCodeType);
                    // The identity hash is independent of any Equals override, so the details view
                    // model can tag its events with this exact instance.
                    parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                    _regionManager.RequestNavigate("ProductAttributeDetails", "ProductAttributeDetails", selectionNavigationCallback, parameters);
                }
            }
        }
        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                IsEditable = true;
                var parameters = new NavigationParameters();
                parameters.Add("Command", "Edit");
                parameters.Add("CodeID", _selectedEntity.CodeID);
                parameters.Add("CodeType", _codeType);
                parameters.Add("SubCodeType", _selectedCodeType);
                parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                // Unlike the other navigations, Edit passes no completion callback.
                _regionManager.RequestNavigate("ProductAttributeDetails", "ProductAttributeDetails", parameters);
            }
        }
        protected sealed override void OnSave()
        {
            IsEditable = false;
            var parameters = new NavigationParameters();
            parameters.Add("Command", "Save");
            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            // The details view model decides between adding and updating; this side sends only the
            // command.
            _regionManager.RequestNavigate("ProductAttributeDetails", "ProductAttributeDetails", saveNavigationCallback, parameters);
        }
        protected sealed override void OnCancel()
        {
            IsEditable = true;
            var parameters = new NavigationParameters();
            parameters.Add("Command", "Show");
            // An empty list makes the details pane show its empty state.
            if (_entityList.Count == 0)
                parameters.Add("EntityCount", 0);
            else
            {
                if (_previousEntity != null)
                {
                    // With nothing selected, the code shown before is restored and displayed
                    // again.
                    if (_selectedEntity == null)
                        _selectedEntity = _previousEntity;
                    parameters.Add("CodeID", _selectedEntity.CodeID);
                    parameters.Add("CodeType", _codeType);
                    parameters.Add("SubCodeType", _selectedCodeType);
                    parameters.Add("EntityCount", 1);
                }
            }
            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("ProductAttributeDetails", "ProductAttributeDetails", selectionNavigationCallback, parameters);
        }

        protected sealed override void OnNew()
        {
            var parameters = new NavigationParameters();
            parameters.Add("Command", "New");
            parameters.Add("CodeType", _codeType);
            parameters.Add("SubCodeType", _selectedCodeType);
            parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("ProductAttributeDetails", "ProductAttributeDetails", newNavigationCallback, parameters);
        }

        protected sealed override void OnDelete()
        {
            bool isDelete = false;

            IDialogParameters dialogParameters = new DialogParameters();

            string aMessage = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], _selectedEntity.CodeName);
            dialogParameters.Add("Message", aMessage);
            // The dialog returns before execution continues; answering No sets isDelete, which
            // cancels the delete.
            _dialogService.ShowDialog("ConfirmationDialog", dialogParameters, r =>
            {
                if (r.Result == ButtonResult.No)
                    isDelete = true;
            });
            if (isDelete)
                return;

            // Picks the row to select after reloading. Deleting index 2 of 4 selects index 1,
            // deleting index 0 selects the new first row, and a single-row list gets -1, which
            // selects nothing.
            int aDeleteEntityIndex = _entityList.IndexOf(_selectedEntity);

            if (_entityList.Count == 1)
                aDeleteEntityIndex = -1;
            else if (_entityList.Count > 1)
                if (aDeleteEntityIndex != 0)
                    aDeleteEntityIndex--;
            // The code is deleted through the service first; the list is then reloaded from it.
            _service.DeleteCode(_selectedEntity, _loginUser);
            GetEntitiesByName();
            if (aDeleteEntityIndex != -1)
                SelectedEntity = _entityList[aDeleteEntityIndex];
        }

        protected sealed override void OnRefresh()
        {
            GetEntitiesByName();
            // A reload discards edits, so the list is marked unchanged.
            IsChanged = false;
        }


        public void OnCodeTypeChanged()
        {
            GetEntitiesByName();
        }

        public void OnNewSubCodeType()
        {
            IDialogParameters _dialogParameters = new DialogParameters();
            _dialogParameters.Add("CodeType", _codeType);
            _dialogParameters.Add("SubCodeTypes", _subCodeTypes);
            // On OK the new type is appended to SubCodeTypes, and a property change for
            // "DetailList" is raised.
            _dialogService.ShowDialog("NewCodeTypeDialog", _dialogParameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    IDialogParameters aResultParameters = r.Parameters;
                    SubCodeTypes.Add(aResultParameters.GetValue<CodeType>("NewCodeType"));
                    OnPropertyChanged(new PropertyChangedEventArgs("DetailList"));
                }
            });
        }


        public void GetSubCodeTypes()
        {
            // Both collections depend on finding the "ProductAttribute" code type by name.
            CodeType = _service.GetCodeTypeByName("ProductAttribute");
            SubCodeTypes = new ObservableCollection<CodeType>(_service.GetSubCodeTypes(CodeType.CodeTypeID));
        }

        protected sealed override void OnSelectionChanged()
        {
            // Navigation happens only while _status is empty. A non-empty status suppresses one
            // selection change and is then cleared.
            if (_selectedEntity != null && _status == "")
            {
                var parameters = new NavigationParameters();
                parameters.Add("Command", "Show");
                parameters.Add("EntityCount", 1);
                parameters.Add("CodeID", _selectedEntity.CodeID);
                parameters.Add("CodeType", _codeType);
                parameters.Add("SubCodeType", _selectedCodeType);
                parameters.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("ProductAttributeDetails", "ProductAttributeDetails", selectionNavigationCallback, parameters);
            }
            if (_status != "")
                _status = "";
        }

        protected sealed override void GetEntitiesByName()
        {
            // Nothing is loaded until a sub code type is selected.
            if (_selectedCodeType != null)
            {
                // The current search text narrows the query.
                EntityList = new ObservableCollection<Code>(_service.GetCodes(_codeType, _selectedCodeType, _searchText, true));
                NumberOfRows = $"({_entityList.Count.ToString()})";
                // The selection changes only when there is none or it differs from
                // _previousEntity.
                if (_entityList.Count >= 1)
                    if (_selectedEntity == null || _selectedEntity != _previousEntity)
                    {
                        // An _updatedID of 0 selects the first row. Otherwise the row with that ID
                        // is selected (null if it is missing), and the ID is then cleared so it
                        // applies only once.
                        if (_updatedID == 0)
                            SelectedEntity = _entityList[0];
                        else
                        {
                            SelectedEntity = _entityList.Where(x => x.CodeID == _updatedID).FirstOrDefault();
                            _updatedID = 0;
                        }
                    }

            }
        }
    }
}
