/*
 * Shows and edits one vendor and its contact list in the details region, and every action depends
 * on the "Command" navigation parameter sent by the list view model. ConfirmNavigationRequest runs
 * first and can cancel the navigation, either when the user declines the confirmation dialog or on
 * the save path. OnNavigatedTo then creates, loads, unlocks or saves the vendor. Contacts carry a
 * ListAction tag: OnNew tags new ones Insert, OnDelete tags stored ones Delete, and the filtered
 * ContactPointCollection hides those tagged Delete. After a save the vendor is read again, and a
 * VendorUpdatedEvent reports the result back to the list.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Events;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Collections.Generic;
using System.Linq;
using BELTATRO.Infra.Views;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Production.Models;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Module.Distribution.Views;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class VendorDetailsViewModel : ListDetailsViewModelBase<Vendor, IVendorService>, INavigationAware, IConfirmNavigationRequest
    {
        IDialogService _dialogService;
        /// <summary>
        /// Default view over Entity.VendorContactor. It is rebuilt, and its Filter reapplied, each
        /// time the entity or its contact list is replaced, so the grid binds to the current list.
        /// </summary>
        private ICollectionView _contactPointCollection;
        /// <summary>
        /// Code lists filled once in the constructor, each by its own category key, and exposed for
        /// binding.
        /// </summary>
        private ContactPointTypeCodes _contactPointTypeCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;

        public ICollectionView ContactPointCollection
        {
            get { return _contactPointCollection; }
            set { SetProperty<ICollectionView>(ref _contactPointCollection, value); }
        }

        public ContactPointTypeCodes ContactPointTypeCodes
        {
            get { return _contactPointTypeCodes; }
            set { SetProperty<ContactPointTypeCodes>(ref this._contactPointTypeCodes, value); }
        }
        public PaymentTermsCodes PaymentTermsCodes
        {
            get { return _paymentTermsCodes; }
            set { SetProperty<PaymentTermsCodes>(ref this._paymentTermsCodes, value); }
        }
        public PaymentMethodCodes PaymentMethodCodes
        {
            get { return _paymentMethodCodes; }
            set { SetProperty<PaymentMethodCodes>(ref this._paymentMethodCodes, value); }
        }
        /// <summary>
        /// Prism calls this before OnNavigatedTo, and passing false to continuationCallback cancels
        /// the navigation. A non-Save command with unsaved changes asks the user first. For Save, a
        /// true result from ValidateProperties cancels the navigation, so the Save case of
        /// OnNavigatedTo runs only when that call returns false. Navigations with no changes that
        /// are not Save pass straight through.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool result = true;
            string command = navigationContext.Parameters.GetValue<string>("Command");

            if (IsChanged && !command.Equals("Save")) // case to switch other group
            {
                IDialogParameters parameter = new DialogParameters();
                parameter.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);

                // ShowDialog is modal, so the callback has set result before continuationCallback
                // runs below. Any button other than No keeps the navigation.
                _dialogService.ShowDialog("ConfirmationDialog", parameter, r => { if (r.Result == ButtonResult.No) result = false; });
            }
            else if (command.Equals("Save"))  // case to save entity
            {
                // 1. run entity's validity
                if (_entity.ValidateProperties())
                {
                    // 4. exit save action
                    result = false;
                };
            }

            continuationCallback(result);    // Allow Navigation
        }

        /// <summary>
        /// Each code list is loaded here, once per view model, before the view binds to it.
        /// </summary>
        public VendorDetailsViewModel(IVendorService vendorService, ILoginUser loginUser,
            IEventAggregator ea, IDialogService dialogService,
            ContactPointTypeCodes contactPointTypeCodes,
            PaymentTermsCodes paymentTermsCodes,
            PaymentMethodCodes paymentMethodCodes)
            : base(vendorService, loginUser, ea)
        {
            _contactPointTypeCodes = contactPointTypeCodes;
            _contactPointTypeCodes.GetAllCodes("ContactPointType");
            _paymentTermsCodes = paymentTermsCodes;
            _paymentTermsCodes.GetAllCodes("PaymentTerms");
            _paymentMethodCodes = paymentMethodCodes;
            _paymentMethodCodes.GetAllCodes("PaymentMethod");

            _dialogService = dialogService;
        }
        /// <summary>
        /// Filter for ContactPointCollection: contacts tagged Delete stay in Entity.VendorContactor
        /// but are hidden from the grid, and contacts with any other Action are shown.
        /// </summary>
        private bool Filter(object Item)
        {
            VendorContact p = Item as VendorContact;

            if (p.Action == ListAction.Delete)
                return false;
            else return true;
        }

        /// <summary>
        /// Dispatches on "Command". "HashCode" comes from the list view model that sent the request
        /// and is passed on in the published VendorUpdatedEvent. Any other command value does
        /// nothing.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            int hashCode = navigationContext.Parameters.GetValue<int>("HashCode");
            Vendor newEntity = null;
            int vendorID = -1;

            switch (command)
            {
                case "New":
                    IsReadOnly = false;
                    Nothing = false;
                    Entity = new Vendor();  // to display NEW TITLE
                    ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.VendorContactor);
                    Entity.setEventHandler(this._propertyChangedEventHandler); // to turn on a Changed flag
                    // IsChanged is cleared after the handler is attached, so the blank form starts
                    // unchanged. Unlike the other cases, this view gets no Filter.
                    IsChanged = false;
                    return;
                case "Show":
                    // An EntityCount of 0, which is also what a missing key reads as, puts the
                    // view in its empty state without loading anything, and the previous Entity
                    // stays in place.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                        Nothing = true;
                    else
                    {
                        vendorID = navigationContext.Parameters.GetValue<int>("VendorID");
                        newEntity = _entityService.GetVendorByID(vendorID);
                        Entity = newEntity;
                        ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.VendorContactor);
                        ContactPointCollection.Filter = new Predicate<object>(Filter);
                        Entity.setEventHandler(this._propertyChangedEventHandler);
                        Nothing = false;
                    };
                    // Show always ends read-only and unchanged, whether or not a vendor was
                    // loaded.
                    IsReadOnly = true;
                    IsChanged = false;
                    return;
                // Edit only unlocks the current Entity; the VendorID sent with it is not read
                // here.
                case "Edit":
                    IsReadOnly = false;
                    IsChanged = false;
                    return;
                case "Save":  // from Save button
                    // A VendorID of 0 marks a vendor not yet stored, as created by the New case.
                    if (_entity.VendorID == 0)  // add Vendor
                    {
                        int newVendorID = _entityService.InsertVendor(_entity, _loginUser);
                        // A returned ID of 0 means no row was inserted: the form stays editable
                        // and changed, and no event is published.
                        if (newVendorID != 0) // new Vendor Inserted!
                        {
                            _entity.VendorID = newVendorID;
                            newEntity = _entity;
                            IsReadOnly = true; // after Vendor Saved!
                            IsChanged = false;
                            _eventAggregator.GetEvent<VendorUpdatedEvent>().Publish(new EventArgsStrInt("NEW", newVendorID, hashCode));
                        }
                    }
                    else                        // update Vendor
                    {
                        _entityService.UpdateVendor(_entity, _loginUser);
                        IsReadOnly = true; // after Vendor Saved!
                        IsChanged = false;
                        _eventAggregator.GetEvent<VendorUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.VendorID, hashCode));
                    }
                    // After a successful save the vendor is read again as in "Show", so the
                    // contacts carry their stored IDs and a second save does not insert them again.
                    if (_entity.VendorID != 0)
                    {
                        Entity = _entityService.GetVendorByID(_entity.VendorID);
                        ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.VendorContactor);
                        ContactPointCollection.Filter = new Predicate<object>(Filter);
                        Entity.setEventHandler(this._propertyChangedEventHandler);
                    }
                    // Nothing is cleared even when the insert returned 0 and no reload took place.
                    Nothing = false;
                    return;
            }
        }

        /// <summary>
        /// Appends a blank contact at the end and tags it Insert, so OnDelete later removes it
        /// outright instead of tagging it. The view is then rebuilt and filtered again.
        /// </summary>
        protected sealed override void OnNew()
        {
            Entity.VendorContactor.Insert(Entity.VendorContactor.Count, new VendorContact());
            Entity.VendorContactor[Entity.VendorContactor.Count - 1].Action = ListAction.Insert;
            ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.VendorContactor);
            ContactPointCollection.Filter = new Predicate<object>(Filter);
        }
        protected sealed override void OnDelete()
        {

            // Loops over a copy, because Insert-tagged contacts are removed from
            // Entity.VendorContactor inside the loop, and changing a collection while enumerating
            // it throws.
            var list = Entity.VendorContactor.ToList();

            foreach (VendorContact p in list)
            {
                if (p.IsSelected)
                {
                    // A contact tagged Normal is only tagged Delete and unselected, so Filter
                    // hides it; only this branch sets IsChanged. Selected contacts with any other
                    // Action are left as they are.
                    if (p.Action == ListAction.Normal)
                    {
                        p.Action = ListAction.Delete;
                        p.IsSelected = false;
                        base.IsChanged = true;
                    }
                    else if (p.Action == ListAction.Insert)
                    {
                        // A contact tagged Insert is taken out of the list altogether rather than
                        // tagged.
                        Entity.VendorContactor.Remove(p);
                    }
                }
            }
            ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.VendorContactor);
            ContactPointCollection.Filter = new Predicate<object>(Filter);

        }

        // INavigationAware methods

        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext) => base.IsNavigationTarget(navigationContext);
        /// <see cref="ListDetailsViewModelBase"/>
        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext) => base.OnNavigatedFrom(navigationContext);

    }
}
