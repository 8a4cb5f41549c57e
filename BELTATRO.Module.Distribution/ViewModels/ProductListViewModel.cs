/*
 * Backs a paged, filterable and sortable product list on top of ListViewModelBase, with a details
 * region and a details dialog alongside it. Each filter is either a text value or a set of checked
 * type codes. The sort commands set one nullable flag per column. Filter and sort changes toggle
 * IsRefresh as a change signal. The page control calls GetRecordsBy, which stores the page number
 * and size and reloads through GetEntitiesByFilter. Load, selection, cancel and delete point the
 * "ProductDetails" region at the current product, while open and new go through
 * "ProductDetailsDialog" and patch the in-memory list from its result.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Inherits the entity list, the selection, the service, the region manager, the login user and
    /// the row-count fields from ListViewModelBase&lt;Product, IProductService&gt;. It implements
    /// IPageControlContract so a page control can ask for the total count and for one page of
    /// records.
    /// </summary>
    public class ProductListViewModel : ListViewModelBase<Product, IProductService>, IPageControlContract
    {
        /// <summary>
        /// Code sets injected through the constructor and exposed to the view as UOMs,
        /// FirstProductTypes and SecondProductTypes for the filter combo boxes.
        /// </summary>
        private UOMCodes _uomCodes;
        private ComboProductType1Codes _productType1Codes;
        private ComboProductType2Codes _productType2Codes;

        private Code _uomFilter;
        private string _productNumberFilter;        // Product Number으로 Filter
        private string _productNameFilter;          // Product Name으로 Filter
        private string _productDescriptionFilter;   // Description으로 Filter
        private string _standardFilter;             // Standard로 Filter

        /// <summary>
        /// Holds the checked type codes that are passed to the service as the type filter. The
        /// matching display text is their descriptions joined with commas.
        /// </summary>
        private ObservableCollection<Code> _productType1Filter;
        private string _displayTextProductType1Filter;
        private ObservableCollection<Code> _productType2Filter;
        private string _displayTextProductType2Filter;

        /// <summary>
        /// Sort flags: true sorts descending, false sorts ascending, null leaves the column
        /// unsorted. After either sort command, only the chosen column holds a non-null value.
        /// </summary>
        private bool? _descOrderProductNumber;       // Product Number을 정렬 (True : Desc, False : Asc, Null : None)
        private bool? _descOrderProductName;         // Product Name을 정렬 (True : Desc, False : Asc, Null : None)
        private bool? _descOrderProductType1;        // Product Type1을 정렬 (True : Desc, False : Asc, Null : None)
        private bool? _descOrderProductType2;        // Product Type2를 정렬 (True : Desc, False : Asc, Null : None)
        private bool? _descOrderProductDescription;  // Product Description을 정렬 (True : Desc, False : Asc, Null : None)
        private bool? _descOrderStandard;            // Standard를 정렬 (True : Desc, False : Asc, Null : None)

        /// <summary>
        /// Sent to both service queries as their final flag. It is bound through ChkDelete, and
        /// OnChecked reloads the list when it changes.
        /// </summary>
        private bool _chkDelete;

        private IDialogService _dialogService;
        /// <summary>
        /// Token returned by ShowManaged for the last details dialog, which is then passed to
        /// Activate.
        /// </summary>
        private WindowToken _token;

        public DelegateCommand<object> SelectProductType1Command { get; private set; }
        public DelegateCommand<object> SelectProductType2Command { get; private set; }

        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }

        public ProductListViewModel(IEventAggregator eventAggregator,
                                    IProductService productService,
                                    IRegionManager regionManager,
                                    ILoginUser loginUser,
                                    UOMCodes uomCodes,
                                    ComboProductType1Codes productType1Codes,
                                    ComboProductType2Codes productType2Codes,
                                    IDialogService dialogService) : base(eventAggregator, productService, regionManager, loginUser)
        {
            _regionManager = regionManager;
            _uomCodes = uomCodes;
            _productType1Codes = productType1Codes;
            _productType2Codes = productType2Codes;
            this.SelectProductType1Command = new DelegateCommand<object>(OnSelectProductType1);
            this.SelectProductType2Command = new DelegateCommand<object>(OnSelectProductType2);
            this.ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            this.SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            this.SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);
            _dialogService = dialogService;
            // The list starts on page 1 with two rows per page. GetRecordsBy replaces both values
            // once the page control asks for records.
            this._pageNumber = 1;
            this._pageRowCount = 2;
            eventAggregator.GetEvent<ProductUpdatedEvent>().Subscribe(OnUpdate);
            // The window title is read from the application resources under "Title.Products".
            _title = (string)Application.Current.Resources["Title.Products"];
        }

        #region CommandId Bindings
        public UOMCodes UOMs
        {
            get { return _uomCodes; }
            set { SetProperty(ref _uomCodes, value); }
        }

        public ComboProductType1Codes FirstProductTypes
        {
            get { return _productType1Codes; }
            set { SetProperty(ref _productType1Codes, value); }
        }

        public ComboProductType2Codes SecondProductTypes
        {
            get { return _productType2Codes; }
            set { SetProperty(ref _productType2Codes, value); }
        }

        public string ProductNumberFilter
        {
            get { return _productNumberFilter; }
            // IsRefresh is flipped after SetProperty whether or not the value actually changed.
            // Assigning the same filter text twice still produces a refresh signal.
            set { SetProperty(ref _productNumberFilter, value); IsRefresh = !IsRefresh; }
        }

        public string ProductNameFilter
        {
            get { return _productNameFilter; }
            set { SetProperty(ref _productNameFilter, value); IsRefresh = !IsRefresh; }
        }

        public string ProductDescriptionFilter
        {
            get { return _productDescriptionFilter; }
            set { SetProperty(ref _productDescriptionFilter, value); IsRefresh = !IsRefresh; }
        }

        public string DisplayTextProductType1Filter
        {
            get { return _displayTextProductType1Filter; }
            set { SetProperty(ref _displayTextProductType1Filter, value); IsRefresh = !IsRefresh; }
        }

        public ObservableCollection<Code> ProductType1Filter
        {
            // Created on first read, so Add, Remove and Clear through this property never hit a
            // null collection.
            get { return _productType1Filter ?? (_productType1Filter = new ObservableCollection<Code>()); }
            // Unlike the text filters, replacing the whole collection does not toggle IsRefresh.
            // Changes to the selection are signalled through DisplayTextProductType1Filter
            // instead.
            set { SetProperty(ref _productType1Filter, value); }
        }

        public string DisplayTextProductType2Filter
        {
            get { return _displayTextProductType2Filter; }
            set { SetProperty(ref _displayTextProductType2Filter, value); IsRefresh = !IsRefresh; }
        }

        public string StandardFilter
        {
            get { return _standardFilter; }
            set { SetProperty(ref _standardFilter, value); IsRefresh = !IsRefresh; }
        }

        public ObservableCollection<Code> ProductType2Filter
        {
            get { return _productType2Filter ?? (_productType2Filter = new ObservableCollection<Code>()); }
            set { SetProperty(ref _productType2Filter, value); }
        }
        /// <summary>
        /// The sort setters raise only property change. The sort commands toggle IsRefresh once,
        /// after all six flags have been set.
        /// </summary>
        public bool? DescOrderProductNumber
        {
            get { return _descOrderProductNumber; }
            set { SetProperty(ref _descOrderProductNumber, value); }
        }
        public bool? DescOrderProductName
        {
            get { return _descOrderProductName; }
            set { SetProperty(ref _descOrderProductName, value); }
        }
        public bool? DescOrderProductType1
        {
            get { return _descOrderProductType1; }
            set { SetProperty(ref _descOrderProductType1, value); }
        }
        public bool? DescOrderProductType2
        {
            get { return _descOrderProductType2; }
            set { SetProperty(ref _descOrderProductType2, value); }
        }
        public bool? DescOrderProductDescription
        {
            get { return _descOrderProductDescription; }
            set { SetProperty(ref _descOrderProductDescription, value); }
        }
        public bool? DescOrderStandard
        {
            get { return _descOrderStandard; }
            set { SetProperty(ref _descOrderStandard, value); }
        }

        public bool ChkDelete
        {
            get { return _chkDelete; }
            set { SetProperty(ref _chkDelete, value); }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Runs its work only while the list is empty, so later loads keep the current page and
        /// selection.
        /// </summary>
        protected sealed override void OnLoad()
        {
            // Entity List가 없는 경우
            if (_entityList.Count == 0)
            {
                // Ties the ProductDetails view type to the "ProductDetails" region before the
                // navigation below targets that region.
                _regionManager.RegisterViewWithRegion("ProductDetails", typeof(Views.ProductDetails));

                // Entity를 일정 건 수만큼 읽어들임
                GetEntitiesByFilter();

                // "EntityCount" tells the details view whether there is a product to show: 0 for
                // an empty result, 1 with the ProductID of the row that GetEntitiesByFilter
                // selected.
                var parms = new NavigationParameters();
                parms.Add("Command", "Show");
                if (_entityList.Count == 0)
                    parms.Add("EntityCount", 0);
                else
                {
                    parms.Add("ProductID", _selectedEntity.ProductID);
                    parms.Add("EntityCount", 1);
                }
                // Carries this view model's hash code along with the request to the details view.
                parms.Add("HashCode", this.GetHashCode());
                _regionManager.RequestNavigate("ProductDetails", "ProductDetails", selectionNavigationCallback, parms);
            }
        }


        //************************************************************************
        // Filter 조건 Command
        //************************************************************************
        private void OnSelectProductType1(object commandParameter)
        {
            // The Code's IsSelected value decides whether it joins or leaves the filter, so the
            // same command handles both checking and unchecking.
            if (commandParameter != null)
            {
                Code c = commandParameter as Code;
                if (c.IsSelected)
                {
                    ProductType1Filter.Add(c);
                }
                else
                {
                    ProductType1Filter.Remove(c);
                }

                // Rebuilds the label from the whole filter. Descriptions "A" and "B" append as
                // "A,B," and TrimEnd turns that into "A,B". An empty filter gives "".
                StringBuilder sb = new StringBuilder();
                foreach (var i in _productType1Filter)
                {
                    sb.Append(i.CodeDescription);
                    sb.Append(',');
                }

                // Going through the property toggles IsRefresh. That is the refresh signal for a
                // change to the type selection.
                DisplayTextProductType1Filter = sb.ToString().TrimEnd(',');
            }
        }

        /// <summary>
        /// Same flow as OnSelectProductType1, applied to the second type filter and its label.
        /// </summary>
        private void OnSelectProductType2(object commandParameter)
        {
            if (commandParameter != null)
            {
                Code c = commandParameter as Code;
                if (c.IsSelected)
                {
                    ProductType2Filter.Add(c);
                }
                else
                {
                    ProductType2Filter.Remove(c);
                }

                StringBuilder sb = new StringBuilder();
                foreach (var i in _productType2Filter)
                {
                    sb.Append(i.CodeDescription);
                    sb.Append(',');
                }

                DisplayTextProductType2Filter = sb.ToString().TrimEnd(',');
            }
        }

        /// <summary>
        /// The parameter names the column to clear. Unknown names change no filter but still reach
        /// the IsRefresh toggle at the end.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductNumber":
                    // This setter already flips IsRefresh, and the toggle below flips it again.
                    // IsRefresh ends at its starting value after changing twice.
                    ProductNumberFilter = "";
                    break;
                case "ProductName":
                    ProductNameFilter = "";
                    break;
                case "ProductType1":
                    ProductType1Filter.Clear();
                    // Unchecks every code in the combo source, so the check boxes match the
                    // now-empty filter.
                    foreach (var i in FirstProductTypes.ListOfCodes)
                    {
                        i.IsSelected = false;
                    }
                    DisplayTextProductType1Filter = "";
                    break;
                case "ProductType2":
                    ProductType2Filter.Clear();
                    foreach (var i in SecondProductTypes.ListOfCodes)
                    {
                        i.IsSelected = false;
                    }
                    DisplayTextProductType2Filter = "";
                    break;
                case "ProductDescription":
                    ProductDescriptionFilter = "";
                    break;
                case "Standard":
                    StandardFilter = "";
                    break;
                default:
                    break;
            }
            // Flips IsRefresh once more, for every parameter.
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Sets the named column to descending (true) and clears the other five flags, so at most
        /// one column is sorted. An unknown name leaves all flags as they were.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductNumber":
                    {
                        DescOrderProductNumber = true;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductName":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = true;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductType1":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = true;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductType2":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = true;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductDescription":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = true;
                        DescOrderStandard = null;
                        break;
                    }
                case "Standard":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Mirrors OnSortByDesc, but false marks the chosen column as ascending.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductNumber":
                    {
                        DescOrderProductNumber = false;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductName":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = false;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductType1":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = false;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductType2":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = false;
                        DescOrderProductDescription = null;
                        DescOrderStandard = null;
                        break;
                    }
                case "ProductDescription":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = false;
                        DescOrderStandard = null;
                        break;
                    }
                case "Standard":
                    {
                        DescOrderProductNumber = null;
                        DescOrderProductName = null;
                        DescOrderProductType1 = null;
                        DescOrderProductType2 = null;
                        DescOrderProductDescription = null;
                        DescOrderStandard = false;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            IsRefresh = !IsRefresh;
        }

        /// <summary>
        /// Reacts only to SearchText changes. The reload goes through GetEntitiesByName, which
        /// passes the search text and the delete flag but none of the column filters, sort flags or
        /// paging.
        /// </summary>
        protected sealed override void OnSearchTextChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Search Text가 바뀌면 List를 다시 읽어들인다.
            if (e != null && String.Equals(e.PropertyName, nameof(SearchText)))
            {
                GetEntitiesByName();
            }
        }

        /// <summary>
        /// Sends the details region to the newly selected product. A null selection leaves the
        /// region as it is.
        /// </summary>
        protected sealed override void OnSelectionChanged()
        {
            if (_selectedEntity != null)
            {
                var parms = new NavigationParameters();
                parms.Add("Command", "Show");
                parms.Add("EntityCount", 1);
                parms.Add("ProductID", _selectedEntity.ProductID);
                parms.Add("HashCode", this.GetHashCode());
                _regionManager.RequestNavigate("ProductDetails", "ProductDetails", selectionNavigationCallback, parms);
            }
            // Writes the field directly, so this line raises no change notification for the
            // status.
            if (_status != "")
                _status = "";
        }

        /// <summary>
        /// Opens the details dialog in Show mode for the selected product. On OK, it copies the
        /// name, both types and the description onto every list row with the same ProductID, in
        /// place. The list order, page and counts stay as they are, with no reload.
        /// </summary>
        protected sealed override void OnSelectItem()
        {
            var parameters = new DialogParameters();
            parameters.Add("product_id", _selectedEntity.ProductID);
            parameters.Add("HashCode", this.GetHashCode());
            parameters.Add("mode", Mode.Show);
            _token = _dialogService.ShowManaged("ProductDetailsDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    IDialogParameters parm = r.Parameters;

                    // If there is no list, an empty one is created, so the loop below then finds
                    // no row to update.
                    if (EntityList == null)
                        EntityList = new ObservableCollection<Product>();

                    var product = parm.GetValue<Product>("Product");
                    foreach (var e in EntityList)
                    {
                        if (e.ProductID == product.ProductID)
                        {
                            e.ProductName = product.ProductName;
                            e.ProductType1 = product.ProductType1;
                            e.ProductType2 = product.ProductType2;
                            e.ProductDescription = product.ProductDescription;
                        }
                    }
                }
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }

        /// <summary>
        /// Makes the screen editable again and sends the details region back to the current
        /// selection. It sends EntityCount 0 when the list is empty.
        /// </summary>
        protected sealed override void OnCancel()
        {
            IsEditable = true;
            var parms = new NavigationParameters();
            parms.Add("Command", "Show");
            if (_entityList.Count == 0)
                parms.Add("EntityCount", 0);
            else
            {
                parms.Add("ProductID", _selectedEntity.ProductID);
                parms.Add("EntityCount", 1);
            }
            parms.Add("HashCode", this.GetHashCode());
            _regionManager.RequestNavigate("ProductDetails", "ProductDetails", selectionNavigationCallback, parms);
        }

        /// <summary>
        /// Opens the details dialog in New mode. On OK, the returned product is inserted at the top
        /// of the current page.
        /// </summary>
        protected sealed override void OnNew()
        {
            var parameters = new DialogParameters();
            parameters.Add("mode", Mode.New);
            parameters.Add("HashCode", this.GetHashCode());
            _token = _dialogService.ShowManaged("ProductDetailsDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    IDialogParameters parm = r.Parameters;

                    if (EntityList == null)
                        EntityList = new ObservableCollection<Product>();

                    var product = parm.GetValue<Product>("Product");
                    EntityList.Insert(0, product);

                    // New는 바로 첫 row가 자동으로 등록되므로
                    // New 시점에서 EntityList의 사이즈가 EntityCount를 넘어서는 경우가 생기는데,
                    // 이 경우, 마지막 row가 삭제된다.
                    // 여러 검토 방안 중, 가장 간단한 off-set 방식을 사용하였다.
                    if (EntityList.Count > PageRowCount)
                        EntityList.RemoveAt((int)PageRowCount);
                }
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }

        protected sealed override void OnDelete()
        {
            // With no row checked, an information message is shown and nothing is deleted.
            if (!_entityList.Any(e => e.IsSelected))
            {
                var p = new DialogParameters();
                string s = (string)Application.Current.Resources["Information.NotSelected"];
                p.Add("Message", s);
                _dialogService.ShowDialog("InformationDialog", p, r =>
                {
                });
                return;
            }

            bool isCorrect = false;
            var parameters = new DialogParameters();
            parameters.Add("Message", (string)Application.Current.Resources["Question.DeletionConfirmationForSelections"]);

            // ShowDialog is modal in Prism, so the callback has set isCorrect before the check
            // below runs. Only a No result stops the deletion.
            _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
            {
                if (r.Result == ButtonResult.No)
                {
                    isCorrect = true;
                }
            });

            if (isCorrect)
            {
                return;
            }


            // Each checked product is passed to the service with the login user. The list is then
            // reloaded through the unpaged search path, not GetEntitiesByFilter.
            foreach (Product p in _entityList)
            {
                if (p.IsSelected) _service.DeleteProduct(p, _loginUser);
            }
            GetEntitiesByName();
            // Picks the first row of the reloaded list. If the reload comes back empty, the
            // details view is told there is nothing to show.
            var parms = new NavigationParameters();
            parms.Add("Command", "Show");
            if (_entityList.Count == 0)
                parms.Add("EntityCount", 0);
            else
            {
                // Selects the first reloaded row and passes its ID to the details view.
                SelectedEntity = _entityList[0];
                parms.Add("ProductID", _selectedEntity.ProductID);
            }
            parms.Add("HashCode", this.GetHashCode());
            _regionManager.RequestNavigate("ProductDetails", "ProductDetails", selectionNavigationCallback, parms);
        }

        /// <summary>
        /// Resets every filter, check state and sort flag, returns to page 1, reloads the page and
        /// clears IsChanged.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            ProductNumberFilter = null;
            ProductNameFilter = null;
            ProductType1Filter.Clear();
            // ToList copies the codes so that List.ForEach can uncheck each one.
            FirstProductTypes.ListOfCodes.ToList().ForEach(c => c.IsSelected = false);
            DisplayTextProductType1Filter = "";

            ProductType2Filter.Clear();
            SecondProductTypes.ListOfCodes.ToList().ForEach(c => c.IsSelected = false);
            DisplayTextProductType2Filter = "";
            ProductDescriptionFilter = null;
            StandardFilter = null;

            // Runs after the properties above were set to "". These field writes leave both labels
            // null without raising a change notification.
            _displayTextProductType1Filter = null;
            _displayTextProductType2Filter = null;

            DescOrderProductNumber = null;
            DescOrderProductName = null;
            DescOrderProductType1 = null;
            DescOrderProductType2 = null;
            DescOrderProductDescription = null;
            DescOrderStandard = null;

            PageNumber = 1;
            GetEntitiesByFilter();
            IsChanged =  false;
        }
        //************************************************************************
        // Filter 조건 Command End
        //************************************************************************

        protected sealed override void GetEntitiesByName()
        {
            // Loads every product matching the search text and the delete flag. NumberOfRows shows
            // how many rows came back, in parentheses.
            EntityList = new ObservableCollection<Product>(_service.GetProducts(_searchText, _chkDelete));
            NumberOfRows = "(" + _entityList.Count.ToString() + ")";
            // Picks a row only when nothing is selected. With _updatedID at 0 it takes the first
            // row. Otherwise it takes the row with that ID, or null if none matches, and resets
            // _updatedID to 0.
            if (_entityList.Count >= 1 && _selectedEntity == null)
                if (_updatedID == 0)
                    SelectedEntity = _entityList[0];
                else
                {
                    Product prod = (from x in _entityList where x.ProductID == _updatedID select x).FirstOrDefault();
                    SelectedEntity = prod;
                    _updatedID = 0;
                }
        }

        /// <summary>
        /// Loads one page through the service. The selection rule after the load is the same as in
        /// GetEntitiesByName.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            // Passes the current page, filters and sort flags. The service fills both the total
            // and the filtered row counts through the ref parameters.
            EntityList = new ObservableCollection<Product>(_service.GetProductsByFilter(_pageNumber, _pageRowCount,
                                                                                         _productNumberFilter, _productNameFilter,
                                                                                         ProductType1Filter, ProductType2Filter,
                                                                                         _productDescriptionFilter, _standardFilter,
                                                                                         _descOrderProductNumber, _descOrderProductName,
                                                                                         _descOrderProductType1, _descOrderProductType2,
                                                                                         _descOrderProductDescription, _descOrderStandard, ChkDelete, 
                                                                                         ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // Displays the total row count, while GetTotalCount reports the filtered count to the
            // page control.
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
            if (_entityList.Count >= 1 && _selectedEntity == null)
                if (_updatedID == 0)
                {
                    SelectedEntity = _entityList[0];
                }
                else
                {
                    Product prod = (from x in _entityList where x.ProductID == _updatedID select x).FirstOrDefault();
                    SelectedEntity = prod;
                    _updatedID = 0;
                }
        }
        #endregion

        #region IPageControlContract
        /// <summary>
        /// Returns the filtered count stored by the last GetEntitiesByFilter call. It is 0 until
        /// that call has run.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// Stores the requested page and page size for later reloads, then loads that page.
        /// filterTag is not read.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;

            // Entity List를 일정 건 수만큼 읽어들임
            GetEntitiesByFilter();

            // Copies the loaded products into a new List<object> for the page control.
            ICollection<object> entities = EntityList.ToList().ToList<object>();
            return entities;
        }
        #endregion
        /// <summary>
        /// Handler for a check box event. It reloads through the search path, so the column filters
        /// and paging are not applied to the result.
        /// </summary>
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByName();
        }

    }
}
