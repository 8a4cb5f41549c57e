/*
 * Backs the detail pane for one product attribute code and its per-culture translation rows. The
 * "Command" navigation parameter from the list view model selects what it does: New builds an
 * empty code, Show loads one by ID as read-only, Edit unlocks it, and Save adds or updates it
 * through the code service. Each translation row carries a ListAction state (INSERT, NORMAL,
 * UPDATE, DELETE); OnNew, OnDelete and SetInitialization move rows between these states, and
 * Filter hides DELETE rows from CodeTranslationCollection, the view the grid binds to. A
 * successful save publishes ProcessAttributeUpdatedEvent tagged with the sender's hash code, and
 * ConfirmNavigationRequest asks the user before leaving while any state is pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.Core.Events;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class ProductAttributeDetailsViewModel : ListDetailsViewModelBase<Code, ICodeService>, INavigationAware, IConfirmNavigationRequest
    {
        private IDialogService _dialogService;
        private CultureCodes _cultureCodes;
        private System.Collections.ObjectModel.ObservableCollection<CodeType> _secondaryCodeTypes;
        /// <summary>
        /// True only after a "New" command; every navigation resets it to false first.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// Default view over _entity.CodeTranslationList; it is fetched again whenever the entity
        /// or its rows change.
        /// </summary>
        private System.ComponentModel.ICollectionView _codeTranslationCollection;

        public CultureCodes Cultures
        {
            get
            {
                return _cultureCodes;
            }
            set
            {
                SetProperty(ref _cultureCodes, value);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<CodeType> SecondaryCodeTypes
        {
            get
            {
                return _secondaryCodeTypes;
            }
            set
            {
                SetProperty(ref _secondaryCodeTypes, value);
            }
        }

        public bool IsNew
        {
            get
            {
                return _isNew;
            }
            set
            {
                SetProperty(ref _isNew, value);
            }
        }

        public System.ComponentModel.ICollectionView CodeTranslationCollection
        {
            get
            {
                return _codeTranslationCollection;
            }
            set
            {
                SetProperty(ref _codeTranslationCollection, value);
            }
        }

        /// <summary>
        /// Predicate for CodeTranslationCollection. It returns false for DELETE rows, so marked
        /// rows leave the grid but stay in CodeTranslationList.
        /// </summary>
        private bool Filter(object codeTranslation)
        {
            CodeTranslation aCodeTranslation = codeTranslation as CodeTranslation;

            if (aCodeTranslation.Action == ListAction.DELETE)
                return false;
            return true;
        }

        /// <summary>
        /// The base class receives the code service, login user and event aggregator; this class
        /// keeps only the dialog service and culture codes.
        /// </summary>
        public ProductAttributeDetailsViewModel(ICodeService codeService, ILoginUser loginUser, IEventAggregator ea, IDialogService dialogService, IPrivilegeService privilegeService, MenuLevelCodes menuLevelCodes, CultureCodes cultureCodes) : base(codeService, loginUser, ea)
        {
            _dialogService = dialogService;
            _cultureCodes = cultureCodes;
        }

        protected sealed override void OnNew()
        {
            // The new row is marked INSERT, so OnDelete removes it outright rather than marking it
            // DELETE.
            _entity.CodeTranslationList.Add(new CodeTranslation() { Action = ListAction.INSERT });
            CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
        }

        /// <summary>
        /// Deletes the selected translations in two passes. Rows that were never saved (INSERT) are
        /// removed outright. Stored rows (NORMAL or UPDATE) are only marked DELETE and deselected, so they
        /// are hidden rather than lost.
        /// </summary>
        protected sealed override void OnDelete()
        {
            // With nothing selected, an information dialog is shown and the rows are left
            // untouched.
            if (!_entity.CodeTranslationList.Any(mt => mt.IsSelected))
            {
                IDialogParameters dialogParameters = new DialogParameters();

                var aMessage = Application.Current.Resources["Information.NotSelected"] as string;
                dialogParameters.Add("Message", aMessage);
                _dialogService.ShowDialog("InformationDialog", dialogParameters, r => { }, "InformDialogWindow");
                return;
            }

            // Enumerating a ToList copy lets Remove change the real list without altering the
            // sequence being iterated.
            foreach (CodeTranslation codeTrans in _entity.CodeTranslationList.ToList())
            {
                if (codeTrans.Action == ListAction.INSERT && codeTrans.IsSelected == true)
                {
                    _entity.CodeTranslationList.Remove(codeTrans);
                }
            }
            // By this point every selected INSERT row is gone. Any selected row left is either
            // NORMAL or UPDATE, and both get marked.
            foreach (CodeTranslation codeTrans in _entity.CodeTranslationList)
            {
                if (codeTrans.IsSelected)
                {
                    if (codeTrans.Action == ListAction.NORMAL || codeTrans.Action == ListAction.UPDATE)
                    {
                        codeTrans.Action = ListAction.DELETE;
                        // Deselecting a marked row keeps a later delete from handling it again
                        // while it is hidden.
                        codeTrans.IsSelected = false;
                    }
                }
            }

            // The view is fetched again and the filter applied, so rows just marked DELETE
            // disappear from the grid.
            CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
            CodeTranslationCollection.Filter = new Predicate<object>(Filter);
        }

        protected sealed override void OnRefresh()
        {
            CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
        }
        /// <summary>
        /// Runs after a load or a save. It sets the entity and every row to NORMAL so that
        /// ConfirmNavigationRequest no longer sees pending INSERT, UPDATE or DELETE states.
        /// </summary>
        private void SetInitialization()
        {
            _entity.Action = ListAction.NORMAL;
            _entity.IsInitialized = true;

            foreach (CodeTranslation codeTrans in _entity.CodeTranslationList.ToList())
            {
                codeTrans.Action = ListAction.NORMAL;
                codeTrans.IsInitialized = true;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var aCommand = navigationContext.Parameters.GetValue<string>("Command");
            // Kept so that Save can tag its published event with the list view model's identity
            // hash.
            _hashcode = navigationContext.Parameters.GetValue<int>("HashCode");
            CodeType aCodeType = navigationContext.Parameters.GetValue<CodeType>("CodeType");
            CodeType aSubCodeType = navigationContext.Parameters.GetValue<CodeType>("SubCodeType");
            Code aCode = null;
            int aCodeID = -1;
            IsNew = false;
            switch (aCommand)
            {
                // The new code takes its type and sub type from the parameters. IsChanged is
                // cleared after the handler is attached, so an untouched form is not reported as
                // dirty.
                case "New":
                    IsReadOnly = false;
                    Entity = new Code();
                    _entity.CodeType = aCodeType;
                    _entity.SubCodeType = aSubCodeType;
                    _entity.setEventHandler(_propertyChangedEventHandler);
                    CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
                    IsChanged = false;
                    IsNew = true;
                    break;
                case "Show":
                    // An EntityCount of 0 only sets Nothing and leaves the previous entity in
                    // place; otherwise the code is reloaded by CodeID.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        aCodeID = navigationContext.Parameters.GetValue<int>("CodeID");
                        aCode = _entityService.GetCodeByID(aCodeID);

                        Entity = aCode;
                        _entity.CodeType = aCodeType;
                        _entity.SubCodeType = aSubCodeType;
                        _entity.setEventHandler(_propertyChangedEventHandler);
                        CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
                        // A filter is set only on this path, which hides rows marked DELETE.
                        CodeTranslationCollection.Filter = new Predicate<object>(Filter);
                        Nothing = false;

                        SetInitialization();
                    }
                    IsReadOnly = true;
                    IsChanged = false;
                    break;
                // Edit uses the entity that Show already loaded. It unlocks the form without
                // reading CodeID.
                case "Edit":
                    IsReadOnly = false;
                    IsChanged = false;
                    break;
                // The Save navigation carries only Command and HashCode, so it works on the entity
                // already held here.
                case "Save":
                    // A CodeID of 0 marks a code that has not been stored yet.
                    if (_entity.CodeID == 0)
                    {
                        int aNewInt = _entityService.AddCode(_entity, _loginUser);
                        // A return of 0 leaves IsReadOnly and IsChanged as they were and publishes
                        // nothing.
                        if (aNewInt != 0)
                        {
                            _entity.CodeID = aNewInt;
                            aCode = _entity;
                            IsReadOnly = true;
                            IsChanged = false;
                            _eventAggregator.GetEvent<ProcessAttributeUpdatedEvent>().Publish(new EventArgsStrInt("NEW", aNewInt, _hashcode));
                        }

                    }
                    else
                    {
                        // An existing code is updated in place and announced with "Update" and its
                        // current ID.
                        _entityService.UpdateCode(_entity, _loginUser);
                        IsReadOnly = true;
                        IsChanged = false;
                        _eventAggregator.GetEvent<ProcessAttributeUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.CodeID, _hashcode));
                    }
                    CodeTranslationCollection = CollectionViewSource.GetDefaultView(_entity.CodeTranslationList);
                    // The rows are reset to NORMAL after either branch.
                    SetInitialization();
                    Nothing = false;
                    break;
                default:
                    break;
            }

        }

        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool result = true;
            var aCommand = navigationContext.Parameters.GetValue<string>("Command");

            // Because && binds tighter than ||, IsChanged alone brings up the prompt even for
            // Save. The pending entity and row states count only when the command is not Save.
            if (IsChanged || (_entity != null && (_entity.Action == ListAction.UPDATE || _entity.Action == ListAction.INSERT || _entity.Action == ListAction.DELETE) || _entity != null && _entity.CodeTranslationList != null && _entity.CodeTranslationList.Any(ct => (ct.Action == ListAction.UPDATE || ct.Action == ListAction.INSERT) || ct.Action == ListAction.DELETE)) && aCommand.Equals("Save") == false)
            {
                IDialogParameters dialogParameters = new DialogParameters();
                dialogParameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // ShowDialog returns after the dialog closes, so the callback has already set
                // result before it is passed on; answering No cancels the navigation.
                _dialogService.ShowDialog("ConfirmationDialog", dialogParameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                });
            }
            else if (aCommand.Equals("Save"))
            {
                // For Save without a prompt, the navigation is refused when ValidateProperties
                // returns true.
                if (_entity.ValidateProperties())
                {
                    result = false;
                }
            }
            // The callback is called exactly once, on every path.
            continuationCallback.Invoke(result);
        }
        /// <summary>
        /// These explicit interface members forward to the base class methods of the same names.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext) => IsNavigationTarget(navigationContext);
        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext) => OnNavigatedFrom(navigationContext);
    }

}
