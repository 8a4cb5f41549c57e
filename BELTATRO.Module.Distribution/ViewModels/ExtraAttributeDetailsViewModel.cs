/*
 * Backs the details pane for one ExtraAttributeValue and its translation rows, driven entirely by
 * Prism navigation requests whose Command parameter is New, Show, Edit or Save. Before a request
 * is carried out, ConfirmNavigationRequest can veto it, either after asking the user about pending
 * changes or when Save validation fails. OnNavigatedTo then creates, loads or persists the entity.
 * Translation rows carry a ListAction flag: OnNew and OnDelete change the list in memory, Filter
 * hides rows flagged Delete, and SetInitialization clears the flags once the data matches the
 * store. The HashCode received with each request is echoed in the update event published after a
 * save.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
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
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;


namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Implementing IConfirmNavigationRequest makes Prism consult ConfirmNavigationRequest before
    /// each navigation request on this view's region is carried out, including the Save request
    /// sent by the list view model.
    /// </summary>
    public class ExtraAttributeDetailsViewModel : ListDetailsViewModelBase<ExtraAttributeValue, IExtraAttributeService>, INavigationAware, IConfirmNavigationRequest
    {
		#region "Variables"
		private IDialogService _dialogService;
        private CultureCodes _cultureCodes;
        #endregion
        #region "Properties"
        public CultureCodes Cultures
        {
            get { return _cultureCodes; }
            set { SetProperty(ref _cultureCodes, value); }
        }

        private ObservableCollection<ExtraAttribute> _extraAttributeTypes;
        public ObservableCollection<ExtraAttribute> ExtraAttributeTypes
        {
            get { return _extraAttributeTypes; }
            set { SetProperty(ref _extraAttributeTypes, value); }
        }

        /// <summary>
        /// Every OnNavigatedTo call clears this first, so it stays true only from a New request
        /// until the next request arrives.
        /// </summary>
        private bool _isNew;
        public bool IsNew
        {
            get { return _isNew; }
            set { SetProperty(ref _isNew, value); }
        }

        /// <summary>
        /// Default view over Entity.ExtraAttributeValueTranslationList; each path that swaps the
        /// entity or edits the list reassigns it so bindings follow the current list.
        /// </summary>
        private ICollectionView _extraAttributeValueTranslationCollection;
        public ICollectionView ExtraAttributeValueTranslationCollection
        {
            get { return _extraAttributeValueTranslationCollection; }
            set { SetProperty(ref _extraAttributeValueTranslationCollection, value); }
        }

        /// <summary>
        /// Rows flagged Delete are hidden from the view but stay in the entity's list so the
        /// deletion travels with the entity; rows flagged None, Add or Modify remain visible.
        /// </summary>
        private bool Filter(Object extraAttributeValueTranslation)
        {
            ExtraAttributeValueTranslation ecd = (extraAttributeValueTranslation as ExtraAttributeValueTranslation);
            if (ecd.Action == ListAction.Delete) return false;
            else return true;
        }
        #endregion

        /// <summary>
        /// Only the dialog service and culture codes are kept here; the entity service, login user
        /// and event aggregator are handed to the base class.
        /// </summary>
        public ExtraAttributeDetailsViewModel(IExtraAttributeService codeService,
            ILoginUser loginUser,
            IEventAggregator ea,
            IDialogService dialogService,
            IPrivilegeService privilegeService,
            MenuLevelCodes menuLevelCodes,
            CultureCodes cultureCodes) : base(codeService, loginUser, ea)
        {
            _dialogService = dialogService;
            _cultureCodes = cultureCodes;
        }

        #region "Overridables"
        protected sealed override void OnNew()
        {
            // Appends one blank translation row flagged Add, so if it is deleted before saving,
            // OnDelete drops it outright instead of flagging it.
            this.Entity.ExtraAttributeValueTranslationList.Add(new ExtraAttributeValueTranslation() { Action = ListAction.Add });
            // GetDefaultView returns the single default view WPF keeps for this list, so a filter
            // set on it earlier still applies.
            ExtraAttributeValueTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.ExtraAttributeValueTranslationList);
        }

        protected sealed override void OnDelete()
        {
            // Check if there is any selected items first
            if (Entity.ExtraAttributeValueTranslationList.Any(mt => mt.IsSelected) == false)
            {
                // Nothing is selected: the user is informed and the list is left untouched; the
                // empty callback ignores the dialog result.
                IDialogParameters param = new DialogParameters();
                string message = (string)Application.Current.Resources["Information.NotSelected"];
                param.Add("Message", message);
                _dialogService.ShowDialog("InformationDialog", param, r =>
                {
                }, "InformDialogWindow");
            }
            else
            {
                // First, remove newly created translations that are marked as selected
                foreach (ExtraAttributeValueTranslation ecc in Entity.ExtraAttributeValueTranslationList.ToList())
                {
                    // Rows added since the last load have no stored counterpart, so removing them
                    // is enough; the loop walks a ToList copy because removing from the collection
                    // being enumerated would throw.
                    if (ecc.Action == ListAction.Add && ecc.IsSelected == true)
                    {
                        Entity.ExtraAttributeValueTranslationList.Remove(ecc);
                    }
                }

                // Second, mark existing translations to be deleted
                foreach (ExtraAttributeValueTranslation ecc in Entity.ExtraAttributeValueTranslationList)
                {
                    if (ecc.IsSelected == true)
                    {
                        // Stored rows, changed or not, are tagged Delete.
                        if (ecc.Action == ListAction.None || ecc.Action == ListAction.Modify)
                        {
                            ecc.Action = ListAction.Delete;
                            // Deselecting the hidden row keeps it from counting toward the
                            // Any(IsSelected) check at the top of a later delete.
                            ecc.IsSelected = false;
                        }
                    }
                }

                ExtraAttributeValueTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.ExtraAttributeValueTranslationList);
                // Assigning Filter makes the view re-evaluate its rows, so rows just flagged
                // Delete disappear from the grid.
                ExtraAttributeValueTranslationCollection.Filter = Filter;
            }
        }

        protected sealed override void OnRefresh()
        {
            ExtraAttributeValueTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.ExtraAttributeValueTranslationList);
        }

        /// <summary>
        /// Sets Action None and IsInitialized true on the entity and every translation, which is
        /// exactly what ConfirmNavigationRequest inspects for pending work; it runs only after a
        /// load or after a save that yielded an ID.
        /// </summary>
        private void SetInitialization()
        {
            // 초기화
            Entity.Action = ListAction.None;
            Entity.IsInitialized = true;

            foreach (ExtraAttributeValueTranslation ecc in this.Entity.ExtraAttributeValueTranslationList.ToList())
            {
                ecc.Action = ListAction.None;
                ecc.IsInitialized = true;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            // The sender's RuntimeHelpers hash is stored so the update event published after a
            // save can name the list view model that requested it.
            _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");
            ExtraAttribute extraAttribute = navigationContext.Parameters.GetValue<ExtraAttribute>("ExtraAttribute");
            ExtraAttributeValue entity = null;
            int entityID = -1;

            IsNew = false;
            
            switch (command)
            {
                case "New":
                    IsReadOnly = false;
                    // New: a fresh value bound to the ExtraAttribute passed in, with the base's
                    // _propertyChangedEventHandler attached through setEventHandler before any
                    // edit.
                    Entity = new ExtraAttributeValue();
                    Entity.ExtraAttribute = extraAttribute;
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    ExtraAttributeValueTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.ExtraAttributeValueTranslationList);

                    IsChanged = false;
                    IsNew = true;

                    break;

                case "Show":
                    // EntityCount 0 means the list has nothing to show: Nothing is set and the
                    // current Entity is left as it was.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        entityID = navigationContext.Parameters.GetValue<int>("ExtraAttributeValueID");
                        // The stored value is loaded by ID, but its ExtraAttribute is taken from
                        // the navigation parameter.
                        entity = _entityService.GetExtraAttributeValueByID(entityID);
                        Entity = entity;
                        Entity.ExtraAttribute = extraAttribute;
                        Entity.setEventHandler(_propertyChangedEventHandler);
                        ExtraAttributeValueTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.ExtraAttributeValueTranslationList);
                        ExtraAttributeValueTranslationCollection.Filter = Filter;
                        Nothing = false;
                        SetInitialization();
                    }

                    IsReadOnly = true;
                    IsChanged = false;
                    break;

                // Edit keeps the current Entity and only unlocks it; no ID is read for this
                // command.
                case "Edit":
                    IsReadOnly = false;
                    IsChanged = false;

                    break;

                case "Save":
                    // An ID of 0 means the value was never stored. A nonzero ID returned by the
                    // add is written back and announced as NEW. A 0 return leaves the form
                    // editable and publishes nothing.
                    if (_entity.ExtraAttributeValueID == 0)
                    {
                        int id = _entityService.AddExtraAttributeValue(_entity, _loginUser);

                        if (id != 0)
                        {
                            _entity.ExtraAttributeValueID = id;
                            entity = _entity;
                            IsReadOnly = true;
                            IsChanged = false;
                            _eventAggregator.GetEvent<ExtraAttributeValueUpdatedEvent>().Publish(new EventArgsStrInt("NEW", id, _hashcode));
                        }
                    }
                    else
                    {
                        // Stored values are updated and announced as Update with their own ID.
                        _entityService.UpdateExtraAttributeValue(_entity, _loginUser);
                        IsReadOnly = true;
                        IsChanged = false;
                        _eventAggregator.GetEvent<ExtraAttributeValueUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.ExtraAttributeValueID, _hashcode));
                    }

                    ExtraAttributeValueTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.ExtraAttributeValueTranslationList);
                    // Flags are cleared only once the entity has an ID, so after a failed add the
                    // pending flags remain and ConfirmNavigationRequest still reports unsaved
                    // work.
                    if (_entity.ExtraAttributeValueID != 0) SetInitialization();
                    Nothing = false;
                    break;
            }
        }

        /// <summary>
        /// Decides whether the requested navigation may go ahead, calling continuationCallback
        /// exactly once with the decision.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool result = true;
            string command = navigationContext.Parameters.GetValue<string>("Command");

            // Pending work means IsChanged, an entity flagged Add, Modify or Delete, or any
            // translation so flagged; Save requests bypass this check because they exist to
            // persist that work.
            if ((IsChanged == true || (Entity != null && (Entity.Action == ListAction.Delete || Entity.Action == ListAction.Add || Entity.Action == ListAction.Modify)) || (Entity != null && Entity.ExtraAttributeValueTranslationList != null && Entity.ExtraAttributeValueTranslationList.Any(ct => ct.Action == ListAction.Delete || ct.Action == ListAction.Add || ct.Action == ListAction.Modify))) && command.Equals("Save") == false)
            {
                IDialogParameters param = new DialogParameters(); 
                param.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // Prism's ShowDialog is modal, so the callback has already set result before
                // continuationCallback runs; answering No keeps the user on the current record.
                _dialogService.ShowDialog("ConfirmationDialog", param, r =>
                {
                    if (r.Result == ButtonResult.No) result = false;
                });
            }
            else if (command.Equals("Save"))
            {
                // For Save, navigation is refused when ValidateProperties returns true, in which
                // case OnNavigatedTo never reaches its Save branch.
                if (_entity.ValidateProperties())
                {
                    result = false;
                }
            }

            continuationCallback(result);
        }
        #endregion

        /// <summary>
        /// Both INavigationAware members are routed to the same-named IsNavigationTarget and
        /// OnNavigatedFrom reachable on this instance, which are not declared in this class.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext) => this.IsNavigationTarget(navigationContext);
        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext) => this.OnNavigatedFrom(navigationContext);
    }
}
