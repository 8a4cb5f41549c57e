/*
 * Runs the list pane of Code entries: it loads the primary code types, lists codes of the selected
 * type filtered by search text and ChkDelete, and steers the "CodeDetails" region by navigating it
 * with Show, Edit, New and Save commands plus its own hash code. Selection changes, cancels,
 * deletes and type changes end in GetEntitiesByName or a Show navigation, so the detail pane
 * follows the list. Saves in the detail pane come back through CodeUpdatedEvent, subscribed in the
 * constructor.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Events;
using BELTATRO.Infra.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace BELTATRO.Infra.ViewModels
{
    public class CodeListViewModel : ListBoxViewModelBase<Code, ICodeService>
    {
        private IDialogService _dialogService;

        private bool _chkDelete;
        /// <summary>
        /// Passed to GetCodes as its last argument, so a change takes effect at the next
        /// GetEntitiesByName, for example from OnChecked.
        /// </summary>
        public bool ChkDelete
        {
            get { return _chkDelete; }
            set { SetProperty(ref _chkDelete, value); }
        }

        // Command
        public DelegateCommand CodeTypeChangedCommand { get; private set; }

        private ObservableCollection<CodeType> _primaryCodeTypes;
        public ObservableCollection<CodeType> PrimaryCodeTypes
        {
            get { return _primaryCodeTypes; }
            set { SetProperty(ref _primaryCodeTypes, value); }
        }

        private CodeType _selectedCodeType;
        /// <summary>
        /// Type whose codes are listed; it is also sent to the detail pane as the CodeType
        /// parameter.
        /// </summary>
        public CodeType SelectedCodeType
        {
            get { return _selectedCodeType; }
            set { SetProperty(ref _selectedCodeType, value); }
        }

        public CodeListViewModel(IEventAggregator eventAggregator, ICodeService codeService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
            : base(eventAggregator, codeService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            CodeTypeChangedCommand = new DelegateCommand(OnCodeTypeChanged);
            // Detail-pane saves arrive through OnUpdate.
            eventAggregator.GetEvent<CodeUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.Code"];
        }


        /// <summary>
        /// Setup runs only while the list is empty: it registers the detail view with its region,
        /// selects the first primary code type when any exist, and loads the codes.
        /// </summary>
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("CodeDetails", typeof(CodeDetails));

                GetCodeTypes();
                if (PrimaryCodeTypes.Count > 0)
                    SelectedCodeType = PrimaryCodeTypes[0];

                GetEntitiesByName();

                // This is required to publish the codePublished event immediately to update member's detail region.
                if (_entityList.Count == 0)
                {
                    NavigationParameters parameters = new NavigationParameters();
                    parameters.Add("Command", "Show");
                    parameters.Add("EntityCount", 0);
                    parameters.Add("HashCode", this.GetHashCode());

                    // EntityCount 0 makes the detail pane show its empty state.
                    _regionManager.RequestNavigate("CodeDetails", "CodeDetails", this.selectionNavigationCallback, parameters);
                }
            }
        }


        /// <summary>
        /// With no selection nothing happens; otherwise the detail pane is unlocked for the
        /// selected code.
        /// </summary>
        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                this.IsEditable = true;

                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Command", "Edit");
                parameters.Add("CodeID", _selectedEntity.CodeID);
                parameters.Add("CodeType", _selectedCodeType);
                parameters.Add("HashCode", this.GetHashCode());

                _regionManager.RequestNavigate("CodeDetails", "CodeDetails", parameters);
            }
        }


        /// <summary>
        /// No CodeID is sent; the detail pane saves the entity it holds, and its
        /// ConfirmNavigationRequest can refuse the request.
        /// </summary>
        protected sealed override void OnSave()
        {
            this.IsEditable = false;

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Command", "Save");
            parameters.Add("HashCode", this.GetHashCode());

            _regionManager.RequestNavigate("CodeDetails", "CodeDetails", this.saveNavigationCallback, parameters);
        }


        /// <summary>
        /// Returns the detail pane to read-only: an empty list asks for the empty state; otherwise,
        /// once a previous entity exists, the selection is shown again, falling back to
        /// _previousEntity when nothing is selected.
        /// </summary>
        protected sealed override void OnCancel()
        {
            this.IsEditable = true;

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Command", "Show");

            if (_entityList.Count == 0)
                parameters.Add("EntityCount", 0);
            else
            {
                if (_previousEntity != null)
                {
                    if (_selectedEntity == null)
                        _selectedEntity = _previousEntity;

                    parameters.Add("CodeID", _selectedEntity.CodeID);
                    parameters.Add("CodeType", _selectedCodeType);
                    parameters.Add("EntityCount", 1);
                }
            }

            parameters.Add("HashCode", this.GetHashCode());

            _regionManager.RequestNavigate("CodeDetails", "CodeDetails", this.selectionNavigationCallback, parameters);
        }

        protected sealed override void OnNew()
        {

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Command", "New");
            parameters.Add("CodeType", _selectedCodeType);
            parameters.Add("HashCode", this.GetHashCode());

            _regionManager.RequestNavigate("CodeDetails", "CodeDetails", this.newNavigationCallback, parameters);
        }


        /// <summary>
        /// Answering No in the confirmation ends without deleting. The index reselected after
        /// reload is the row before the deleted one, row 0 when the first row goes, or none when it
        /// was the only row. Example: deleting index 3 of 5 reloads 4 rows and selects index 2;
        /// deleting index 0 of 5 selects the new index 0.
        /// </summary>
        protected sealed override void OnDelete()
        {
            //confirm deletion
            bool isDelete = false;
            IDialogParameters parameters = new DialogParameters();
            // _selectedEntity is read without a null check, so a selection must exist when this
            // runs.
            string strMessage = string.Format((string)System.Windows.Application.Current.Resources["Question.DeletionConfirmation"], _selectedEntity.CodeName);
            parameters.Add("Message", strMessage);

            _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.No)
                    isDelete = true;
            });
            if (isDelete == true) return;

            int selectedIndex = _entityList.IndexOf(_selectedEntity);

            if (_entityList.Count == 1)
                selectedIndex = -1;
            else if (_entityList.Count > 1 && selectedIndex != 0)
                selectedIndex -= 1;

            _service.DeleteCode(_selectedEntity, _loginUser);

            GetEntitiesByName();

            // The bounds check leaves nothing selected when the reload returns fewer rows than the
            // computed index needs.
            this.SelectedEntity = selectedIndex >= 0 && selectedIndex < _entityList.Count ? _entityList[selectedIndex] : null;
        }

        protected sealed override void OnRefresh()
        {
            GetEntitiesByName();
            this.IsChanged = false;
        }


        /// <summary>
        /// Bound through CodeTypeChangedCommand; after reloading, a type with no codes also puts
        /// the detail pane into its empty state.
        /// </summary>
        public void OnCodeTypeChanged()
        {
            GetEntitiesByName();

            if (_entityList.Count == 0)
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Command", "Show");
                parameters.Add("EntityCount", 0);
                parameters.Add("HashCode", this.GetHashCode());

                _regionManager.RequestNavigate("CodeDetails", "CodeDetails", this.selectionNavigationCallback, parameters);
            }
        }

        public void GetCodeTypes()
        {
            PrimaryCodeTypes = new ObservableCollection<CodeType>(_service.GetCodeTypes());
        }


        /// <summary>
        /// A non-empty _status skips the navigation for this one change and is cleared, so the next
        /// selection change navigates again.
        /// </summary>
        protected sealed override void OnSelectionChanged()
        {
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Command", "Show");
                parameters.Add("EntityCount", 1);

                parameters.Add("CodeID", _selectedEntity.CodeID);
                parameters.Add("CodeType", _selectedCodeType);
                parameters.Add("HashCode", this.GetHashCode());

                _regionManager.RequestNavigate("CodeDetails", "CodeDetails", this.selectionNavigationCallback, parameters);
            }

            if (_status != "")
                _status = "";
        }


        /// <summary>
        /// Reloads codes for the selected type, search text and ChkDelete and sets the row count
        /// text, e.g. "(12)". When rows exist and the selection is missing or differs from
        /// _previousEntity, the first row is selected unless _updatedID names a code.
        /// </summary>
        protected sealed override void GetEntitiesByName()
        {
            EntityList = new ObservableCollection<Code>(_service.GetCodes(_selectedCodeType, null, _searchText, ChkDelete));

            this.NumberOfRows = "(" + _entityList.Count.ToString() + ")";


            //If the selected codeTypes changed, then select the first code item.
            if (_entityList.Count >= 1)
                if (_selectedEntity == null || _selectedEntity != _previousEntity)
                    if (_updatedID == 0)
                        this.SelectedEntity = _entityList[0];
                    else
                    {
                        // When _updatedID is not in the list, FirstOrDefault gives null and
                        // nothing is selected; clearing the id makes later reloads fall back to
                        // the first row.
                        var codes = _entityList.Where(x => x.CodeID == _updatedID).FirstOrDefault();
                        this.SelectedEntity = codes;
                        _updatedID = 0;
                    }
        }


        /// <summary>
        /// Reloads the list with the current ChkDelete value and search text.
        /// </summary>
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByName();
        }
    }
}
