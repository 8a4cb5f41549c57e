/*
 * Shows one customer with its contacts in the details region and carries out the New, Show, Edit
 * and Save commands that arrive as the "Command" navigation parameter. OnNavigatedTo reads that
 * command and sets the entity, the filtered ContactPointCollection view and the IsReadOnly,
 * IsEnabled and IsChanged flags together. ConfirmNavigationRequest can hold back a navigation
 * while changes are unsaved. Contacts in the Select state are not removed by OnDelete: they are
 * marked ListAction.Delete, and Filter hides them from the view. The code tables are loaded once
 * in the constructor and exposed through the properties for binding.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Entity, _entity, _entityService, _loginUser, _eventAggregator and the state flags are not
    /// declared here and come from the base class; the two Prism interfaces let region navigation
    /// call OnNavigatedTo and ConfirmNavigationRequest.
    /// </summary>
    public class CustomerDetailsViewModel : ListDetailsViewModelBase<Customer, ICustomerService>, INavigationAware, IConfirmNavigationRequest
    {
        private IDialogService _dialogService;
        private CustomerTypeCodes _customerTypeCodes;
        private ICollectionView   _contactPointCollection;
        private ContactPointTypeCodes _contactPointTypeCodes;
        private InvoiceeTypeCodes _invoiceeTypeCodes;
        private PaymentTermsCodes _paymentTermsCodes;
        private PaymentMethodCodes _paymentMethodCodes;

        #region PROPERTIES
        public ICollectionView ContactPointCollection
        {
            get => _contactPointCollection;
            set => SetProperty(ref _contactPointCollection, value);
        }
        public CustomerTypeCodes CustomerTypes
        {
            get => _customerTypeCodes;
            set => SetProperty(ref _customerTypeCodes, value);
        }
        public ContactPointTypeCodes ContactPointTypeCodes
        {
            get => _contactPointTypeCodes;
            set => SetProperty(ref _contactPointTypeCodes, value);
        }
        public InvoiceeTypeCodes InvoiceeTypeCodes
        {
            get => _invoiceeTypeCodes;
            set => SetProperty(ref _invoiceeTypeCodes, value);
        }
        public PaymentTermsCodes PaymentTermsCodes
        {
            get => _paymentTermsCodes;
            set => SetProperty(ref _paymentTermsCodes, value);
        }
        public PaymentMethodCodes PaymentMethodCodes
        {
            get => _paymentMethodCodes;
            set => SetProperty(ref _paymentMethodCodes, value);
        }
        #endregion
        #region CONFIRMNEVIGATIONREQUEST INTERFACE
        /// <summary>
        /// With unsaved changes and any command other than Save, a confirmation dialog opens and a
        /// No answer turns the result false. Otherwise a Save command is refused when
        /// _entity.ValidateProperties returns true. Every other case goes on with true, for example
        /// a Show request on an unchanged window.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool result = true;
            string Command = navigationContext.Parameters.GetValue<string>("Command");
            if (IsChanged && !Command.Equals("Save"))
            // window is dirty
            {
                IDialogParameters d = new DialogParameters();
                d.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // The callback is the only place that lowers result, which is read after
                // ShowDialog returns, at the continuation call below.
                _dialogService.ShowDialog("ConfirmationDialog", d, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                });
            }
            else if (Command.Equals("Save"))
            if (_entity.ValidateProperties())
            {
                result = false;
            }
            continuationCallback(result);
        }
        #endregion
        public CustomerDetailsViewModel(ICustomerService customerService,
                                        ILoginUser loginUser, 
                                        IEventAggregator ea, 
                                        IDialogService dialogService, 
                                        CustomerTypeCodes customerTypeCodes,
                                        ContactPointTypeCodes contactPointTypeCodes,
                                        InvoiceeTypeCodes invoiceeTypeCodes,
                                        PaymentTermsCodes paymentTermsCodes,
                                        PaymentMethodCodes paymentMethodCodes) : base(customerService, loginUser, ea)
        {
            _contactPointTypeCodes = contactPointTypeCodes;
            // Each code table is filled with its category name as soon as it is stored, so the
            // bound lists exist before the first navigation arrives.
            _contactPointTypeCodes.GetAllCodes("ContactPointType");
            _dialogService = dialogService;
            _customerTypeCodes = customerTypeCodes;
            _customerTypeCodes.GetAllCodes("CustomerType");
            _invoiceeTypeCodes = invoiceeTypeCodes;
            _invoiceeTypeCodes.GetAllCodes("InvoiceeType");
            _paymentTermsCodes = paymentTermsCodes;
            _paymentTermsCodes.GetAllCodes("PaymentTerms");
            _paymentMethodCodes = paymentMethodCodes;
            _paymentMethodCodes.GetAllCodes("PaymentMethod");
        }
        #region INavigationAware    
        /// <summary>
        /// HashCode is the identity hash of the sending list view model, passed back unchanged in
        /// the CustomerUpdatedEvent after a save.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string Command = navigationContext.Parameters.GetValue<string>("Command");
            int HashCode = navigationContext.Parameters.GetValue<int>("HashCode");
            Customer entity = null;
            switch (Command)
            {
                // New starts an empty customer in editable mode; its view gets no Filter because
                // no contact can carry the Delete action yet, and IsChanged is cleared after the
                // setup steps.
                case "New":
                    IsReadOnly = false; IsEnabled = true; Nothing = false;
                    Entity = new Customer();
                    ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.CustomerContactor);
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    IsChanged = false;
                    // Returning skips the read-only reset at the end of the method, which only the
                    // Show case reaches.
                    return;
                case "Show":
                    // An EntityCount of 0 means the list has no customers, so Nothing is set and
                    // no customer is read.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                        break;
                    }
                    int customerID = navigationContext.Parameters.GetValue<int>("CustomerID");
                    entity = _entityService.GetCustomerByID(customerID);
                    Entity = entity;
                    ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.CustomerContactor);
                    // Contacts marked ListAction.Delete stay in Entity.CustomerContactor but are
                    // kept out of the view.
                    ContactPointCollection.Filter = new Predicate<object>(this.Filter);
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    Nothing = false;
                    break;
                // Edit only unlocks the entity already shown; it does not read the customer named
                // by the CustomerID parameter.
                case "Edit":
                    IsReadOnly = false; IsEnabled = true; IsChanged = false;
                    return;
                case "Save":
                    // A CustomerID of 0 marks a customer that is not stored yet, so it is
                    // inserted; any other ID is updated.
                    if (_entity.CustomerID == 0)
                    {
                        int jobid = _entityService.InsertCustomer(_entity, _loginUser);
                        // An insert that returns 0 leaves the window editable and publishes
                        // nothing, and the re-read below is skipped because CustomerID stays 0.
                        if (jobid != 0)
                        {
                            _entity.CustomerID = jobid;
                            IsReadOnly = true; IsEnabled = false; IsChanged = false;
                            // The event carries the action text, the customer ID and the sending
                            // list's HashCode to the subscribers of CustomerUpdatedEvent.
                            _eventAggregator.GetEvent<CustomerUpdatedEvent>().Publish(new EventArgsStrInt("NEW", jobid, HashCode));
                        }
                    }
                    else
                    {
                        _entityService.UpdateCustomer(_entity, _loginUser);
                        IsReadOnly = true; IsEnabled = false; IsChanged = false;
                        _eventAggregator.GetEvent<CustomerUpdatedEvent>().Publish(new EventArgsStrInt("Update", _entity.CustomerID, HashCode));
                    }
                    // After a successful save the customer is read again as in "Show", so the
                    // contacts carry their stored IDs and a second save does not insert them again.
                    if (_entity.CustomerID != 0)
                    {
                        Entity = _entityService.GetCustomerByID(_entity.CustomerID);
                        ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.CustomerContactor);
                        ContactPointCollection.Filter = new Predicate<object>(this.Filter);
                        // Entity is a new object after the read, so the view and the
                        // property-changed handler are attached to it again.
                        Entity.setEventHandler(_propertyChangedEventHandler);
                    }
                    Nothing = false;
                    return;
                default:
                    return;
            }
            // Reached only through the break statements of the Show case, which always leaves the
            // details read-only.
            IsReadOnly = true; IsEnabled = false; IsChanged = false;
        }
        #endregion
        #region IListViewDetails
        /// <summary>
        /// Inserting at index Count appends: with 3 contacts the blank one lands at index 3, which
        /// is the item then marked Insert, and the filtered view is rebuilt over the same
        /// collection.
        /// </summary>
        protected sealed override void OnNew()
        {
            Entity.CustomerContactor.Insert(Entity.CustomerContactor.Count, new CustomerContact());
            Entity.CustomerContactor[Entity.CustomerContactor.Count - 1].Action = ListAction.Insert;
            ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.CustomerContactor);
            ContactPointCollection.Filter = new Predicate<object>(this.Filter);
        }
        /// <summary>
        /// Only rows with IsSelected set are touched: Select rows become Delete, stay in the list
        /// and are hidden by Filter, while Insert rows are removed outright. Only the Select case
        /// sets IsChanged; rows with other actions are left as they are.
        /// </summary>
        protected sealed override void OnDelete()
        {
            // ToList iterates over a copy, because removing from the collection inside a foreach
            // over it would throw.
            foreach (CustomerContact cp in Entity.CustomerContactor.ToList())
            {
                if (cp.IsSelected)
                {
                    if (cp.Action == ListAction.Select)
                    {
                        cp.Action = ListAction.Delete;
                        cp.IsSelected = false;
                        IsChanged = true;
                    }
                    else if (cp.Action == ListAction.Insert)
                    {
                        Entity.CustomerContactor.Remove(cp);
                    }
                }
            }
            ContactPointCollection = CollectionViewSource.GetDefaultView(Entity.CustomerContactor);
            ContactPointCollection.Filter = new Predicate<object>(this.Filter);
        }
        #endregion
        #region PRIVATE METHODS
        /// <summary>
        /// View predicate that keeps every contact except those whose Action is Delete.
        /// </summary>
        private bool Filter(object Item)
        {
            var CustomerContact = Item as CustomerContact;
            if (CustomerContact.Action == ListAction.Delete)
                return false;

            return true;
        }
        #endregion
    }
}
