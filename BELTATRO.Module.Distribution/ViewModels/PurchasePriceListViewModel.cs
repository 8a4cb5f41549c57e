/*
 * Loads and edits a paged list of Price rows of the "Purchase" price type through the price
 * service, filtered by product name, vendor name and a from/to date window. Changing the search
 * dates or the product or vendor search name reloads the page through GetEntitiesByName. Column
 * filter and sort commands instead set per-column state and flip IsRefresh. Vendor and product
 * lookups open dialogs placed just under the clicked control and write the pick into the selected
 * row. Saving runs a duplicate check, then validation, then a confirmation before each new or
 * changed row is inserted or updated and the page reloads. Callers of GetRecordsBy choose the page
 * number and size.
 */
using Prism;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BELTATRO.Core.Interfaces;
using System.Windows.Controls;
using System.Windows.Media;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class PurchasePriceListViewModel : ListViewModelBase<Price, IPriceService>, IPageControlContract
    {
        #region Properties

        /// <summary>
        /// Fills VendorList from SearchVendorText. GetProductsCommand does the same for ProductList
        /// from SearchProductText.
        /// </summary>
        public DelegateCommand GetVendorsCommand { get; private set; }
        public DelegateCommand GetProductsCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        /// <summary>
        /// Both lookup commands expect the invoking WPF Control as their parameter, because the
        /// dialog is positioned from that control's screen location.
        /// </summary>
        public DelegateCommand<object> VendorLookupCommand { get; private set; }
        public DelegateCommand<object> ProductLookupCommand { get; private set; }
        /// <summary>
        /// Sets and gets the ClearFilterCommand property.
        /// </summary>
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        /// <summary>
        /// Sets and gets the SortByDesc property.
        /// </summary>
        public DelegateCommand<string> SortByDescCommand { get; private set; }

        /// <summary>
        /// Sets and gets the SortByAsc property.
        /// </summary>
        public DelegateCommand<string> SortByAscCommand { get; private set; }

        /// <summary>
        /// Bound to the end of a cell edit. It records the selected row in UpdatePrices.
        /// </summary>
        public DelegateCommand CellEditEndCommand { get; private set; }

        /// <summary>
        /// Currencies and PriceTypeCodes are code lists injected through the constructor.
        /// PriceTypeCodes must contain a code named "Purchase", because GetEntitiesByName reads
        /// that code's CodeID.
        /// </summary>
        public Currencies Currencies
        {
            get
            {
                return _currencies;
            }
            set
            {
                SetProperty(ref _currencies, value);
            }
        }

        public PriceTypeCodes PriceTypeCodes
        {
            get
            {
                return _priceTypeCodes;
            }
            set
            {
                SetProperty(ref _priceTypeCodes, value);
            }
        }

        /// <summary>
        /// Created on first read, so a binding never sees null before the first vendor search.
        /// GetVendorsByName replaces the whole collection rather than refilling it.
        /// </summary>
        public ObservableCollection<Vendor> VendorList
        {
            get
            {
                if (_vendorList == null)
                    _vendorList = new ObservableCollection<Vendor>();
                return _vendorList;
            }
            set
            {
                SetProperty(ref _vendorList, value);
            }
        }
        public ObservableCollection<Product> ProductList
        {
            get
            {
                if (_productList == null)
                    _productList = new ObservableCollection<Product>();
                return _productList;
            }
            set
            {
                SetProperty(ref _productList, value);
            }
        }
        public bool IsEditingVendor
        {
            get
            {
                return _isEditingVendor;
            }
            set
            {
                SetProperty(ref _isEditingVendor, value);
            }
        }
        public bool IsEditingProduct
        {
            get
            {
                return _isEditingProduct;
            }
            set
            {
                SetProperty(ref _isEditingProduct, value);
            }
        }
        /// <summary>
        /// Typed vendor search text. Setting it does not query; only GetVendorsCommand reads it,
        /// and it starts as "" rather than null.
        /// </summary>
        public string SearchVendorText
        {
            get
            {
                return _searchVendorText;
            }
            set
            {
                SetProperty(ref _searchVendorText, value);
            }
        }
        public string SearchProductText
        {
            get
            {
                return _searchProductText;
            }
            set
            {
                SetProperty(ref _searchProductText, value);
            }
        }

        /// <summary>
        /// Sets and gets the SearchProductName property. 
        /// </summary>
        public string SearchProductName
        {
            get
            {
                return _searchProductName;
            }
            set
            {
                SetProperty(ref _searchProductName, value);
            }
        }
        /// <summary>
        /// Sets and gets the SearchVendorName property. 
        /// </summary>
        public string SearchVendorName
        {
            get
            {
                return _searchVendorName;
            }
            set
            {
                SetProperty(ref _searchVendorName, value);
            }
        }
        /// <summary>
        /// Sets and gets the SearchFromDate property. 
        /// </summary>
        public DateTime? SearchFromDate
        {
            // The date window bounds the query in GetEntitiesByName. Unlike the filter properties,
            // setting either bound reloads the page at once.
            get
            {
                return _searchFromDate;
            }
            set
            {
                SetProperty(ref _searchFromDate, value);
                GetEntitiesByName();
            }
        }
        /// <summary>
        /// Sets and gets the SearchToDate property. 
        /// </summary>
        public DateTime? SearchToDate
        {
            get
            {
                return _searchToDate;
            }
            set
            {
                SetProperty(ref _searchToDate, value);
                GetEntitiesByName();
            }
        }

        /// <summary>
        /// Each column filter setter flips IsRefresh. Flipping rather than assigning true means
        /// IsRefresh changes value on every set, even when the filter text is unchanged.
        /// </summary>
        public string ProductNameFilter
        {
            get
            {
                return _productNameFilter;
            }
            set
            {
                SetProperty(ref _productNameFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public string VendorNameFilter
        {
            get
            {
                return _vendorNameFilter;
            }
            set
            {
                SetProperty(ref _vendorNameFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public string CurrencyFilter
        {
            get
            {
                return _currencyFilter;
            }
            set
            {
                SetProperty(ref _currencyFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public string UnitPriceFilter
        {
            get
            {
                return _unitPriceFilter;
            }
            set
            {
                SetProperty(ref _unitPriceFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        public string FromDateFilter
        {
            get
            {
                return _fromDateFilter;
            }
            set
            {
                SetProperty(ref _fromDateFilter, value);
                IsRefresh = !IsRefresh;
            }
        }
        /// <summary>
        /// Sets and gets the ToDateFilter property.
        /// </summary>
        public string ToDateFilter
        {
            get
            {
                return _toDateFilter;
            }
            set
            {
                SetProperty(ref _toDateFilter, value);
                IsRefresh = !IsRefresh;
            }
        }

        public string ModifiedNameFilter
        {
            get
            {
                return _modifiedNameFilter;
            }
            set
            {
                SetProperty(ref _modifiedNameFilter, value);
                IsRefresh = !IsRefresh;
            }
        }

        /// <summary>
        /// Sets and gets the ModifiedDateFilter property.
        /// </summary>
        public string ModifiedDateFilter
        {
            get
            {
                return _modifiedDateFilter;
            }
            set
            {
                SetProperty(ref _modifiedDateFilter, value);
                IsRefresh = !IsRefresh;
            }
        }

        /// <summary>
        /// Each sort flag is tri-state: true sorts that column descending, false ascending, and
        /// null leaves it unsorted. OnSortByDesc and OnSortByAsc keep at most one flag non-null.
        /// </summary>
        public bool? DescOrderProductName
        {
            get
            {
                return _descOrderProductName;
            }
            set
            {
                SetProperty(ref _descOrderProductName, value);
            }
        }
        public bool? DescOrderVendorName
        {
            get
            {
                return _descOrderVendorName;
            }
            set
            {
                SetProperty(ref _descOrderVendorName, value);
            }
        }
        public bool? DescOrderCurrency
        {
            get
            {
                return _descOrderCurrency;
            }
            set
            {
                SetProperty(ref _descOrderCurrency, value);
            }
        }
        public bool? DescOrderUnitPrice
        {
            get
            {
                return _descOrderUnitPrice;
            }
            set
            {
                SetProperty(ref _descOrderUnitPrice, value);
            }
        }
        public bool? DescOrderFromDate
        {
            get
            {
                return _descOrderFromDate;
            }
            set
            {
                SetProperty(ref _descOrderFromDate, value);
            }
        }
        /// <summary>
        /// Sets and gets the DescOrderToDate property.
        /// </summary>
        public bool? DescOrderToDate
        {
            get
            {
                return _descOrderToDate;
            }
            set
            {
                SetProperty(ref _descOrderToDate, value);
            }
        }

        public bool? DescOrderModifiedName
        {
            get
            {
                return _descOrderModifiedName;
            }
            set
            {
                SetProperty(ref _descOrderModifiedName, value);
            }
        }

        /// <summary>
        /// Sets and gets the DescOrderModifiedDate property.
        /// </summary>
        public bool? DescOrderModifiedDate
        {
            get
            {
                return _descOrderModifiedDate;
            }
            set
            {
                SetProperty(ref _descOrderModifiedDate, value);
            }
        }
        /// <summary>
        /// Edited rows with a nonzero PriceID, collected by OnCellEdit. It holds at most one entry
        /// per PriceID.
        /// </summary>
        public ObservableCollection<Price> UpdatePrices
        {
            get
            {
                return _updatePrices;
            }
            set
            {
                SetProperty(ref _updatePrices, value);
            }
        }
        #endregion
        private IVendorService _vendorService;
        private IProductService _productService;
        private IDialogService _dialogService;
        private Currencies _currencies;
        private PriceTypeCodes _priceTypeCodes;
        private ObservableCollection<Vendor> _vendorList;
        private ObservableCollection<Product> _productList;
        /// <summary>
        /// Created eagerly so OnCellEdit can read Count without a null check.
        /// </summary>
        private ObservableCollection<Price> _updatePrices = new ObservableCollection<Price>();
        /// <summary>
        /// Empty-string defaults mean the first vendor or product search passes "" to the service,
        /// not null.
        /// </summary>
        private string _searchVendorText="";
        private string _searchProductText="";
        private bool _isEditingVendor;
        private bool _isEditingProduct;
        private string _searchProductName;
        private string _searchVendorName;
        /// <summary>
        /// Null until the constructor sets the default 30-day window.
        /// </summary>
        private DateTime? _searchFromDate;
        private DateTime? _searchToDate;
        private string _productNameFilter;
        private string _vendorNameFilter;
        private string _currencyFilter;
        private string _unitPriceFilter;
        private string _fromDateFilter;
        private string _toDateFilter;
        private string _modifiedNameFilter;
        private string _modifiedDateFilter;
        private bool? _descOrderProductName;
        private bool? _descOrderVendorName;
        private bool? _descOrderCurrency;
        private bool? _descOrderUnitPrice;
        private bool? _descOrderFromDate;
        private bool? _descOrderToDate;
        private bool? _descOrderModifiedName;
        private bool? _descOrderModifiedDate;

        /// <summary>
        /// The base class receives the event aggregator, price service, region manager and login
        /// user. The remaining services and code lists are kept in fields here.
        /// </summary>
        public PurchasePriceListViewModel(IEventAggregator eventAggregator, IPriceService priceService
            , IRegionManager regionManager
            , ILoginUser loginUser
            , IDialogService dialogService
            , IVendorService vendorService
            , IProductService productService
            , Currencies currencies
            , PriceTypeCodes priceTypeCodes
        )
            : base(eventAggregator, priceService, regionManager, loginUser)
        {
            _regionManager = regionManager;
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            CellEditEndCommand = new DelegateCommand(OnCellEdit);
            VendorLookupCommand = new DelegateCommand<object>(OnVendorLookup);
            ProductLookupCommand = new DelegateCommand<object>(OnProductLookup);
            GetVendorsCommand = new DelegateCommand(GetVendorsByName);
            GetProductsCommand = new DelegateCommand(GetProductsByName);
            SaveCommand = new DelegateCommand(OnSave);
            _dialogService = dialogService;
            _vendorService = vendorService;
            _productService = productService;
            _currencies = currencies;
            _priceTypeCodes = priceTypeCodes;
            // The page starts at 1 with a page size of 2. GetRecordsBy overwrites both when paging
            // is requested.
            _pageNumber= 1;
            _pageRowCount = 2;

            // The page title is read from the application resource dictionary.
            _title = (string)Application.Current.Resources["Title.PurchasePrice"];
            SearchProductName = "";
            SearchVendorName = "";
            // The first data load happens here rather than in OnLoad. Setting SearchFromDate loads
            // while _searchToDate is still null, then setting SearchToDate loads again with both
            // bounds. For example, opening at 10:00 gives a window from 10:00 thirty days earlier
            // up to now.
            SearchFromDate = DateTime.Now.AddDays(-30);
            SearchToDate = DateTime.Now;
        }
        /// <summary>
        /// Replaces VendorList with the service's result for the current search text. Assigning a
        /// new collection, rather than clearing the old one, lets bindings pick up the change
        /// through the VendorList setter.
        /// </summary>
        public void GetVendorsByName()
        {
            VendorList = new ObservableCollection<Vendor>(_vendorService.GetVendors(_searchVendorText, false));
        }
        public void GetProductsByName()
        {
            ProductList = new ObservableCollection<Product>(_productService.GetProducts(_searchProductText, false));
        }
        /// <summary>
        /// Opens the vendor picker under the clicked control. On OK it sets the chosen vendor on
        /// SelectedEntity, so a row must be selected before the dialog returns OK.
        /// </summary>
        private void OnVendorLookup(object parameter)
        {
            var p = new DialogParameters();

            // PointToScreen gives the control's top-left in device pixels, and TransformFromDevice
            // converts that to device-independent units. At 150% scaling, a pixel point (300, 200)
            // becomes (200, 133.3), so Y is sent as 158.3.
            var absolutePosition = ((Control)parameter).PointToScreen(new Point(0d, 0d));
            var source = PresentationSource.FromVisual((Visual)((Control)parameter));
            var cPositionTFD = source.CompositionTarget.TransformFromDevice.Transform(absolutePosition);

            var positionX = cPositionTFD.X;
            var positionY = cPositionTFD.Y;
            p.Add("X", positionX);
            // Adding 25 to Y places the dialog just below the control's top edge instead of over
            // it.
            p.Add("Y", positionY + 25);

            _dialogService.ShowDialog("VendorLookupDialog", p, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    SelectedEntity.Vendor = r.Parameters.GetValue<Vendor>("SelectedVendor");
                }
            });
        }
        /// <summary>
        /// Same placement as OnVendorLookup. On OK the chosen product goes into
        /// SelectedEntity.Product, which also needs a selected row.
        /// </summary>
        private void OnProductLookup(object parameter)
        {
            var p = new DialogParameters();

            var absolutePosition = ((Control)parameter).PointToScreen(new Point(0d, 0d));
            var source = PresentationSource.FromVisual((Visual)((Control)parameter));
            var cPositionTFD = source.CompositionTarget.TransformFromDevice.Transform(absolutePosition);

            var positionX = cPositionTFD.X;
            var positionY = cPositionTFD.Y;
            p.Add("X", positionX);
            p.Add("Y", positionY + 25);

            _dialogService.ShowDialog("ProductLookupDialog", p, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    SelectedEntity.Product = r.Parameters.GetValue<Product>("SelectedProduct");
                }
            });
        }

        /// <summary>
        /// Nothing to do on load, because the constructor's date setters have already loaded the
        /// first page.
        /// </summary>
        protected sealed override void OnLoad()
        {
        }

        /// <summary>
        /// Clears one column filter by name. A name not listed leaves every filter as it was but
        /// still flips IsRefresh.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductName":
                    ProductNameFilter = "";
                    break;
                case "VendorName":
                    VendorNameFilter = "";
                    break;
                case "Currency":
                    CurrencyFilter = "";
                    break;
                case "UnitPrice":
                    UnitPriceFilter = "";
                    break;
                case "FromDate":
                    FromDateFilter = "";
                    break;
                case "ToDate":
                    ToDateFilter = "";
                    break;
                case "ModifiedName":
                    ModifiedNameFilter = "";
                    break;
                case "ModifiedDate":
                    ModifiedDateFilter = "";
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Makes the named column the only sorted one, in descending order, by setting its flag to
        /// true and every other flag to null. An unknown name changes no flag but still flips
        /// IsRefresh.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductName":
                    DescOrderProductName = true;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "VendorName":
                    DescOrderProductName = null;
                    DescOrderVendorName = true;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "Currency":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = true;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "UnitPrice":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = true;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "FromDate":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = true;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "ToDate":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = true;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "ModifiedName":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = true;
                    _descOrderModifiedDate = null;
                    break;
                case "ModifiedDate":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    DescOrderModifiedDate = true;
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Mirror of OnSortByDesc with false for ascending. For example, "UnitPrice" leaves
        /// DescOrderUnitPrice false and all other flags null.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductName":
                    DescOrderProductName = false;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "VendorName":
                    DescOrderProductName = null;
                    DescOrderVendorName = false;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "Currency":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = false;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "UnitPrice":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = false;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "FromDate":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = false;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "ToDate":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = false;
                    DescOrderModifiedName = null;
                    _descOrderModifiedDate = null;
                    break;
                case "ModifiedName":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = false;
                    _descOrderModifiedDate = null;
                    break;
                case "ModifiedDate":
                    DescOrderProductName = null;
                    DescOrderVendorName = null;
                    DescOrderCurrency = null;
                    DescOrderUnitPrice = null;
                    DescOrderFromDate = null;
                    DescOrderToDate = null;
                    DescOrderModifiedName = null;
                    DescOrderModifiedDate = false;
                    break;

                default:
                    break;
            }
            IsRefresh = !IsRefresh;
        }
        /// <summary>
        /// Reloads only when the changed property is SearchProductName or SearchVendorName,
        /// compared case-sensitively. A null argument or any other property name is ignored.
        /// </summary>
        protected sealed override void OnSearchTextChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && string.Equals(e.PropertyName, "SearchProductName", StringComparison.Ordinal))
            {
                GetEntitiesByName();
            }
            else if (e != null && string.Equals(e.PropertyName, "SearchVendorName", StringComparison.Ordinal))
            {
                GetEntitiesByName();
            }
        }

        protected sealed override void OnSelectionChanged()
        {
        }

        protected void OnCellEdit()
        {
            // A PriceID of 0 marks a row with no stored ID, such as one added by OnNew. Such rows
            // are not tracked here. _selectedEntity must be non-null.
            if (!(_selectedEntity.PriceID == 0))
            {
                if (UpdatePrices.Count == 0)
                {
                    UpdatePrices.Add(_selectedEntity);
                }
                else
                {
                    // When the row is already tracked, the old entry is removed and the row
                    // re-added at the end. For example, tracked IDs 5 and 7 become 7 and 5 after
                    // editing row 5.
                    Price price = (from c in UpdatePrices where c.PriceID == _selectedEntity.PriceID select c).FirstOrDefault();
                    if (price == null)
                    {
                        UpdatePrices.Add(_selectedEntity);
                    }
                    else
                    {
                        UpdatePrices.Remove(price);
                        UpdatePrices.Add(_selectedEntity);
                    }
                }
            }
        }

        protected sealed override void OnCancel()
        {
        }

        /// <summary>
        /// Adds a blank row at the top of the list. Its from and to dates are today's date at
        /// midnight, and ModifiedDate is the current time.
        /// </summary>
        protected sealed override void OnNew()
        {
            EntityList.Insert(0, new Price { FromDate=DateTime.Now.Date, ToDate=DateTime.Now.Date, ModifiedDate = DateTime.Now});
        }
        /// <summary>
        /// Returns false at the first new or changed row the price service reports as a duplicate,
        /// and shows that row's product name. Each such row gets the Purchase price type first, so
        /// the check compares it. Rows without a product, vendor or currency are skipped here and
        /// left for validation to catch.
        /// </summary>
        private bool ChkDuplicate()
        {
            for (int i = 0; i < EntityList.Count; i++)
            {
                // Only rows whose Action marks them as inserted or updated are checked. Unchanged
                // rows are not sent to ChkPriceDuplicate.
                if (EntityList[i].Action == ListAction.Insert || EntityList[i].Action == ListAction.Update)
                {
                    // Find returns null when no code is named "Purchase", leaving PriceType null
                    // on the row.
                    EntityList[i].PriceType = PriceTypeCodes.ListOfCodes.ToList().Find(s => s.CodeName.Equals("Purchase"));
                    if(EntityList[i].Product != null && EntityList[i].Vendor != null && EntityList[i].Currency != null)
                    {
                        // A false result from ChkPriceDuplicate is treated as a duplicate. The
                        // loop then shows the product name in a message and stops at that row.
                        if (!_service.ChkPriceDuplicate(EntityList[i]))
                        {
                            var dp = new DialogParameters();
                            dp.Add("Message", EntityList[i].Product.ProductName + "이(가) 중복입니다.");
                            _dialogService.ShowDialog("InformationDialog", dp, null);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true when at least one row has validation errors, so a true result blocks
        /// saving. Every row is validated, even unchanged ones, so all rows can show their errors
        /// at once rather than stopping at the first.
        /// </summary>
        private bool ChkValidate()
        {
            bool isHasErr = false;

            foreach (var item in EntityList)
            {
                // 매입 기능을 위해서 가격유형을 구매로 고정처리
                item.PriceType = PriceTypeCodes.ListOfCodes.ToList().Find(s => s.CodeName.Equals("Purchase"));
                item.ValidateProperties();
                // Once isHasErr becomes true it stays true; later rows without errors cannot reset
                // it.
                if (item.HasErrors && !isHasErr) isHasErr = true;
            }

            return isHasErr;
        }
        /// <summary>
        /// The duplicate check runs first and stops at the first conflict; it sets the Purchase
        /// price type on each new or changed row itself, before validation sets it on every row.
        /// Nothing is written until the user confirms.
        /// </summary>
        public void OnSave()
        {
            if (!ChkDuplicate()) // 납품처 중복 행 체크
            {
                return;
            }

            // ChkValidate returns true on errors, so this stops the save before the confirmation
            // dialog.
            if (ChkValidate()) return;
            
            int outputID = 0;
            var dp = new DialogParameters();
            dp.Add("Message", "저장하시겠습니까?");
            _dialogService.ShowDialog("ConfirmationDialog", dp, r =>
            {
                // Only a No result stops here; any other result goes on to save.
                if (r.Result == ButtonResult.No) return;
                // Rows are written in list order. A returned ID of 0 from InsertPrice or
                // UpdatePrice ends the callback at that row, so later rows are not sent, no
                // success message is shown and no reload happens. Rows before it have already been
                // passed to the service.
                for (int i = 0; i < EntityList.Count; i++)
                {
                    if (EntityList[i].Action == ListAction.Insert)
                    {
                        outputID = _service.InsertPrice(EntityList[i], _loginUser);
                        if (outputID == 0)
                        {
                            return;
                        }
                    }
                    else if (EntityList[i].Action == ListAction.Update)
                    {
                        outputID = _service.UpdatePrice(EntityList[i], _loginUser);
                        if (outputID == 0)
                        {
                            return;
                        }
                    }
                }

                dp = new DialogParameters();
                dp.Add("Message", "저장하였습니다.");
                _dialogService.ShowDialog("InformationDialog", dp, null);

                // Reloading replaces EntityList with the stored rows, which drops the client-side
                // Action state of the rows just saved.
                GetEntitiesByName();


            });
        }

        /// <summary>
        /// After confirmation, each selected row is deleted by its PriceID, one service call per
        /// row, and the page is then reloaded. Only a No result cancels.
        /// </summary>
        protected sealed override void OnDelete()
        {
            var p = new DialogParameters();
            p.Add("Message", string.Format((string)Application.Current.Resources["Question.DeletionConfirmationForSelections"]));
            _dialogService.ShowDialog("ConfirmationDialog", p, r =>
            {
                if (r.Result == ButtonResult.No) return;
                for (int i = 0; i < EntityList.Count; i++)
                {
                    if (EntityList[i].IsSelected)
                    {
                        _service.DeletePrice(EntityList[i].PriceID);
                    }
                }

                GetEntitiesByName();
            }
            );
        }
        /// <summary>
        /// Resets the search fields to their starting values, clears every column filter and sort
        /// and returns to page 1 before reloading. Each property set along the way also toggles
        /// IsRefresh or reloads.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            SearchProductName = "";
            SearchVendorName = "";
            SearchFromDate = DateTime.Now.AddDays(-30);
            SearchToDate = DateTime.Now;
            // Filters are reset to null here, whereas OnClearFilter sets them to "". Each setter
            // still flips IsRefresh.
            ProductNameFilter = null;
            VendorNameFilter = null;
            CurrencyFilter = null;
            UnitPriceFilter = null;
            FromDateFilter = null;
            ToDateFilter = null;
            ModifiedNameFilter = null;
            ModifiedDateFilter = null;
            DescOrderProductName = null;
            DescOrderVendorName = null;
            DescOrderCurrency = null;
            DescOrderUnitPrice = null;
            DescOrderFromDate = null;
            DescOrderToDate = null;
            DescOrderModifiedName = null;
            DescOrderModifiedDate = null;

            PageNumber = 1;
            // Marks the page as having no unsaved changes before the final reload.
            IsChanged = false;
            GetEntitiesByName();

        }
        /// <summary>
        /// Queries one page of Purchase-type prices using the search names, date window, page
        /// number and page size. The empty string sits in the second name position of the query.
        /// The service updates the total and filtered row counts through the ref arguments.
        /// </summary>
        protected sealed override void GetEntitiesByName()
        {
            // Throws NullReferenceException if PriceTypeCodes has no code named "Purchase",
            // because Find returns null and CodeID is then read.
            int priceTypeID = _priceTypeCodes.ListOfCodes.ToList().Find(c => c.CodeName == "Purchase").CodeID;

            EntityList = new ObservableCollection<Price>(_service.GetPricesByFilter(_pageNumber, _pageRowCount, 
                                                                            _searchProductName,"", _searchVendorName,
                                                                            _searchFromDate, _searchToDate, priceTypeID,
                                                                            ref _numberOfTotalRows, ref _numberOfFilteredRows));

            // Shows the total row count in parentheses. For example, 42 rows gives "(42)".
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
            // A row is chosen only when the page is non-empty and nothing is selected yet. With
            // _updatedID at 0, the first row is chosen. Otherwise the row with that PriceID is
            // chosen, or null if it is not on this page, and _updatedID is reset so later loads
            // fall back to the first row.
            if (_entityList.Count >= 1 && _selectedEntity == null)
                if (_updatedID == 0)
                    SelectedEntity = _entityList[0];
                else
                {
                    Price f = _entityList.Where(x => x.PriceID == _updatedID).FirstOrDefault();
                    SelectedEntity = f;
                    _updatedID = 0;
                }
        }
        #region PaigQueryable

        /// <summary>
        /// Returns the filtered row count recorded by the last GetEntitiesByName call, for the
        /// caller to work out the number of pages.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// Stores the requested page and size, then reloads. For example, page 3 with 20 records
        /// asks the service for page 3 at 20 rows per page. filterTag is not read.
        /// </summary>
        public ICollection<object> GetRecordsBy(UInt32 pageNumber, UInt32 numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitiesByName();

            // Returns a copy of the loaded rows typed as objects, so later changes to EntityList
            // do not alter the returned list.
            List<Price> resultPrices = EntityList.ToList();
            return resultPrices.ToList<Object>();
        }
       
        #endregion
    }
}
