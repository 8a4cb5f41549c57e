/*
 * Lists the values of one selected ExtraAttribute and drives the ExtraAttributeDetails region by
 * sending navigation requests whose Command is Show, Edit, New or Save, each tagged with this
 * instance's RuntimeHelpers hash. Attributes themselves are added, edited and deleted through
 * dialogs. After such a change, OnExtraAttributeUpdate reloads the attributes and restores the
 * selection by position. The fields _status and _updatedID carry state from an update into the
 * next reload: GetEntitiesByName selects the value whose ID matches _updatedID, and
 * OnSelectionChanged skips one Show request while _status is set.
 */
using BELTATRO.Core;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class ExtraAttributeListViewModel : ListBoxViewModelBase<ExtraAttributeValue, IExtraAttributeService>
    {
		#region "Variables"
		private IDialogService _dialogService;
        private ObservableCollection<ExtraAttribute> _extraAttributes;
        private ExtraAttribute _selectedExtraAttribute;
        /// <summary>
        /// True only while the selected attribute's value type is named Code; kept in step by the
        /// SelectedExtraAttribute setter.
        /// </summary>
        private bool _isValueEditable;
        #endregion

        #region "Command"
        public DelegateCommand<object> ExtraAttributeChangedCommand { get; private set; }
        public DelegateCommand NewExtraAttributeCommand { get; private set; }
        public DelegateCommand<object> ModifyExtraAttributeCommand { get; private set; }
        public DelegateCommand<object> DeleteExtraAttributeCommand { get; private set; }
        #endregion

        #region "Constructor"
        public ExtraAttributeListViewModel(IEventAggregator eventAggregator, IExtraAttributeService extraAttributeService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
            : base(eventAggregator, extraAttributeService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            // Attribute-level actions get their own commands here; value-level New, Edit, Save,
            // Cancel and Delete arrive through the base-class overrides below.
            ExtraAttributeChangedCommand = new DelegateCommand<object>(OnExtraAttributeChanged);
            NewExtraAttributeCommand = new DelegateCommand(OnNewExtraAttribute);
            ModifyExtraAttributeCommand = new DelegateCommand<object>(OnModifyExtraAttribute);
            DeleteExtraAttributeCommand = new DelegateCommand<object>(OnDeleteExtraAttribute);
            // The details view publishes ExtraAttributeValueUpdatedEvent after each save; OnUpdate
            // is registered as its handler.
            eventAggregator.GetEvent<ExtraAttributeValueUpdatedEvent>().Subscribe(OnUpdate);
            _title = (string)Application.Current.Resources["Title.ExtraAttribute"];
        }
        #endregion

        #region "Properties"
        public ObservableCollection<ExtraAttribute> ExtraAttributes
        {
            get
            {
                // Created on first read, so callers such as OnLoad and GetExtraAttributes never
                // see null.
                if (_extraAttributes == null) _extraAttributes = new ObservableCollection<ExtraAttribute>();
                return _extraAttributes;
            }
            set
            {
                SetProperty(ref _extraAttributes, value);
            }
        }

        public ExtraAttribute SelectedExtraAttribute
        {
            get { return _selectedExtraAttribute; }
            set
            {
                SetProperty(ref _selectedExtraAttribute, value);
                // Values are editable only for attributes whose value type CodeName equals Code; a
                // null selection disables editing. This setter does not reload the value list.
                if (_selectedExtraAttribute != null && _selectedExtraAttribute.ExtraAttributeValueType.CodeName.Equals("Code"))
                    IsValueEditable = true;
                else
                    IsValueEditable = false;
            }
        }

        public bool IsValueEditable
        {
            get { return _isValueEditable; }
            set { SetProperty(ref _isValueEditable, value); }
        }
        #endregion

        #region "Overridables"
        protected sealed override void OnLoad()
        {
            // Setup runs only while no values are loaded; once values are present, later loads do
            // nothing here.
            if (_entityList.Count == 0)
            {
                _regionManager.RegisterViewWithRegion("ExtraAttributeDetails", typeof(Views.ExtraAttributeDetails));
                GetExtraAttributes();

                // Selects the first attribute when any exist; the values for it are fetched
                // separately through GetEntitiesByName.
                if (ExtraAttributes.Count > 0) SelectedExtraAttribute = ExtraAttributes[0];
            }
        }

        /// <summary>
        /// Reloads attributes after a dialog change. The selection's position is read before the
        /// reload so the same slot can be reselected. For example, with five attributes and the
        /// third selected, Index 2 reselects ExtraAttributes[2]; an out-of-range Index falls back
        /// to the first. A hash from another instance only marks the list as changed.
        /// </summary>
        private void OnExtraAttributeUpdate(EventArgsStrInt args)
        {
            // A non-empty _status makes the next OnSelectionChanged skip its Show request.
            _status = args.Type; // NEW, Update
            _updatedID = args.ID;
            _hash = RuntimeHelpers.GetHashCode(this);

            int Index = this.ExtraAttributes.IndexOf(_selectedExtraAttribute);
            if (_hash == args.HashCode)
            {
                GetExtraAttributes();

                if (ExtraAttributes.Count > 0 && Index >= 0 && Index < ExtraAttributes.Count)
                    SelectedExtraAttribute = ExtraAttributes[Index];
                else
                    if (ExtraAttributes.Count > 0) SelectedExtraAttribute = ExtraAttributes[0];
            }
            else
            {
                IsChanged = true;
            }
        }
        /// <summary>
        /// Does nothing without a selected value; the details view keeps its current entity and
        /// only becomes writable.
        /// </summary>
        protected sealed override void OnEdit()
        {
            if (_selectedEntity != null)
            {
                IsEditable = true;
                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Edit");
                param.Add("ExtraAttributeValueID", _selectedEntity.ExtraAttributeValueID);
                param.Add("ExtraAttribute", _selectedExtraAttribute);
                param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("ExtraAttributeDetails", "ExtraAttributeDetails", param);
            }
        }
        

        /// <summary>
        /// Save is carried out as a navigation: the details view's ConfirmNavigationRequest
        /// validates first, its OnNavigatedTo persists, and saveNavigationCallback receives the
        /// navigation result.
        /// </summary>
        protected sealed override void OnSave()
        {
            IsEditable = false;  // false 상태에서 OnSelectionChanged ()를 조심하시오

            // 상세 정보 바인딩되어있는 곳에 Save를 한다 navigate... and back
            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Save");
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("ExtraAttributeDetails", "ExtraAttributeDetails", saveNavigationCallback, param);
        }

        /// <summary>
        /// Discards edits by asking the details view to re-show the stored value, marking the list
        /// editable again.
        /// </summary>
        protected sealed override void OnCancel()
        {
            IsEditable = true;  // false 상태에서 OnSelectionChanged ()를 조심하시오

            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "Show");

            // An EntityCount of 0 is sent when the list is empty, and 1 otherwise.
            if (this._entityList.Count == 0) param.Add("EntityCount", 0);
            else
            {
                // 신규 저장을 했을 때 selectedEntity를 살린다 (적어도 왼쪽 List 창에서는 알아야한다)
                if (_previousEntity != null)
                {
                    if (_selectedEntity == null) _selectedEntity = _previousEntity;
                }
            }

            // ID 0 is sent when nothing is selected, even after the fallback to _previousEntity.
            param.Add("ExtraAttributeValueID", _selectedEntity != null ? _selectedEntity.ExtraAttributeValueID : 0);
            param.Add("ExtraAttribute", _selectedExtraAttribute);
            if (this._entityList.Count != 0) param.Add("EntityCount", 1);
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("ExtraAttributeDetails", "ExtraAttributeDetails", selectionNavigationCallback, param);
        }

        /// <summary>
        /// Asks the details view for a blank value under the current attribute;
        /// newNavigationCallback receives the result.
        /// </summary>
        protected sealed override void OnNew()
        {
            NavigationParameters param = new NavigationParameters();
            param.Add("Command", "New");
            param.Add("ExtraAttribute", _selectedExtraAttribute);
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            _regionManager.RequestNavigate("ExtraAttributeDetails", "ExtraAttributeDetails", newNavigationCallback, param);
        }

        protected sealed override void OnDelete()
        {
            bool isDelete = false;
            IDialogParameters param = new DialogParameters();

            string message = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], _selectedEntity.ExtraAttributeValueName);


            param.Add("Message", message);
            // Prism's ShowDialog is modal, so isDelete is settled before the next statement;
            // deletion proceeds unless the user answers No.
            _dialogService.ShowDialog("ConfirmationDialog", param, r =>
            {
                if (r.Result == ButtonResult.No) isDelete = true;
            });

            if (isDelete == false)
            {
                // Chooses the row to select after the reload: a one-row list gives -1, otherwise
                // the row above the deleted one, or row 0 when the first was deleted. Example:
                // three rows with index 2 deleted gives Index 1; deleting index 0 keeps 0, which
                // is then the former second row.
                int Index = _entityList.IndexOf(_selectedEntity);

                if (_entityList.Count == 1) Index = -1;
                else if (_entityList.Count > 1)
                {
                    if (Index != 0) Index--;
                }

                _service.DeleteExtraAttributeValue(_selectedEntity, _loginUser);
                GetEntitiesByName();

                // With -1, _previousEntity is reselected only if IndexOf still finds it in the
                // reloaded list.
                if (Index == -1)
                {
                    if (_previousEntity != null)
                    {
                        int _index = _entityList.IndexOf(_previousEntity);
                        if (_index != -1) SelectedEntity = _previousEntity;
                    }
                }
                else
                    SelectedEntity = _entityList[Index];
            }
        }

        protected sealed override void OnRefresh()
        {
            GetEntitiesByName();
            // Reloading from the service clears the changed marker that another instance's update
            // may have set.
            IsChanged = false;
        }

        /// <summary>
        /// The command parameter must be the ComboBox itself; after the values for the newly chosen
        /// attribute are loaded, its drop-down is closed.
        /// </summary>
        public void OnExtraAttributeChanged(object parameter)
        {
            GetEntitiesByName();
            ((ComboBox)parameter).IsDropDownOpen = false;
        }

        public void OnNewExtraAttribute()
        {
            // Open dialog for getting new extra attribute
            IDialogParameters param = new DialogParameters();
            param.Add("mode", Mode.New);
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));

            _dialogService.ShowDialog("ExtraAttributeDialog", param, r =>
            {
                // On OK, the new ID is passed to OnExtraAttributeUpdate with this instance's own
                // hash, so the hash check there passes and the attributes reload.
                if (r.Result == ButtonResult.OK)
                    OnExtraAttributeUpdate(new EventArgsStrInt("NEW", r.Parameters.GetValue<ExtraAttribute>("ExtraAttribute").ExtraAttributeID, RuntimeHelpers.GetHashCode(this)));
            });
        }

        public void OnModifyExtraAttribute(object parameter)
        {
            // The attribute is captured before the dialog opens, so the callback reports the ID of
            // the attribute that was edited.
            ExtraAttribute extraAttribute = _selectedExtraAttribute;

            // Open dialog for modifying the extra attribute
            IDialogParameters param = new DialogParameters();
            param.Add("mode", Mode.Edit);
            param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
            param.Add("ExtraAttribute", extraAttribute);

            _dialogService.ShowDialog("ExtraAttributeDialog", param, r =>
            {
                if (r.Result == ButtonResult.OK)
                    OnExtraAttributeUpdate(new EventArgsStrInt("Update", extraAttribute.ExtraAttributeID, RuntimeHelpers.GetHashCode(this)));
            });
        }

        public void OnDeleteExtraAttribute(object parameter)
        {
            bool isDelete = false;
            IDialogParameters param = new DialogParameters();

            string message = string.Format((string)Application.Current.Resources["Question.DeletionConfirmation"], _selectedExtraAttribute.ExtraAttributeName);

            param.Add("Message", message);
            // Same modal confirmation pattern as OnDelete: anything but No deletes.
            _dialogService.ShowDialog("ConfirmationDialog", param, r =>
            {
                if (r.Result == ButtonResult.No) isDelete = true;
            });

            if (isDelete == false)
            {
                _service.DeleteExtraAttribute(_selectedExtraAttribute, _loginUser);
                // Index is read before removal so a neighbour can be chosen: deleting index 2
                // selects the new index 1; deleting index 0 selects whatever is now first, or null
                // when none remain.
                int Index = ExtraAttributes.IndexOf(_selectedExtraAttribute);
                ExtraAttributes.Remove(_selectedExtraAttribute);
                    
                // When the deleted attribute was first in the list, the new first attribute is selected.
                if (Index != 0) SelectedExtraAttribute = ExtraAttributes[Index - 1];
                else SelectedExtraAttribute = ExtraAttributes.Count > 0 ? ExtraAttributes[0] : null;
            }
        }

        /// <summary>
        /// Merges the service list into ExtraAttributes by ExtraAttributeID. Matches are updated in
        /// place, keeping the same objects so SelectedExtraAttribute and the positions used by
        /// OnExtraAttributeUpdate stay valid. Unmatched attributes are appended at the end.
        /// </summary>
        public void GetExtraAttributes()
        {
            ObservableCollection<ExtraAttribute> extraAttribute = _service.GetExtraAttributes(false);

            // Editing data is no synced with server data, therefore new item is added or deleted items are removed
            foreach (ExtraAttribute ea in extraAttribute)
            {
                ExtraAttribute AddedEA = ExtraAttributes.ToList().Find(eao => eao.ExtraAttributeID == ea.ExtraAttributeID);

                // If the data already exists in the collection, update the information
                if (AddedEA != null)
                {
                    // Update the displayed information with server data
                    AddedEA.ExtraAttributeName = ea.ExtraAttributeName;
                    AddedEA.ExtraAttributeDescription = ea.ExtraAttributeDescription;
                    AddedEA.ExtraAttributeGroup = ea.ExtraAttributeGroup;
                    AddedEA.ExtraAttributeValueType = ea.ExtraAttributeValueType;
                    AddedEA.ModifiedDate = ea.ModifiedDate;
                }
                else
                {
                    // Add new data so that it does not miss
                    ExtraAttributes.Add(ea);
                }
            }
        }
        #endregion

        /// <summary>
        /// With a selection and no pending _status, the details view shows that value; a null
        /// selection shows the empty state through EntityCount 0. If _status is set and a value is
        /// selected, nothing is sent. _status is cleared at the end either way, so only one change
        /// is skipped.
        /// </summary>
        protected sealed override void OnSelectionChanged()
        {
            if (_selectedEntity != null && _status == "")
            {
                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Show");
                param.Add("EntityCount", 1);
                param.Add("ExtraAttributeValueID", _selectedEntity.ExtraAttributeValueID);
                param.Add("ExtraAttribute", _selectedExtraAttribute);
                param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("ExtraAttributeDetails", "ExtraAttributeDetails", selectionNavigationCallback, param);
            }
            else if (_selectedEntity == null)
            {
                NavigationParameters param = new NavigationParameters();
                param.Add("Command", "Show");
                param.Add("EntityCount", 0);
                param.Add("HashCode", RuntimeHelpers.GetHashCode(this));
                _regionManager.RequestNavigate("ExtraAttributeDetails", "ExtraAttributeDetails", selectionNavigationCallback, param);
            }

            if (_status != "") _status = "";
        }

        /// <summary>
        /// Does nothing until an attribute is selected; otherwise it replaces EntityList with that
        /// attribute's values matching _searchText and shows the count in brackets, for example
        /// (12).
        /// </summary>
        protected sealed override void GetEntitiesByName()
        {
            if (_selectedExtraAttribute != null)
            {
                this.EntityList = new ObservableCollection<ExtraAttributeValue>(_service.GetExtraAttributeValues(_selectedExtraAttribute, _searchText, false));
                NumberOfRows = "(" + _entityList.Count.ToString() + ")";

                // A nonzero _updatedID selects the matching value once and is then reset to 0, so
                // later reloads fall back to the first row; if no value matches, SelectedEntity
                // becomes null.
                if (_entityList.Count >= 1 && (_selectedEntity == null || _selectedEntity != _previousEntity)) // 맨 첨 or cancel 시만 동작해야함
                    if (_updatedID == 0) SelectedEntity = _entityList[0];
                    else
                    {
                        ExtraAttributeValue Value = _entityList.Where(x => x.ExtraAttributeValueID == _updatedID).FirstOrDefault();
                        SelectedEntity = Value;
                        _updatedID = 0;
                    }
            }
        }
    }
}
