/*
 * Backs a detail screen for a single product shown in a Prism region. The Show, Edit and Save
 * navigation commands load the product, open it for editing, or write it through IProductService.
 * After each write, ProductUpdatedEvent tells the owning list what happened, tagged with that
 * list's hash code. Attribute rows carry a ListAction state: new rows are marked Add, removed
 * stored rows are marked Delete and hidden by a view filter, and SetInitialization and ResetAction
 * settle the states after a save. Other commands open dialogs for customer and vendor lookup,
 * barcode printing, manufacturing process, quality checks and inventory transactions, all working
 * on the loaded entity.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Events;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Prism region navigation calls this class through INavigationAware and
    /// IConfirmNavigationRequest. _entity, _entityService, _loginUser, _hashcode, Nothing,
    /// IsReadOnly and IsChanged come from the generic base, which is bound to Product and
    /// IProductService.
    /// </summary>
    public class ProductDetailsForSYBEVANViewModel : SelfEnableDetailsViewModelBase<Product, IProductService>, INavigationAware, IConfirmNavigationRequest
    {
        #region - Definitions -
        /// <summary>
        /// Every dialog this class opens goes through this one service, including the confirmations
        /// that decide navigation and cancel.
        /// </summary>
        private IDialogService _dialogService;
        /// <summary>
        /// These code lists are injected once in the constructor and exposed through the properties
        /// below for the view's selectors. _productAttributeCodes has no property; it only supplies
        /// the value list of attribute rows created in OnNew.
        /// </summary>
        private ProductType1Codes _productType1Codes;
        private ProductType2Codes _productType2Codes;
        private UOMCodes _uomCodes;
        private ProductCategory1Codes _productCategory1Codes;
        private ProductCategory2Codes _productCategory2Codes;
        private BarcodeTypeCodes _barcodeTypeCodes;
        private Currencies _currencies;
        private Locations _locations;
        private ProductAttributeCodes _productAttributeCodes;

        // Commands
        public DelegateCommand ReportCommand { get; private set; }
        public DelegateCommand EditProcessCommand { get; private set; }
        /// <summary>
        /// The two lookup commands take the clicked control as their parameter, and their handlers
        /// cast it to Control to place the popup.
        /// </summary>
        public DelegateCommand<object> CustomerLookupCommand { get; private set; }
        public DelegateCommand<object> VendorLookupCommand { get; private set; }
        public DelegateCommand NewCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand RefreshCommand { get; private set; }
        public DelegateCommand EditQualityCheckCommand { get; private set; }
        public DelegateCommand ProductTransLineCommand { get; private set; }

        public ProductType1Codes FirstProductTypes
        {
            get { return _productType1Codes; }
            set { SetProperty(ref _productType1Codes, value, nameof(FirstProductTypes)); }
        }
        public ProductType2Codes SecondProductTypes
        {
            get { return _productType2Codes; }
            set { SetProperty(ref _productType2Codes, value, nameof(SecondProductTypes)); }
        }

        public UOMCodes UOMs
        {
            get { return _uomCodes; }
            set { SetProperty(ref _uomCodes, value, nameof(UOMs)); }
        }

        public ProductCategory1Codes FirstProductCategories
        {
            get { return _productCategory1Codes; }
            set { SetProperty(ref _productCategory1Codes, value, nameof(FirstProductCategories)); }
        }

        public ProductCategory2Codes SecondProductCategories
        {
            get { return _productCategory2Codes; }
            set { SetProperty(ref _productCategory2Codes, value, nameof(SecondProductCategories)); }
        }

        public BarcodeTypeCodes BarcodeTypes
        {
            get { return _barcodeTypeCodes; }
            set { SetProperty(ref _barcodeTypeCodes, value, nameof(BarcodeTypes)); }
        }

        public Currencies PriceCurrencies
        {
            get { return _currencies; }
            set { SetProperty(ref _currencies, value, nameof(PriceCurrencies)); }
        }
        public Locations DefaultLocation
        {
            get { return _locations; }
            set { SetProperty(ref _locations, value, nameof(DefaultLocation)); }
        }
        /// <summary>
        /// The view bound to the attribute rows. Several handlers replace it with a new view
        /// instead of changing it in place, so the setter's change notification makes the bound
        /// control pick up the new view and its filter.
        /// </summary>
        public ICollectionView ProductAttributeCollection
        {
            get { return _productAttributeCollection; }
            set { SetProperty(ref _productAttributeCollection, value, nameof(ProductAttributeCollection)); }
        }
        private ICollectionView _productAttributeCollection;

        /// <summary>
        /// Rows marked Delete stay in ProductAttributeList so the save can still see them; this
        /// predicate only keeps them out of the displayed view. Every other action, including Add
        /// and Nothing, passes.
        /// </summary>
        private bool Filter(object productAttribute)
        {
            ProductAttribute thisPa = productAttribute as ProductAttribute;
            if (thisPa.Action == ListAction.Delete)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Prism asks this before leaving the view, and continuationCallback(false) keeps the user
        /// here.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            bool result = true;

            string command = navigationContext.Parameters.GetValue<string>("Command");

            // With unsaved changes, any command except Save asks the user first. Save itself goes
            // to the validation branch below.
            if (this.IsChanged && !command.Equals("Save"))
            {
                // 변경이 있을 경우 확인창 표시
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                // ShowDialog is modal, so the callback has already set result by the time
                // continuationCallback runs. Only an explicit No cancels the navigation.
                this._dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                });
            }
            else if (command.Equals("Save"))
            {
                // On Save, navigation is refused when ValidateProperties returns true, and allowed
                // when it returns false.
                if (this._entity.ValidateProperties())
                {
                    result = false;
                }
            }
            continuationCallback(result);
        }
        #endregion
        
        #region - Constructor -
        /// <summary>
        /// The container supplies the service, the login user and the event aggregator, which go to
        /// the base, plus the dialog service and the shared code lists.
        /// </summary>
        public ProductDetailsForSYBEVANViewModel(
            IProductService productService,
            ILoginUser loginUser,
            IEventAggregator ea,
            IDialogService dialogService,
            ProductType1Codes productType1Codes,
            ProductType2Codes productType2Codes,
            UOMCodes uomCodes,
            ProductCategory1Codes productCategory1Codes,
            ProductCategory2Codes productCategory2Codes,
            BarcodeTypeCodes barcodeTypeCodes,
            Currencies currencies,
            Locations locations,
            ProductAttributeCodes productAttributeCodes) : base(productService, loginUser, ea)
        {
            // Assigning the backing fields directly skips the setters, so no property-change
            // notifications are raised while the object is still being built.
            this._dialogService = dialogService;
            this._productType1Codes = productType1Codes;
            this._productType2Codes = productType2Codes;
            this._uomCodes = uomCodes;
            this._productCategory1Codes = productCategory1Codes;
            this._productCategory2Codes = productCategory2Codes;
            this._barcodeTypeCodes = barcodeTypeCodes;
            this._currencies = currencies;
            this._locations = locations;
            this._productAttributeCodes = productAttributeCodes;

            ReportCommand = new DelegateCommand(OnPrintReport);
            EditProcessCommand = new DelegateCommand(OnEditProcess);
            CustomerLookupCommand = new DelegateCommand<object>(this.OnCustomerLookup);
            VendorLookupCommand = new DelegateCommand<object>(this.OnVendorLookup);
            NewCommand = new DelegateCommand(OnNew);
            DeleteCommand = new DelegateCommand(OnDelete);
            RefreshCommand = new DelegateCommand(OnRefresh);
            EditQualityCheckCommand = new DelegateCommand(OnEditQualityCheck);
            ProductTransLineCommand = new DelegateCommand(OnShowProductTransLine);
        }
        #endregion

        #region - Methods -
        private void OnCustomerLookup(object parameter)
        {
            var dialogParas = new DialogParameters();
            // The dialog is placed in screen coordinates. The control's top-left corner is taken
            // in device pixels and then converted to device-independent units. For example, a
            // corner at (150, 300) pixels at 150% scaling becomes (100, 200).
            Point loc = ((Control)parameter).PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual((Control)parameter);
            Point targetPoints = source.CompositionTarget.TransformFromDevice.Transform(loc);
            dialogParas.Add("X", targetPoints.X);
            // Adding the control's height puts the popup just below the control. With a height of
            // 24, the Y value in the example above becomes 224.
            dialogParas.Add("Y", targetPoints.Y + ((Control)parameter).Height);
            this._dialogService.ShowDialog("CustomerLookupDialog", dialogParas, r =>
            {
                // Only OK changes SoldTo; closing the dialog any other way leaves the current
                // customer.
                if (r.Result == ButtonResult.OK)
                    Entity.SoldTo = r.Parameters.GetValue<Customer>("SelectedCustomer");
            });
        }
        private void OnVendorLookup(object parameter)
        {
            var dialogParas = new DialogParameters();
            Point loc = ((Control)parameter).PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual((Control)parameter);
            Point targetPoints = source.CompositionTarget.TransformFromDevice.Transform(loc);
            dialogParas.Add("X", targetPoints.X);
            dialogParas.Add("Y", targetPoints.Y + ((Control)parameter).Height);

            this._dialogService.ShowDialog("VendorLookupDialog", dialogParas, r =>
            {
                if (r.Result == ButtonResult.OK)
                    Entity.BoughtFrom = r.Parameters.GetValue<Vendor>("SelectedVendor");
            });
        }

        private void OnNew()
        {
            var dialogParas = new DialogParameters();
            // The code types of rows not marked Delete are passed as Filters. Deleted rows are
            // left out, so their code types can be chosen again.
            var filters = Entity.ProductAttributeList.Where(p => !p.Action.Equals(ListAction.Delete)).Select(pa => pa.SubCodeType).ToList();
            dialogParas.Add("Filters", filters);

            this._dialogService.ShowDialog("ProductAttributeDialog", dialogParas, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    var thisParameters = r.Parameters;
                    // The dialog callback creates the list when it is null, so the loop below
                    // always has a collection to search and add to.
                    if (Entity.ProductAttributeList == null)
                        Entity.ProductAttributeList = new ObservableCollection<ProductAttribute>();

                    List<CodeType> codeTypes = thisParameters.GetValue<List<CodeType>>("SelectedCodeTypes");

                    foreach (CodeType codeType in codeTypes)
                    {
                        bool IsExist = false;
                        // A selected code type that matches an existing row by CodeTypeID does not
                        // add a duplicate. Instead, the row's Action is reset to Nothing, which
                        // brings a Delete-marked row back into view. For example, with rows A
                        // (Nothing) and B (Delete), choosing B and C restores B and adds C as a
                        // new Add row.
                        foreach (ProductAttribute productAttribute in Entity.ProductAttributeList)
                        {
                            if (productAttribute.SubCodeType.CodeTypeID == codeType.CodeTypeID)
                            {
                                IsExist = true;
                                productAttribute.Action = ListAction.Nothing;
                            }
                        }
                        if (!IsExist)
                        {
                            // New rows are marked Add and get a view over the shared attribute
                            // code list as their list of selectable values.
                            var tempProductAttribute = new ProductAttribute()
                            {
                                Action = ListAction.Add,
                                SubCodeType = codeType,
                                ProductAttributeValues = new CollectionViewSource() { Source = this._productAttributeCodes.ListOfCodes }.View
                            };
                            // Each new row's value view uses that row's own Filter method.
                            tempProductAttribute.ProductAttributeValues.Filter = tempProductAttribute.Filter;
                            Entity.ProductAttributeList.Add(tempProductAttribute);
                        }
                        IsExist = false;
                    }
                    // SetInitialization runs after the rows have changed and before the view is
                    // rebuilt. The default view is then taken again with the Delete filter
                    // attached, so restored rows appear and deleted ones stay hidden.
                    Entity.SetInitialization();
                    ProductAttributeCollection = CollectionViewSource.GetDefaultView(Entity.ProductAttributeList);
                    ProductAttributeCollection.Filter = Filter;
                    
                    RaisePropertyChanged("DetailList");
                }
            });
        }

        private void OnDelete()
        {
            // If no row is selected, an information dialog is shown and nothing changes.
            if (!Entity.ProductAttributeList.Any(mt => mt.IsSelected))
            {
                var iParameters = new DialogParameters();
                string notify = (string)Application.Current.Resources["Information.NotSelected"];
                iParameters.Add("Message", notify);
                this._dialogService.ShowDialog("InformationDialog", iParameters, r => { });
                return;
            }

            // The loop runs backwards because rows can be removed during it; this way, a removal
            // never shifts a row that has not been visited yet.
            for (int i = Entity.ProductAttributeList.Count - 1; i >= 0; i--)
            {
                var p = Entity.ProductAttributeList[i];
                if (p.IsSelected)
                {
                    // A stored row (Nothing) is not removed but marked Delete and deselected, so
                    // the service can delete it on save while the filter hides it. Selected rows
                    // with any other action, such as Update, are left as they are.
                    if (p.Action == ListAction.Nothing)
                    {
                        p.Action = ListAction.Delete;
                        p.IsSelected = false;
                    }
                    else if (p.Action == ListAction.Add)
                    {
                        // A row still marked Add was never stored, so it is dropped from the list
                        // entirely. For example, the rows [X Nothing selected, Y Add selected, Z]
                        // become [X Delete, Z], and only Z is shown.
                        Entity.ProductAttributeList.Remove(p);
                    }
                }
            }
            // A new view is built through a fresh CollectionViewSource and given the Delete filter
            // again.
            ProductAttributeCollection = new CollectionViewSource() { Source = Entity.ProductAttributeList }.View;
            ProductAttributeCollection.Filter = Filter;
        }

        private void OnRefresh()
        {
            // Re-evaluates the existing view, so the filter is applied again after a row's Action
            // has changed.
            ProductAttributeCollection.Refresh();
        }

        public void OnPrintReport()
        {
            // Without a barcode there is nothing to print, so the dialog is not opened.
            if (string.IsNullOrEmpty(this._entity.Barcode))
                return;

            var iParameters = new DialogParameters();
            iParameters.Add("product_name", this._entity.ProductName);
            iParameters.Add("product_number", this._entity.ProductNumber);
            iParameters.Add("standard", this._entity.Standard);
            iParameters.Add("barcode", this._entity.Barcode);
            this._dialogService.ShowDialog("ProductBarcodeDialog", iParameters, r =>
            {
            }, "CustomDialogWindow");
        }

        public void OnEditProcess()
        {
            var dialogParams = new DialogParameters();
            // The dialog receives the current Product object itself, so any changes it makes land
            // on the entity shown here.
            dialogParams.Add("Product", this._entity);

            this._dialogService.ShowDialog("ProductManufacturingProcessDialog", dialogParams, r =>
            {
            }, "CustomDialogWindow");
        }

        public void OnEditQualityCheck()
        {
            var iParameters = new DialogParameters();
            iParameters.Add("Product", this._entity);

            this._dialogService.ShowDialog("ProductQualityCheckListDialog", iParameters, r =>
            {
            }, "CustomDialogWindow");
        }

        public void OnShowProductTransLine()
        {
            DialogParameters dialogParams = new DialogParameters();
            // Opens the inventory transaction list for this product in Detail mode.
            dialogParams.Add("mode", Mode.Detail);
            dialogParams.Add("product", this._entity);

            this._dialogService.ShowDialog("InventTransListByProductDialog", dialogParams, r =>
            {
            }, "CustomDialogWindow");
        }
        #endregion

        #region - INavigationAware -
        /// <summary>
        /// Both explicit implementations only forward to the base class. OnNavigatedTo below is
        /// public and handles the commands.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext)
             => base.IsNavigationTarget(navigationContext);

        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext)
            => base.OnNavigatedFrom(navigationContext);

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string command = navigationContext.Parameters.GetValue<string>("Command");
            // The list passes its hash code, and every ProductUpdatedEvent this view publishes
            // carries it back, presumably so that list can tell its own updates apart.
            int parentsHashCode = navigationContext.Parameters.GetValue<int>("HashCode");
            // OnSave and OnCancel tag their events with the list's hash code too.
            _hashcode = parentsHashCode;
            
            Product thisEntity = null;
            int productID = -1;

            switch (command)
            {
                case "Show":
                    // When the list has no entries, no product is loaded and Nothing is set.
                    if (navigationContext.Parameters.GetValue<int>("EntityCount") == 0)
                    {
                        Nothing = true;
                    }
                    else
                    {
                        productID = navigationContext.Parameters.GetValue<int>("ProductID");
                        // The product is fetched fresh by ProductID. The property-change handler
                        // is then attached after SetInitialization, so later edits can be tracked.
                        thisEntity = _entityService.GetProductByID(productID);

                        Entity = thisEntity;

                        Entity.SetInitialization();
                        Entity.setEventHandler(_propertyChangedEventHandler);
                        // Unlike OnNew and OnDelete, this view is taken without assigning the
                        // Delete filter.
                        ProductAttributeCollection = CollectionViewSource.GetDefaultView(Entity.ProductAttributeList);

                        Nothing = false;
                    }
                    // Show always leaves the screen read-only and unchanged, whether or not a
                    // product was found.
                    IsReadOnly = true;
                    IsChanged = false;
                    return;
                // Edit only unlocks the fields and clears IsChanged; the entity is not reloaded.
                case "Edit":
                    IsReadOnly = false;
                    IsChanged = false;
                    return;
                case "Save":
                    // This Save path publishes "NEW" only when AddProduct returns a nonzero ID. It
                    // keys on Action, so an entity whose Action is Nothing is not written here.
                    if (_entity.Action == ListAction.Add)
                    {
                        int newProductID = _entityService.AddProduct(_entity, _loginUser);
                        if (newProductID != 0)
                        {
                            this._entity.ProductID = newProductID;

                            thisEntity = _entity;
                            IsReadOnly = true;
                            IsChanged = false;
                            this._eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("NEW", newProductID, parentsHashCode));
                        }
                    }
                    else if(_entity.Action == ListAction.Update)
                    {
                        // Here the list's hash code comes from the navigation parameter rather
                        // than from _hashcode, but both hold the same value after the assignment
                        // above.
                        _entityService.UpdateProduct(_entity, _loginUser);
                        IsReadOnly = true;
                        IsChanged = false;
                        // 잘 수정됨
                        this._eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("Update", this._entity.ProductID, parentsHashCode));
                    }
                    // The entity's tracking is reset even when AddProduct returned 0, and Nothing
                    // is cleared.
                    _entity.SetInitialization();
                    _entity.ResetAction();
                    Nothing = false;
                    return;
            }
        }

        protected sealed override void OnSave()
        {
            Product thisEntity = null;

            // When ChkProduct returns true, the save stops after an information dialog. No service
            // write or event happens, and edit mode stays on.
            if (_entityService.ChkProduct(_entity, _loginUser))
            {
                var iParameters = new DialogParameters();
                iParameters.Add("Message", "중복 된 규격이 존재합니다.");
                this._dialogService.ShowDialog("InformationDialog", iParameters, null);
                return;
            }

            if (_entity.Action == ListAction.Add)
            {
                // A new product gets its ID from AddProduct. A result of 0 leaves ProductID at 0,
                // keeps the view editable and publishes nothing.
                int newProductID = _entityService.AddProduct(_entity, _loginUser);
                if (newProductID != 0)
                {
                    this._entity.ProductID = newProductID;

                    thisEntity = _entity;
                    IsReadOnly = true;
                    IsChanged = false;
                    this._eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("NEW", newProductID, this._hashcode));
                }
            }
            else if (_entity.ProductID != 0)
            {
                // A stored product is updated even when only its attribute rows changed; the
                // service writes the product row itself only when it is marked Update.
                _entityService.UpdateProduct(_entity, _loginUser);
                IsReadOnly = true;
                IsChanged = false;
                // 잘 수정됨
                this._eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("Update", this._entity.ProductID, this._hashcode));
            }
            // These resets run on every path past the ChkProduct check, including an Add that
            // returned 0.
            _entity.SetInitialization();
            _entity.ResetAction();
            Nothing = false;
        }

        protected sealed override void OnCancel()
        {
            bool result = true;

            // The user is asked to confirm when IsChanged is set or the entity itself is marked
            // Update, Add or Delete. Changes that only touch attribute rows do not count unless
            // they raise IsChanged.
            if (IsChanged ||
                (Entity != null &&
                (Entity.Action == ListAction.Update ||
                Entity.Action == ListAction.Add ||
                Entity.Action == ListAction.Delete)))
            {
                // 변경이 있을 경우 확인창 표시
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Question.ProceedEvenDataChanged"]);
                this._dialogService.ShowDialog("ConfirmationDialog", parameters, r =>
                {
                    if (r.Result == ButtonResult.No)
                        result = false;
                });
            }

            // result stays true when nothing changed or the user did not answer No.
            if (result)
            {
                //모드의 종류
                //변경이 있을 경우 확인창 표시
                //1. 신규
                //2. 조회(수정, 취소, 저장 모두 포함)

                if (Entity.ProductID == 0)//신규 인지의 여부를 판단
                {
                    // An unsaved product is not reloaded. "CANCEL" with ID 0 tells the owning list
                    // to handle the discarded new item.
                    this._eventAggregator.GetEvent<ProductUpdatedEvent>().Publish(new EventArgsStrInt("CANCEL", 0, this._hashcode));
                }
                else//조회에 대해서는 변경이 있을 경우 변경 전 상태로 돌림
                {
                    Product origin = null;
                    // A stored product is reloaded from the service, which discards every edit,
                    // including attribute row changes. The handler is attached again before
                    // SetInitialization runs, and the view is rebuilt in read-only mode.
                    origin = _entityService.GetProductByID(Entity.ProductID);

                    Entity = origin;
                    Entity.setEventHandler(_propertyChangedEventHandler);
                    ProductAttributeCollection = CollectionViewSource.GetDefaultView(Entity.ProductAttributeList);
                    Nothing = false;
                    IsReadOnly = true;
                    IsChanged = false;

                    Entity.SetInitialization();
                }
            }
        }

        /// <summary>
        /// This private helper only marks the whole entity as unchanged and initialized; the
        /// attribute rows keep their actions.
        /// </summary>
        private void SetInitialization()
        {
            Entity.Action = ListAction.Nothing;
            Entity.IsInitialized = true;
        }
        #endregion
    }
}
