/*
 * Backs a customer lookup dialog that loads customers one page at a time through the service and
 * closes with the chosen customer. The opener passes X, Y and SearchText in OnDialogOpened, and
 * GetEntitesBySearchText fetches the page given by _pageNumber and _pageRowCount. GetRecordsBy
 * lets a paging control change both values before reloading. A selection closes the dialog with
 * the customer under "SelectedCustomer".
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class CustomerLookupDialogViewModel : LookupDialogViewModelBase<Customer, ICustomerService>, IPageControlContract
    {
        private double _x;
        private double _y;

        public double X
        {
            get => _x;
            set => SetProperty(ref _x, value);
        }
        public double Y
        {
            get => _y;
            set => SetProperty(ref _y, value);
        }
        // Constructor:
        public CustomerLookupDialogViewModel(ICustomerService customerService) : base(customerService)
        {
            Title = (string)Application.Current.Resources["Title.Customer"];
            // Starts on page 1 with two rows per page until GetRecordsBy asks for another page or
            // size.
            _pageNumber = 1;
            _pageRowCount = 2;
        }

        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                GetEntitesBySearchText();
            }
        }
        protected sealed override void GetEntitesBySearchText()
        {
            // The service fills the total and filtered row counts through the ref arguments; the
            // label shows the total, e.g. "(40)".
            EntityList = new System.Collections.ObjectModel.ObservableCollection<Customer>(_service.GetEntitesBySearchText(_pageNumber, _pageRowCount, _searchText, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
        }
        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult btnResult = ButtonResult.None;
            // Matches "true" and "false" in any letter case; any other text or null closes with
            // ButtonResult.None, and no parameters are returned.
            if (parameter?.ToLower() == "true")
            {
                btnResult = ButtonResult.OK;
            }
            else if (parameter?.ToLower() == "false")
                btnResult = ButtonResult.Cancel;
            var param = new DialogParameters();
            RaiseRequestClose(new DialogResult(btnResult, param));
        }
        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            X = parameters.GetValue<double>("X");
            Y = parameters.GetValue<double>("Y");
            _searchText = parameters.GetValue<string>("SearchText");
        }
        /// <summary>
        /// A null parameter closes with ButtonResult.None, yet the SelectedCustomer key is added in
        /// every case.
        /// </summary>
        protected sealed override void OnSelectionChanged(object parameter)
        {
            ButtonResult result = ButtonResult.None;
            if (parameter != null)
            {
                result = ButtonResult.OK;
            }
            var param = new DialogParameters();
            param.Add("SelectedCustomer", parameter);
            RaiseRequestClose(new DialogResult(result, param));
        }
        #region Page Control Contract
        /// <summary>
        /// Stores the requested page and size so later reloads use them, then returns the loaded
        /// page as a list of objects.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber =  pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitesBySearchText();
            List<Customer> objectsList = EntityList.ToList();
            return objectsList.ToList<object>();
        }
        /// <summary>
        /// Explicit interface member that forwards to the inherited GetTotalCount.
        /// </summary>
        uint IPageControlContract.GetTotalCount()
        {
            return GetTotalCount();
        }
        #endregion Page Control Contract


    }
}
