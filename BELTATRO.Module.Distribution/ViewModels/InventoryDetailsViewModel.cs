/*
 * Shows one product in a details view and guards navigation away from it. With the "Show" command,
 * OnNavigatedTo loads the product by ID through the product service and attaches the base class's
 * property-changed handler to it. It then resets the view to read-only with IsChanged cleared.
 * ConfirmNavigationRequest reads IsChanged: unsaved changes prompt the user, and a "Save" request
 * goes ahead only once the entity passes validation.
 */
using BELTATRO.DAL.Distribution;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class InventoryDetailsViewModel : SelfEnableDetailsViewModelBase<Product, IProductService>,
                                                INavigationAware,
                                                IConfirmNavigationRequest
    {
        #region Declarations
        /// <summary>
        /// Set in the constructor and used only by ConfirmNavigationRequest to ask before unsaved
        /// changes are left behind.
        /// </summary>
        IDialogService _dialogService;
        #endregion

        #region Interface
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Navigation goes ahead by default; only a "No" answer or a failed save validation
            // clears this flag.
            bool doContinue = true;

            string command = navigationContext.Parameters.GetValue<string>("Command");

            if (IsChanged && !command.Equals("Save"))
            {

                IDialogParameters parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // Prism shows this dialog modally, so the callback has set doContinue before
                // continuationCallback runs below.
                _dialogService.ShowDialog("ConfirmationDialog", parameters,
                    r =>
                    {
                        if (r.Result == ButtonResult.No)
                            doContinue = false;
                    });
            }
            else if (command.Equals("Save"))
            {
                // ValidateProperties returns true while errors remain, so a save request that fails
                // validation stops navigation here, and one that passes lets it go ahead.
                if (_entity.ValidateProperties())
                {
                    doContinue = false;
                }
            }

            continuationCallback(doContinue);
        }

        #endregion

        #region Constructors

        public InventoryDetailsViewModel(IProductService productService,
                                         ILoginUser loginUser,
                                         IEventAggregator ea,
                                         IDialogService dialogService) : base(productService, loginUser, ea)
        {
            _dialogService = dialogService;
        }
        #endregion

        #region INavigationAware interface
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            int hashCode = navigationContext.Parameters.GetValue<int>("HashCode");

            Product product = null;
            int productID = -1;
            switch (command)
            {
                case "Show":
                    // An EntityCount of 0 means there is no product to show, so only Nothing is
                    // set and the previous Entity stays in place.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        productID = navigationContext.Parameters.GetValue<int>("ProductID");
                        product = _entityService.GetProductByID(productID);
                        Entity = product;
                        // Attaches the base class's handler to the newly loaded product so that
                        // edits made to it are tracked.
                        Entity.setEventHandler(_propertyChangedEventHandler);
                        Nothing = false;
                    }

                    break;
                case "Add":
                // "Add" and any other command return here, so IsReadOnly and IsChanged keep their
                // current values.
                default:
                    return;
            }
            // Reached only after "Show": the product starts read-only with no pending changes, so
            // leaving it straight away raises no prompt.
            IsReadOnly = true;

            IsChanged = false;
        }

        /// <summary>
        /// These explicit interface members pass Prism's navigation calls on to the base class
        /// logic.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext) => base.IsNavigationTarget(navigationContext);

        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext) => base.OnNavigatedFrom(navigationContext);

        #endregion
    }
}
