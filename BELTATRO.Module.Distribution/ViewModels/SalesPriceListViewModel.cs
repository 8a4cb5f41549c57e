/*
 * Loads one page of sales prices at a time. The pager calls GetRecordsBy with a page number and
 * size, and GetEntitiesByName turns them into a service query with the search fields and the sales
 * price type. GetTotalCount then reports the filtered row count that the same query returned.
 * Editing a search field flips IsRefresh, so the view asks for page 1 again. Saving runs the
 * duplicate check, then validation, then a confirmation, writes the marked rows one at a time and
 * reloads the page; deleting removes the checked stored rows and reloads the same way.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// View model for the sales price grid, the customer side of PurchasePriceListViewModel: prices
    /// of the price type "Sales", searched by product name, customer name and date range, with the
    /// customer and product of a row picked in the lookup dialogs. New and changed rows are marked
    /// by the Price model itself (I/U) and saved one by one.
    /// </summary>
    public class SalesPriceListViewModel : ListViewModelBase<Price, IPriceService>, IPageControlContract
    {
        #region Fields
        private IDialogService _dialogService;
        private PriceTypeCodes _priceTypeCodes;
        private string _searchProductName = "";
        private string _searchCustomerName = "";
        /// <summary>
        /// The first search window covers the 30 days up to the moment the view model is built;
        /// OnRefresh later puts back the same kind of window, counted from that later moment.
        /// </summary>
        private DateTime? _searchFromDate = DateTime.Now.AddDays(-30);
        private DateTime? _searchToDate = DateTime.Now;
        #endregion

        #region Properties
        public Currencies Currencies { get; }
        public DelegateCommand<object> CustomerLookupCommand { get; private set; }
        public DelegateCommand<object> ProductLookupCommand { get; private set; }

        /// <summary>
        /// Each search setter goes through SetSearch, so a change to any of the four also flips
        /// IsRefresh.
        /// </summary>
        public string SearchProductName { get => _searchProductName; set => SetSearch(ref _searchProductName, value); }
        public string SearchCustomerName { get => _searchCustomerName; set => SetSearch(ref _searchCustomerName, value); }
        public DateTime? SearchFromDate { get => _searchFromDate; set => SetSearch(ref _searchFromDate, value); }
        public DateTime? SearchToDate { get => _searchToDate; set => SetSearch(ref _searchToDate, value); }
        #endregion

        public SalesPriceListViewModel(IEventAggregator eventAggregator, IPriceService priceService, IRegionManager regionManager, ILoginUser loginUser,
            IDialogService dialogService, Currencies currencies, PriceTypeCodes priceTypeCodes)
            : base(eventAggregator, priceService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            _priceTypeCodes = priceTypeCodes;
            Currencies = currencies;
            // The callback reads SelectedEntity when the dialog closes, so the customer goes to
            // the row that is selected at that moment, not when the button was pressed.
            CustomerLookupCommand = new DelegateCommand<object>(c => OnLookup(c, "CustomerLookupDialog", r => SelectedEntity.Customer = r.Parameters.GetValue<Customer>("SelectedCustomer")));
            ProductLookupCommand = new DelegateCommand<object>(c => OnLookup(c, "ProductLookupDialog", r => SelectedEntity.Product = r.Parameters.GetValue<Product>("SelectedProduct")));

            _pageNumber = 1;
            // Page size 2 holds only until the pager first calls GetRecordsBy with its own page
            // number and size.
            _pageRowCount = 2;
            _title = (string)Application.Current.Resources["Title.SalesPrice"];
        }

        /// <summary>
        /// A changed search term toggles IsRefresh, the view's signal to ask the pager for page 1 again.
        /// </summary>
        private void SetSearch<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            SetProperty(ref field, value, propertyName);
            // IsRefresh is flipped even when SetProperty found the value unchanged, so assigning
            // the same search text twice still flips it twice.
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Searched anew on every access by the code name "Sales"; Find gives null when no code has
        /// that name.
        /// </summary>
        private Code SalesPriceType => _priceTypeCodes.ListOfCodes.ToList().Find(c => c.CodeName == "Sales");

        #region Event Handler
        /// <summary>
        /// Opens a lookup dialog just below the clicked control (the command parameter); OK hands
        /// the chosen item to the selected row.
        /// </summary>
        private void OnLookup(object parameter, string dialogName, Action<IDialogResult> onSelected)
        {
            var control = (Control)parameter;
            var source = PresentationSource.FromVisual((Visual)control);
            // Takes the control's top-left corner in screen device pixels and converts it to
            // device-independent units, so the dialog lines up with the control on scaled
            // displays.
            var position = source.CompositionTarget.TransformFromDevice.Transform(control.PointToScreen(new Point(0d, 0d)));

            // Y is moved down 25 units so the dialog opens under the control rather than over it;
            // the dialog always starts with an empty search text.
            var p = new DialogParameters { { "X", position.X }, { "Y", position.Y + 25 }, { "SearchText", "" } };
            _dialogService.ShowDialog(dialogName, p, r =>
            {
                // Cancel, or OK with no selected row, leaves every row as it was.
                if (r.Result == ButtonResult.OK && SelectedEntity != null)
                    onSelected(r);
            });
        }

        protected sealed override void OnNew()
        {
            // A new row goes to the top of the grid and both its from and to dates are today with
            // no time part, while ModifiedDate keeps the full current time.
            EntityList.Insert(0, new Price { FromDate = DateTime.Now.Date, ToDate = DateTime.Now.Date, ModifiedDate = DateTime.Now });
        }

        /// <summary>
        /// Returns false at the first new or changed row that another price of the same product,
        /// customer, currency and from date already holds.
        /// </summary>
        private bool ChkDuplicate()
        {
            // Rows that are neither new nor changed are not checked against the stored prices.
            foreach (var price in EntityList.Where(c => c.Action == ListAction.Insert || c.Action == ListAction.Update))
            {
                // The sales type is set before the service call, so the comparison is made against
                // sales prices.
                price.PriceType = SalesPriceType;
                // A row that still lacks its product, customer or currency skips this check;
                // ChkValidate is left to report those missing values.
                if (price.Product != null && price.Customer != null && price.Currency != null && !_service.ChkPriceDuplicate(price))
                {
                    _dialogService.ShowDialog("InformationDialog", new DialogParameters { { "Message", price.Product.ProductName + "이(가) 중복입니다." } }, null);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every row is validated, so each shows its own errors; true when any has errors.
        /// </summary>
        private bool ChkValidate()
        {
            bool hasError = false;
            foreach (var item in EntityList)
            {
                // Unchanged rows get the sales type too, since every row is validated here.
                item.PriceType = SalesPriceType;
                item.ValidateProperties();
                // |= keeps true once any row has failed, while the loop goes on validating the
                // later rows so they show their errors as well.
                hasError |= item.HasErrors;
            }
            return hasError;
        }

        protected sealed override void OnSave()
        {
            // The || stops at the first duplicate, so validation does not run and no field errors
            // show until the duplicates are resolved.
            if (!ChkDuplicate() || ChkValidate())
                return;

            _dialogService.ShowDialog("ConfirmationDialog", new DialogParameters { { "Message", (string)Application.Current.Resources["Question.SaveConfirmation"] } }, r =>
            {
                if (r.Result == ButtonResult.No) return;
                // Rows are written in grid order. Rows written before a failed one stay stored,
                // and on a failure no success message appears and the page is not reloaded.
                foreach (var price in EntityList)
                {
                    // A returned id of 0 means the row was not saved; the rest is left unsaved too.
                    if (price.Action == ListAction.Insert && _service.InsertPrice(price, _loginUser) == 0) return;
                    if (price.Action == ListAction.Update && _service.UpdatePrice(price, _loginUser) == 0) return;
                }
                _dialogService.ShowDialog("InformationDialog", new DialogParameters { { "Message", (string)Application.Current.Resources["Information.Saved"] } }, null);
                // Reloading replaces EntityList with the current page as the service now returns
                // it, under the same search and paging.
                GetEntitiesByName();
            });
        }

        protected sealed override void OnDelete()
        {
            var p = new DialogParameters { { "Message", (string)Application.Current.Resources["Question.DeletionConfirmationForSelections"] } };
            _dialogService.ShowDialog("ConfirmationDialog", p, r =>
            {
                if (r.Result == ButtonResult.No) return;
                // Rows with PriceID 0 were never stored, so the service is not called for them;
                // the reload then drops them from the grid.
                foreach (var price in EntityList.Where(c => c.IsSelected && c.PriceID != 0))
                    _service.DeletePrice(price.PriceID);
                GetEntitiesByName();
            });
        }

        protected sealed override void OnRefresh()
        {
            // Each of these four assignments goes through SetSearch and flips IsRefresh once,
            // whether or not its value changed.
            SearchProductName = "";
            SearchCustomerName = "";
            SearchFromDate = DateTime.Now.AddDays(-30);
            SearchToDate = DateTime.Now;
            PageNumber = 1;
            IsChanged = false;
        }
        #endregion

        protected sealed override void GetEntitiesByName()
        {
            // The third text filter is passed empty, and the service fills both row counts through
            // the ref arguments.
            EntityList = new ObservableCollection<Price>(_service.GetPricesByFilter(_pageNumber, _pageRowCount,
                                                                            _searchProductName, _searchCustomerName, "",
                                                                            _searchFromDate, _searchToDate, SalesPriceType.CodeID,
                                                                            ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // The label shows the total row count, not the filtered count; for example, 120 stored
            // rows show as "(120)".
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
        }

        #region IPageControlContract
        public uint GetTotalCount()
        {
            // The count is the one from the last GetEntitiesByName call, so it only matches the
            // current search after a page has been loaded.
            return _numberOfFilteredRows;
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // The pager's page number and size are stored first because GetEntitiesByName reads
            // them from these fields.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByName();
            // The returned objects are the same Price instances that EntityList now holds.
            return EntityList.ToList<object>();
        }
        #endregion
    }
}
