/*
 * Drives the detail pane for one Code and its list of translations, reacting to region-navigation
 * requests whose "Command" parameter is New, Show, Edit or Save. Each translation row carries a
 * ListAction state (Insert, Unchanged, Update, Destroy). OnDelete changes those states, Filter
 * hides Destroy rows from the bound view, and SetInitialization resets every state to Unchanged
 * after a load or save. Prism first calls ConfirmNavigationRequest, which asks about pending
 * changes or validates on Save, and only if that passes does OnNavigatedTo run the command. Saves
 * go through the code service and are announced with a CodeUpdatedEvent carrying the requester's
 * hash code.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using BELTATRO.Core.Events;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;

namespace BELTATRO.Infra.ViewModels
{
    public class CodeDetailsViewModel : ListDetailsViewModelBase<Code, ICodeService>, INavigationAware, IConfirmNavigationRequest
        {
        private IDialogService _dialogService;

        private CultureCodes _cultureCodes;
        public CultureCodes Cultures
        {
            get { return _cultureCodes; }
            set { SetProperty(ref _cultureCodes, value); }
        }

        /// <summary>
        /// Sub code types of the shown code's type, filled by GetSubCodeTypes; Show also uses this
        /// list to resolve the entity's SubCodeType object from its SubCodeTypeID.
        /// </summary>
        private ObservableCollection<CodeType> _secondaryCodeTypes;
        public ObservableCollection<CodeType> SecondaryCodeTypes
        {
            get { return _secondaryCodeTypes; }
            set { SetProperty(ref _secondaryCodeTypes, value); }
        }
        /// <summary>
        /// True only after a New command; every navigation resets it to false first.
        /// </summary>
        private bool _isNew;
        public bool IsNew
        {
            get { return _isNew; }
            set { SetProperty(ref _isNew, value); }
        }

        /// <summary>
        /// Default view over the entity's CodeTranslationList, reassigned after each change so the
        /// grid rebinds; the Filter is attached after Show and after a delete.
        /// </summary>
        private ICollectionView _codeTranslationCollection;
        public ICollectionView CodeTranslationCollection
        {
            get { return _codeTranslationCollection; }
            set { SetProperty(ref _codeTranslationCollection, value); }
        }

        /// <summary>
        /// Rows marked Destroy stay in CodeTranslationList so the save can remove them from the
        /// database, but this predicate keeps them out of the grid.
        /// </summary>
        private bool Filter(object codeTranslation)
        {
            CodeTranslation _codeTranslation = codeTranslation as CodeTranslation;

            if (_codeTranslation.Action == ListAction.Destroy)
                return false;
            else
                return true;
        }


        /// <summary>
        /// codeService, loginUser and ea go to the base class; the dialog service and culture codes
        /// are kept in fields here.
        /// </summary>
        public CodeDetailsViewModel(ICodeService codeService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService,
            IPrivilegeService privilegeService, MenuLevelCodes menuLevelCodes, CultureCodes cultureCodes)
            : base(codeService, loginUser, ea)
        {
            _dialogService = dialogService;
            _cultureCodes = cultureCodes;
        }


        /// <summary>
        /// Adds a blank translation row in the Insert state; that state lets OnDelete drop the row
        /// straight from the list later.
        /// </summary>
        protected sealed override void OnNew()
        {
            _entity.CodeTranslationList.Add(new CodeTranslation() { Action = ListAction.Insert });
            CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
        }

        /// <summary>
        /// Acts on ticked rows (IsSelected); with none ticked it shows an information dialog and
        /// stops. Example: ticked rows A (Insert) and B (Unchanged) end with A gone from the list
        /// and B kept as Destroy, unticked and hidden by the filter.
        /// </summary>
        protected sealed override void OnDelete()
        {

            if (_entity.CodeTranslationList.Any(mt => mt.IsSelected) == false)
            {
                IDialogParameters parameters = new DialogParameters();
                string strMessage = (string)System.Windows.Application.Current.Resources["Information.NotSelected"];
                parameters.Add("Message", strMessage);

                _dialogService.ShowDialog("InformationDialog", parameters, r =>

                {
                }, "InformDialogWindow");

                return;
            }

            //Delete new rows from the list without DB query
            foreach (CodeTranslation codeTranslation in _entity.CodeTranslationList.ToList())
            {
                if (codeTranslation.Action == ListAction.Insert && codeTranslation.IsSelected == true)
                {
                    // Removing here does not disturb the loop, which walks the ToList copy rather
                    // than the list itself.
                    _entity.CodeTranslationList.Remove(codeTranslation);
                }
            }


            //Mark selected stored items as deleted so that they are removed from the DB.
            foreach (CodeTranslation codeTranslation in _entity.CodeTranslationList)
            {

                // Stored rows (Unchanged or Update) become Destroy. Rows already Destroy keep
                // their state, and their tick stays set.
                if (codeTranslation.IsSelected == true)
                {
                    if (codeTranslation.Action == ListAction.Unchanged || codeTranslation.Action == ListAction.Update)
                    {
                        codeTranslation.Action = ListAction.Destroy;
                        codeTranslation.IsSelected = false;
                    }

                }
            }


            CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
            // The filter makes the rows just marked Destroy drop out of the grid.
            CodeTranslationCollection.Filter = new Predicate<object>(Filter);
        }


        protected sealed override void OnRefresh()
        {
            CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
        }


        /// <summary>
        /// Marks the entity and every translation Unchanged and initialized, so after a load or
        /// save ConfirmNavigationRequest sees nothing pending.
        /// </summary>
        private void SetInitialization()
        {
            _entity.Action = ListAction.Unchanged;
            _entity.IsInitialized = true;

            foreach (CodeTranslation codeTranslation in _entity.CodeTranslationList.ToList())
            {
                codeTranslation.Action = ListAction.Unchanged;
                codeTranslation.IsInitialized = true;
            }
        }


        public void GetSubCodeTypes(int codeTypeId)
        {
            SecondaryCodeTypes = new ObservableCollection<CodeType>(_entityService.GetSubCodeTypes(codeTypeId));
        }



        /// <summary>
        /// New builds an editable empty Code of the passed CodeType; Show loads a code by CodeID
        /// (or sets Nothing when EntityCount is 0) and makes the pane read-only; Edit only unlocks
        /// the entity already shown; Save adds or updates the current entity.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            // The hash code identifies the list view model that sent the request and is sent back
            // in CodeUpdatedEvent.
            _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");
            CodeType codeType = navigationContext.Parameters.GetValue<CodeType>("CodeType");

            Code selectedCode = null; int codeID = -1;

            this.IsNew = false;

            switch (command)
            {
                case "New":
                    IsReadOnly = false;

                    this.Entity = new Code();
                    this.Entity.CodeType = codeType;

                    this.Entity.setEventHandler(this._propertyChangedEventHandler);

                    this.CodeTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.CodeTranslationList);
                    this.IsChanged = false;
                    this.IsNew = true;
                    break;

                case "Show":
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        codeID = navigationContext.Parameters.GetValue<int>("CodeID");
                        selectedCode = _entityService.GetCodeByID(codeID);

                        // Sub types must be loaded before the binding step below, which looks
                        // SubCodeType up in SecondaryCodeTypes.
                        GetSubCodeTypes(codeType.CodeTypeID);

                        //Bind
                        if (selectedCode.SubCodeTypeID != null && selectedCode.SubCodeTypeID != 0)
                            selectedCode.SubCodeType = SecondaryCodeTypes.ToList().Find(ct => ct.CodeTypeID == selectedCode.SubCodeTypeID);

                        this.Entity = selectedCode;
                        // CodeType comes from the navigation parameter, replacing the value the
                        // service returned.
                        this.Entity.CodeType = codeType;

                        this.Entity.setEventHandler(this._propertyChangedEventHandler);

                        this.CodeTranslationCollection = CollectionViewSource.GetDefaultView(this.Entity.CodeTranslationList);
                        this.CodeTranslationCollection.Filter = new Predicate<object>(Filter);

                        SetInitialization();

                        Nothing = false;
                    }
                    IsReadOnly = true;
                    this.IsChanged = false;
                    break;

                case "Edit":
                    IsReadOnly = false;
                    this.IsChanged = false;
                    break;

                case "Save":

                    // CodeID 0 marks an entity never stored; AddCode returns the new id, and a
                    // result of 0 leaves the pane editable and publishes nothing.
                    if (_entity.CodeID == 0)
                    {
                        int result = _entityService.AddCode(_entity, _loginUser);
                        if (result != 0)
                        {
                            _entity.CodeID = result;
                            selectedCode = _entity;

                            IsReadOnly = true;
                            IsChanged = false;

                            _eventAggregator.GetEvent<CodeUpdatedEvent>().Publish(new EventArgsStrInt("NEW", result, _hashcode));
                        }
                    }
                    else
                    {
                        _entityService.UpdateCode(_entity, _loginUser);

                        IsReadOnly = true;
                        IsChanged = false;

                        this._eventAggregator.GetEvent<CodeUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.CodeID, _hashcode));
                    }

                    CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);

                    // Runs after both the add and the update branch, so every row is Unchanged
                    // afterwards.
                    SetInitialization();

                    Nothing = false;

                    break;

                default:

                    break;
            }

        }

        /// <summary>
        /// A non-Save command brings up a Yes/No question when IsChanged is set or the entity or
        /// any translation is in Insert, Update or Destroy; No cancels. For Save, navigation is
        /// refused when ValidateProperties returns true. Example: a row added by OnNew followed by
        /// a Show request prompts even with IsChanged false.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool result = true;
            // status is used with Equals, so every request must carry a Command parameter.
            string status = navigationContext.Parameters.GetValue<string>("Command");

            if ((this.IsChanged == true
                || (_entity != null && (_entity.Action == ListAction.Destroy || _entity.Action == ListAction.Insert || _entity.Action == ListAction.Update))
                || (_entity != null && (_entity.CodeTranslationList != null && _entity.CodeTranslationList.Any(ct => ct.Action == ListAction.Destroy || ct.Action == ListAction.Insert || ct.Action == ListAction.Update))
                ))
            && !status.Equals("Save"))
            {
                IDialogParameters parameters = new DialogParameters();

                string strMessage = (string)System.Windows.Application.Current.Resources["Question.ProceedEvenDataChanged"];
                parameters.Add("Message", strMessage);

                // result is read after ShowDialog returns, so the answer set in this callback
                // decides what continuationCallback receives.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;

                });
            }
            else if (status.Equals("Save"))
            {
                if (_entity.ValidateProperties())
                {
                    result = false;
                }
            }

            continuationCallback(result);
        }

        #region Region Navigation
        /// <summary>
        /// Explicit interface members hand the navigation target check and the leave notification
        /// to the base class.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext) => base.IsNavigationTarget(navigationContext);
        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext) => base.OnNavigatedFrom(navigationContext);
        #endregion
    }
}
