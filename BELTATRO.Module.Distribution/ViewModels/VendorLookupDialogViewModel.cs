/*
 * Backs a paged vendor lookup dialog. The caller opens it with a screen position and a search
 * text, it fetches one page at a time from IVendorService, and it closes with the vendor that was
 * picked. A paging control calls GetRecordsBy through IPageControlContract, which sets page number
 * and size before each query. The dialog closes through CloseDialog for the buttons or through
 * OnSelectionChanged when a row is picked.
 */
using BELTATRO.Core.Interfaces;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Windows;
using BELTATRO.Core.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class VendorLookupDialogViewModel : LookupDialogViewModelBase<Vendor, IVendorService>, IPageControlContract
    {
        public VendorLookupDialogViewModel(IVendorService vendorService)
            : base(vendorService)
        {
            Title = (String)Application.Current.Resources["Title.Vendor"];
            // Starts on page 1 with 2 rows per page until GetRecordsBy sets other values.
            _pageNumber = 1;
            _pageRowCount = 2;
        }

        #region Command Handler

        private double _x;
        public double X
        {
            get { return _x; }
            set { SetProperty<double>(ref _x, value); }
        }
        private double _y;
        public double Y
        {
            get { return _y; }
            set { SetProperty<double>(ref _y, value); }
        }

        /// <summary>
        /// The caller supplies the dialog position as "X" and "Y"; a missing key gives the default
        /// for double. "SearchText" is taken before the first search.
        /// </summary>
        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            X = parameters.GetValue<double>("X");
            Y = parameters.GetValue<double>("Y");
            _searchText = parameters.GetValue<string>("SearchText");
        }

        #endregion

        #region Event Override
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                GetEntitesBySearchText();
            }
        }
        /// <summary>
        /// The service fills the total and filtered row counts through the ref arguments;
        /// NumberOfRows shows the total, not the filtered count.
        /// </summary>
        protected sealed override void GetEntitesBySearchText()
        {
            EntityList = new ObservableCollection<Vendor>(
                _service.GetEntitesBySearchText(_pageNumber, _pageRowCount, _searchText, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
        }
        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;
            // Only "true" or "false", in any letter case, map to OK or Cancel; null or any other
            // text closes with None. The result carries no values.
            if (parameter?.ToLower() == "true")
            {
                result = ButtonResult.OK;
            }
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            IDialogParameters p = new DialogParameters();

            RaiseRequestClose(new DialogResult(result, p));
        }

        #endregion

        #region Paging Method
        /// <summary>
        /// Stores the requested page and size before querying, so later searches use the same page.
        /// Returns the fetched page as objects.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitesBySearchText();
            List<Vendor> list = _entityList.ToList();
            return list.ToList<object>();
        }

        protected sealed override void OnSelectionChanged(object parameter)
        {
            ButtonResult result = ButtonResult.None;
            // A null pick closes with None and still adds a "SelectedVendor" entry, set to null.
            if (parameter != null)
            {
                result = ButtonResult.OK;
            }

            IDialogParameters p = new DialogParameters();
            p.Add("SelectedVendor", parameter);
            RaiseRequestClose(new DialogResult(result, p));

        }

        uint IPageControlContract.GetTotalCount() => base.GetTotalCount();
        #endregion
    }
}
