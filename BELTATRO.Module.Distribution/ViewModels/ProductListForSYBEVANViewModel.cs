/*
 * Drives a paged, filterable product list and keeps a detail region and product dialogs in step
 * with the chosen row. Filter, sort and search settings are held in fields and passed, with the
 * page number and page size, to the product service in GetEntitiesByFilter, which rebuilds
 * EntityList, stores the row counts and picks a selection. Loading, selecting, cancelling and
 * deleting send a "Show" navigation to the ProductDetailsForSYBEVAN region carrying the product ID
 * and this instance's hash code. New and read dialogs report back through callbacks that patch the
 * current page in place instead of refetching. A pager reaches the same fetch through
 * GetTotalCount and GetRecordsBy.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using Prism.Regions;
using BELTATRO.Module.Distribution.Views;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Implements IPageControlContract so a pager can ask for the filtered row count and for one
    /// page of rows at a time.
    /// </summary>
    public class ProductListForSYBEVANViewModel : ListViewModelBase<Product, IProductService>, IPageControlContract
    {
        #region メンバ変数
        private UOMCodes _uomCodes;
        private ComboProductType1Codes _productType1Codes;
        private ComboProductType2Codes _productType2Codes;
        private Code _uomFilter;
        private string _productNumberFilter;
        private string _productNameFilter;
        private string _productDescriptionFilter;
        private string _standardFilter;
        private string _productCustomerFilter;
        private string _productVendorFilter;
        private string _productLocationFilter;
        /// <summary>
        /// Checked product type 1 codes. The field can be null after OnRefresh; the
        /// ProductType1Filter getter recreates it empty, so read it through the property when it
        /// may not exist yet.
        /// </summary>
        private ObservableCollection<Code> _productType1Filter;
        /// <summary>
        /// Comma-joined descriptions of the checked type 1 codes, rebuilt on every checkbox change.
        /// </summary>
        private string _displayTextProductType1Filter;
        private ObservableCollection<Code> _productType2Filter;
        private string _displayTextProductType2Filter;
        /// <summary>
        /// Sort state per column: null means the column is not sorted, true descending, false
        /// ascending. SetSortOrder keeps at most one of these nine non-null.
        /// </summary>
        private bool? _descOrderProductNumber;
        private bool? _descOrderProductName;
        private bool? _descOrderProductType1;
        private bool? _descOrderProductType2;
        private bool? _descOrderProductDescription;
        private bool? _descOrderStandard;
        private bool? _descOrderProductCustomer;
        private bool? _descOrderProductVendor;
        private bool? _descOrderProductLocation;
        private bool _chkDelete;
        private bool _chkMajor;

        private IDialogService _dialogService;
        /// <summary>
        /// Token of the most recently opened product dialog; OnSelectItem and OnNew overwrite it
        /// each time.
        /// </summary>
        private WindowToken _token;
        #endregion
        #region 構築処理
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="productService"></param>
        /// <param name="regionManager"></param>
        /// <param name="loginUser"></param>
        public ProductListForSYBEVANViewModel(IEventAggregator eventAggregator, IProductService productService, IRegionManager regionManager, ILoginUser loginUser, UOMCodes uomCodes, ComboProductType1Codes productType1Codes, ComboProductType2Codes productType2Codes, IDialogService dialogService) : base(eventAggregator, productService, regionManager, loginUser)
        {
            // DataRegion登録
            _regionManager = regionManager;
            // 一意コード
            _uomCodes = uomCodes;
            _productType1Codes = productType1Codes;
            _productType2Codes = productType2Codes;

            // コマンドデリゲートメソッドの登録
            SelectProductType1Command = new DelegateCommand<object>(OnSelectProductType1);//製品種別1のフィルタ    
            SelectProductType2Command = new DelegateCommand<object>(OnSelectProductType2);//製品種別2のフィルタ
            ClearFilterCommand = new DelegateCommand<string>(OnClearFilter);
            SortByDescCommand = new DelegateCommand<string>(OnSortByDesc);
            SortByAscCommand = new DelegateCommand<string>(OnSortByAsc);

            _dialogService = dialogService;
            // イベント登録
            _pageNumber = 1U;//最初ページ
            // Initial page size of two rows. GetRecordsBy replaces both page values when the pager
            // asks for a page.
            _pageRowCount = 2U;
            // Product updates published through the event aggregator are routed to OnUpdate.
            eventAggregator.GetEvent<ProductUpdatedEvent>().Subscribe(OnUpdate);
            // The window title is read from application resources, so the resource key must exist
            // or the title is null.
            _title = (string)Application.Current.Resources["Title.Products"];
        }
        #endregion



        #region プロパティ
        public DelegateCommand<object> SelectProductType1Command { get; private set; }
        public DelegateCommand<object> SelectProductType2Command { get; private set; }
        public DelegateCommand<string> ClearFilterCommand { get; private set; }
        public DelegateCommand<string> SortByDescCommand { get; private set; }
        public DelegateCommand<string> SortByAscCommand { get; private set; }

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
            set
            {
                SetProperty(ref _productNumberFilter, value);
                // Toggling instead of assigning true changes the value on every call, so anything
                // bound to IsRefresh sees a change even when the same filter text is entered
                // twice.
                IsRefresh = !IsRefresh; // 再取得 
            }
        }
        public string ProductNameFilter
        {
            get { return _productNameFilter; }
            set
            {
                SetProperty(ref _productNameFilter, value);
                IsRefresh = !IsRefresh; // 再取得  
            }
        }
        public string ProductCustomerFilter
        {
            get { return _productCustomerFilter; }
            set
            {
                SetProperty(ref _productCustomerFilter, value);
                IsRefresh = !IsRefresh; // 再取得  
            }
        }
        public string ProductVendorFilter
        {
            get { return _productVendorFilter; }
            set
            {
                SetProperty(ref _productVendorFilter, value);
                IsRefresh = !IsRefresh; // 再取得  
            }
        }
        public string ProductLocationFilter
        {
            get { return _productLocationFilter; }
            set
            {
                SetProperty(ref _productLocationFilter, value);
                IsRefresh = !IsRefresh; // 再取得 
            }
        }
        public string ProductDescriptionFilter
        {
            get { return _productDescriptionFilter; }
            set
            {
                SetProperty(ref _productDescriptionFilter, value);
                IsRefresh = !IsRefresh; // 再取得   
            }
        }
        public string DisplayTextProductType1Filter
        {
            get { return _displayTextProductType1Filter; }
            set
            {
                SetProperty(ref _displayTextProductType1Filter, value);
                IsRefresh = !IsRefresh; // 再取得 
            }
        }
        /// <summary>
        /// Lazily creates an empty collection, so callers and GetEntitiesByFilter never receive
        /// null even after OnRefresh has set it to null.
        /// </summary>
        public ObservableCollection<Code> ProductType1Filter
        {
            get
            {
                if (_productType1Filter == null)
                    _productType1Filter = new ObservableCollection<Code>();
                return _productType1Filter;
            }
            set { SetProperty(ref _productType1Filter, value); }
        }
        public string DisplayTextProductType2Filter
        {
            get { return _displayTextProductType2Filter; }
            set
            {
                SetProperty(ref _displayTextProductType2Filter, value);
                IsRefresh = !IsRefresh; // 再取得 
            }
        }
        public string StandardFilter
        {
            get { return _standardFilter; }
            set
            {
                SetProperty(ref _standardFilter, value);
                IsRefresh = !IsRefresh; // 再取得 
            }
        }
        public ObservableCollection<Code> ProductType2Filter
        {
            get
            {
                if (_productType2Filter == null)
                    _productType2Filter = new ObservableCollection<Code>();
                return _productType2Filter;
            }
            set { SetProperty(ref _productType2Filter, value); }
        }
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
        public bool? DescOrderProductCustomer
        {
            get { return _descOrderProductCustomer; }
            set { SetProperty(ref _descOrderProductCustomer, value); }
        }
        public bool? DescOrderProductVendor
        {
            get { return _descOrderProductVendor; }
            set { SetProperty(ref _descOrderProductVendor, value); }
        }
        public bool? DescOrderProductLocation
        {
            get { return _descOrderProductLocation; }
            set { SetProperty(ref _descOrderProductLocation, value); }
        }

        /// <summary>
        /// Passed to the product service as a flag on each fetch; OnChecked refetches so a change
        /// here takes effect.
        /// </summary>
        public bool ChkDelete
        {
            get { return _chkDelete; }
            set { SetProperty(ref _chkDelete, value); }
        }

        public bool ChkMajor
        {
            get { return _chkMajor; }
            set { SetProperty(ref _chkMajor, value); }
        }
        #endregion

        #region 起動処理（ListViewModelBaseのオーバーライド）
        /// <summary>
        /// Runs the first fetch only while the list is still empty, so returning to a view that
        /// already holds rows keeps its page, filters and selection.
        /// </summary>
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)//データが0件の場合
            {
                // Registers the detail view before navigating to it, so the RequestNavigate below
                // has a view in the region to show.
                _regionManager.RegisterViewWithRegion("ProductDetailsForSYBEVAN", typeof(ProductDetailsForSYBEVAN));

                GetEntitiesByFilter();// データベースから全件取得
                //先頭のレコードに基づいて詳細表示リージョンを更新する
                var navigationParameters1 = new NavigationParameters();
                navigationParameters1.Add("Command", "Show");
                // Uses the selection made by GetEntitiesByFilter, which picks the first row when
                // nothing was selected and no updated ID was pending. EntityCount 0 tells the
                // detail view there is no product to show.
                if (_entityList.Count == 0)//先頭レコードが空の場合
                    navigationParameters1.Add("EntityCount", 0);
                else
                {
                    navigationParameters1.Add("ProductID", _selectedEntity.ProductID);
                    navigationParameters1.Add("EntityCount", 1);
                }
                // The hash code identifies this list instance to the detail view and dialogs, so
                // replies can be matched to the list that sent them.
                navigationParameters1.Add("HashCode", this.GetHashCode());
                _regionManager.RequestNavigate("ProductDetailsForSYBEVAN", nameof(ProductDetailsForSYBEVAN), this.selectionNavigationCallback, navigationParameters1);
            }
        }
        #endregion
        #region 選択時処理
       
        /// <summary>
        /// Keeps ProductType1Filter in step with a checkbox: a checked Code is added and an
        /// unchecked one removed. The parameter is cast with as, so a non-Code argument would be
        /// null when IsSelected is read.
        /// </summary>
        private void OnSelectProductType1(object commandParameter)
        {
            if (commandParameter != null)
            {
                var screenCheckbox = commandParameter as Code;

                if (screenCheckbox.IsSelected)
                {
                    // Reading through the property guarantees the collection exists before the
                    // loop below reads the field directly.
                    ProductType1Filter.Add(screenCheckbox);
                }
                else
                {
                    ProductType1Filter.Remove(screenCheckbox);
                }

                // Builds the display text, for example checked descriptions "A" and "B" give
                // "A,B," and TrimEnd turns that into "A,B"; no checked codes give "". Assigning it
                // through the setter also toggles IsRefresh.
                var stringComp = new StringBuilder();
                foreach (var item in _productType1Filter)
                {
                    stringComp.Append(item.CodeDescription);
                    stringComp.Append(',');
                }
                DisplayTextProductType1Filter = stringComp.ToString().TrimEnd(',');
            }

        }

        /// <summary>
        /// Same add/remove and display-text steps as OnSelectProductType1, applied to the product
        /// type 2 filter.
        /// </summary>
        private void OnSelectProductType2(object commandParameter)
        {
            if (commandParameter != null)
            {
                var screenCheckbox = commandParameter as Code;

                if (screenCheckbox.IsSelected)
                {
                    ProductType2Filter.Add(screenCheckbox);
                }
                else
                {
                    ProductType2Filter.Remove(screenCheckbox);
                }

                var stringComp = new StringBuilder();
                foreach (var item in _productType2Filter)
                {
                    stringComp.Append(item.CodeDescription);
                    stringComp.Append(',');
                }
                DisplayTextProductType2Filter = stringComp.ToString().TrimEnd(',');
            }
        }

        /// <summary>
        /// Clears the one filter named by the command parameter. Each setter already toggles
        /// IsRefresh, and the final toggle runs for every parameter, including unknown ones.
        /// </summary>
        private void OnClearFilter(string commandParameter)
        {

            switch (commandParameter)
            {
                case "ProductNumber":   //製品番号
                    ProductNumberFilter = "";
                    break;
                case "ProductName":
                    ProductNameFilter = "";
                    break;
                // Type filters need three steps: empty the chosen set, uncheck every code in the
                // combo source so the checkboxes match, and blank the display text.
                case "ProductType1":
                    ProductType1Filter.Clear();
                    foreach (var item in FirstProductTypes.ListOfCodes)
                    {
                        item.IsSelected = false;
                    }
                    DisplayTextProductType1Filter = "";
                    break;
                case "ProductType2":
                    ProductType2Filter.Clear();
                    foreach (var item in SecondProductTypes.ListOfCodes)
                    {
                        item.IsSelected = false;
                    }
                    DisplayTextProductType2Filter = "";
                    break;
                case "ProductDescription":
                    ProductDescriptionFilter = "";
                    break;
                case "Standard":
                    StandardFilter = "";
                    break;
                // These three text filters are reset to null while the others above are reset to
                // "".
                case "ProductLocation":
                    ProductLocationFilter = null;
                    break;
                case "ProductVendor":
                    ProductVendorFilter = null;
                    break;
                case "ProductCustomer":
                    ProductCustomerFilter = null;
                    break;
                default:
                    break;
            }
            IsRefresh = !IsRefresh; // 再取得
        }

        /// <summary>
        /// Maps a column name to a descending sort; an unrecognised name changes no sort flag but
        /// still toggles IsRefresh.
        /// </summary>
        private void OnSortByDesc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductNumber":
                    SetSortOrder("ProductNumber", true);
                    break;
                case "ProductName":
                    SetSortOrder("ProductName", true);
                    break;
                case "ProductType1":
                    SetSortOrder("ProductType1", true);
                    break;
                case "ProductType2":
                    SetSortOrder("ProductType2", true);
                    break;
                case "ProductDescription":
                    SetSortOrder("ProductDescription", true);
                    break;
                case "Standard":
                    SetSortOrder("Standard", true);
                    break;
                case "ProductLocation":
                    SetSortOrder("ProductLocation", true);
                    break;
                case "ProductVendor":
                    SetSortOrder("ProductVendor", true);
                    break;
                case "ProductCustomer":
                    SetSortOrder("ProductCustomer", true);
                    break;
            }
            IsRefresh = !IsRefresh; // 再取得
        }

        /// <summary>
        /// Mirror of OnSortByDesc with ascending order (false); unknown names leave the current
        /// order unchanged.
        /// </summary>
        private void OnSortByAsc(string commandParameter)
        {
            switch (commandParameter)
            {
                case "ProductNumber":
                    SetSortOrder("ProductNumber", false);
                    break;
                case "ProductName":
                    SetSortOrder("ProductName", false);
                    break;
                case "ProductType1":
                    SetSortOrder("ProductType1", false);
                    break;
                case "ProductType2":
                    SetSortOrder("ProductType2", false);
                    break;
                case "ProductDescription":
                    SetSortOrder("ProductDescription", false);
                    break;
                case "Standard":
                    SetSortOrder("Standard", false);
                    break;
                case "ProductLocation":
                    SetSortOrder("ProductLocation", false);
                    break;
                case "ProductVendor":
                    SetSortOrder("ProductVendor", false);
                    break;
                case "ProductCustomer":
                    SetSortOrder("ProductCustomer", false);
                    break;
            }
            IsRefresh = !IsRefresh; // 再取得
        }

        // 指定列のみ並び順を設定し、他の列の並び順は解除する
        private void SetSortOrder(string column, bool? isDesc)
        {
            // For example ("ProductName", true) sets DescOrderProductName to true and the other
            // eight to null, so sorting by a new column drops the previous one.
            DescOrderProductNumber = column == "ProductNumber" ? isDesc : null;
            DescOrderProductName = column == "ProductName" ? isDesc : null;
            DescOrderProductType1 = column == "ProductType1" ? isDesc : null;
            DescOrderProductType2 = column == "ProductType2" ? isDesc : null;
            DescOrderProductDescription = column == "ProductDescription" ? isDesc : null;
            DescOrderStandard = column == "Standard" ? isDesc : null;
            DescOrderProductCustomer = column == "ProductCustomer" ? isDesc : null;
            DescOrderProductVendor = column == "ProductVendor" ? isDesc : null;
            DescOrderProductLocation = column == "ProductLocation" ? isDesc : null;
        }
        #endregion

        #region 記録保存後の処理（ListViewModelBaseのオーバーライド抽象メソッドの実装）
        /// <summary>
        /// Reacts only to SearchText changes, compared ordinally, so other property changes on the
        /// sender do not trigger a fetch.
        /// </summary>
        protected sealed override void OnSearchTextChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e != null && string.Equals(e.PropertyName, "SearchText", StringComparison.Ordinal))
            {
                // Fetches first, then toggles IsRefresh, so anything watching the flag sees the
                // new list.
                GetEntitiesByFilter(); // 再取得
                IsRefresh = !IsRefresh;
            }
        }
        #endregion

        #region 選択時処理（ListViewModelBaseのオーバーライド）
        /// <summary>
        /// Shows the newly selected product in the detail region. When the selection becomes null,
        /// no navigation is sent and the region keeps its last product.
        /// </summary>
        protected sealed override void OnSelectionChanged()
        {
            if (_selectedEntity != null)
            {
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("Command", "Show");
                navigationParameters.Add("EntityCount", 1);
                navigationParameters.Add("ProductID", _selectedEntity.ProductID);
                navigationParameters.Add("HashCode", this.GetHashCode());
                _regionManager.RequestNavigate("ProductDetailsForSYBEVAN", nameof(ProductDetailsForSYBEVAN), this.selectionNavigationCallback, navigationParameters);
            }
            // Any status message belongs to the previous selection, so it is cleared once the row
            // changes.
            if (_status != "")
                _status = "";// ステータスをクリア
        }


        /// <summary>
        /// Opens the product dialog read-only for the selected row; this reads
        /// _selectedEntity.ProductID, so a selection must exist.
        /// </summary>
        protected sealed override void OnSelectItem()
        {

            var parameters = new DialogParameters();
            parameters.Add("product_id", _selectedEntity.ProductID);
            parameters.Add("HashCode", this.GetHashCode());
            parameters.Add("mode", Mode.Read);
            _token = _dialogService.ShowManaged("ProductDetailsDialogForSYBEVAN", parameters, r =>
            {
                // On OK the returned product's name, both types and description are copied onto
                // the row with the same ProductID on the current page. Nothing is refetched, so
                // other changed fields show only after the next fetch.
                if (r.Result == ButtonResult.OK)
                {
                    var child_parameters = r.Parameters;
                    if (EntityList == null)
                        EntityList = new ObservableCollection<Product>();
                    var product = child_parameters.GetValue<Product>("Product");
                    foreach (var entity in _entityList)
                    {
                        if (entity.ProductID == product.ProductID)
                        {
                            entity.ProductName = product.ProductName;
                            entity.ProductType1 = product.ProductType1;
                            entity.ProductType2 = product.ProductType2;
                            entity.ProductDescription = product.ProductDescription;
                        }
                    }
                }
            }, "CustomDialogWindow");

            // The token returned by ShowManaged is passed back to Activate to bring that dialog
            // window forward.
            _dialogService.Activate(_token);
        }


        #endregion


        #region 連絡処理（ListViewModelBaseのオーバーライド）
        /// <summary>
        /// Makes the list editable again and re-shows the current selection in the detail region,
        /// or a count of 0 when the list is empty.
        /// </summary>
        protected sealed override void OnCancel()
        {
            IsEditable = true;
            // 詳細表示リージョンを更新する
            var navigationParameters1 = new NavigationParameters();
            navigationParameters1.Add("Command", "Show");
            if (_entityList.Count == 0)//先頭レコードが空の場合
                navigationParameters1.Add("EntityCount", 0);
            else
            {
                navigationParameters1.Add("ProductID", _selectedEntity.ProductID);
                navigationParameters1.Add("EntityCount", 1);
            }
            navigationParameters1.Add("HashCode", this.GetHashCode());
            _regionManager.RequestNavigate("ProductDetailsForSYBEVAN", nameof(ProductDetailsForSYBEVAN), this.selectionNavigationCallback, navigationParameters1);
        }
        #endregion

        #region ListViewModelBaseの仮想メソッド実装 

        /// <summary>
        /// Opens the product dialog in new mode; on OK the created product is placed at the top of
        /// the current page.
        /// </summary>
        protected sealed override void OnNew()
        {
            var parameters = new DialogParameters();
            parameters.Add("mode", Mode.New);
            parameters.Add("HashCode", this.GetHashCode());
            _token = _dialogService.ShowManaged("ProductDetailsDialogForSYBEVAN", parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    var child_parameters = r.Parameters;
                    if (EntityList == null)
                        EntityList = new ObservableCollection<Product>();
                    var product = child_parameters.GetValue<Product>("Product");
                    // Example with PageRowCount 2 and rows [A,B]: inserting C gives [C,A,B]; the
                    // count 3 exceeds 2, so RemoveAt(2) drops B, leaving [C,A] and keeping the
                    // page size.
                    EntityList.Insert(0, product);
                    // ページ行数を超えた場合最後の行を削除
                    if (EntityList.Count > PageRowCount)
                        EntityList.RemoveAt((int)PageRowCount);
                }
            }, "CustomDialogWindow");

            _dialogService.Activate(_token);
        }
        protected sealed override void OnDelete()
        {
            // Deletion works on rows whose IsSelected flag is set, not on the single selected row;
            // with none flagged, only an information dialog is shown.
            if (!_entityList.Any(e => e.IsSelected))
            {
                var p = new DialogParameters();
                var message = (string)Application.Current.Resources["Information.NotSelected"];
                p.Add("Message", message);
                _dialogService.ShowDialog("InformationDialog", p, r => { });
            }
            else
            {
                bool isCorrect = false;
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.DeletionConfirmationForSelections"]);
                // ShowDialog is modal, so this callback has already run when isCorrect is read
                // below; answering No stops before anything is deleted.
                _dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                    {
                        isCorrect = true;

                    }
                });
                if (isCorrect)
                    return;
                // Each flagged row is deleted separately through the service, passing the
                // logged-in user.
                foreach (var entity in _entityList)
                { 
                    if (entity.IsSelected)
                        _service.DeleteProduct(entity, _loginUser);
                }

                // Refetching with the current filters and page replaces the list, so the deleted
                // rows no longer appear; the first remaining row is then selected and shown.
                GetEntitiesByFilter(); // データベースから取得
                // 先頭レコードを選択する
                if (_entityList.Count > 0)
                    SelectedEntity = _entityList[0];
                //先頭レコードに基づいて詳細表示リージョンを更新する
                var navigationParameters1 = new NavigationParameters();
                navigationParameters1.Add("Command", "Show");
                if (_entityList.Count == 0)//先頭レコードが空の場合
                    navigationParameters1.Add("EntityCount", 0);
                else
                    navigationParameters1.Add("ProductID", _selectedEntity.ProductID);
                navigationParameters1.Add("HashCode", this.GetHashCode());
                _regionManager.RequestNavigate("ProductDetailsForSYBEVAN", nameof(ProductDetailsForSYBEVAN), this.selectionNavigationCallback, navigationParameters1);
            }
        }

        /// <summary>
        /// Resets every filter, the checkbox states, every sort flag, the page number and the
        /// search text, then fetches once more. Each filter setter toggles IsRefresh along the way.
        /// </summary>
        protected sealed override void OnRefresh()
        {
            ProductNumberFilter = null;
            ProductNameFilter = null;
            // Setting these to null is enough: the property getters recreate empty collections
            // before GetEntitiesByFilter reads them.
            ProductType1Filter = null;
            ProductType2Filter = null;
            foreach (var item in FirstProductTypes.ListOfCodes)
                item.IsSelected = false;
            foreach (var item in SecondProductTypes.ListOfCodes)
                item.IsSelected = false;
            ProductDescriptionFilter = null;
            StandardFilter = null;
            ProductCustomerFilter = null;
            ProductVendorFilter = null;
            ProductLocationFilter = null;
            // The display texts are cleared through their fields, so these two lines do not toggle
            // IsRefresh.
            _displayTextProductType1Filter = null;
            _displayTextProductType2Filter = null;
            DescOrderProductNumber = null;
            DescOrderProductName = null;
            DescOrderProductType1 = null;
            DescOrderProductType2 = null;
            DescOrderProductDescription = null;
            DescOrderStandard = null;
            DescOrderProductCustomer = null;
            DescOrderProductVendor = null;
            DescOrderProductLocation = null;
            PageNumber = 1;
            SearchText = null;

            GetEntitiesByFilter(); // 再取得
            // The list now matches the reset state, so it is marked as unchanged.
            IsChanged = false;
        }

        protected sealed override void GetEntitiesByName()
        {

        }
        /// <summary>
        /// Builds one page from the service using the page number, page size, every filter, every
        /// sort flag, the search text and ChkDelete. The service writes the total and filtered row
        /// counts back through the ref arguments.
        /// </summary>
        protected sealed override void GetEntitiesByFilter()
        {
            EntityList = new ObservableCollection<Product>(_service.GetProductsByFilter(
            _pageNumber, _pageRowCount, _productNumberFilter, _productNameFilter,
            ProductType1Filter, ProductType2Filter, _productDescriptionFilter, _standardFilter, _productCustomerFilter, _productVendorFilter, _productLocationFilter,
            _descOrderProductNumber, _descOrderProductName, _descOrderProductType1, _descOrderProductType2, _descOrderProductDescription, _descOrderStandard,
            _descOrderProductCustomer, _descOrderProductVendor, _descOrderProductLocation, _searchText, ChkDelete, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            // Shows the total, not the filtered, row count; for example 57 rows give "(57)".
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";
            // Selection is chosen only when the page has rows and nothing is selected: the first
            // row normally, or the row whose ID is in _updatedID, which is then reset to 0. If
            // that ID is not on this page, FirstOrDefault leaves the selection null.
            if (_entityList.Count >= 1 && _selectedEntity == null)
            {
                if (_updatedID == 0)
                {
                    SelectedEntity = _entityList[0];
                }
                else
                {
                    var updatedEntity = _entityList.Where(x => x.ProductID == _updatedID).FirstOrDefault();
                    SelectedEntity = updatedEntity;
                    _updatedID = 0;
                }
            }
        }

        #endregion


        #region IPageControlContractインターフェイで使用するメゾッドをサービスコールしている。
        // IPageControlContractインターフェイスに該当メゾッド
        public uint GetTotalCount()
        {
            // Returns the filtered count from the last fetch, so the pager sizes itself to the
            // rows matching the current filters.
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// Stores the requested page and page size, fetches with the current filters, and returns a
        /// copy of the page as objects. filterTag is not read.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber; _pageRowCount = numberOfRecords;
            GetEntitiesByFilter();
            var result = _entityList.ToList();
            return result.Cast<object>().ToList();
        }
        #endregion

        /// <summary>
        /// Refetches with the current state, so a changed ChkDelete takes effect on the list.
        /// </summary>
        public void OnChecked(object sender, RoutedEventArgs e)
        {
            GetEntitiesByFilter();
        }
    }
}
