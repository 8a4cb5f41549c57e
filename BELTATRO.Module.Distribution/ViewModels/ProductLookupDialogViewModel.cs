/*
 * Lets the user pick a product in a Prism dialog. The opener passes position, a product-type
 * filter and search text, and a page of matching products is fetched when the view loads. A paging
 * control can call GetRecordsBy to change the page and its size, which refetches and replaces
 * EntityList. The dialog closes with the chosen product, or with only an OK/Cancel result.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class ProductLookupDialogViewModel :
        LookupDialogViewModelBase<Product, IProductService>, IPageControlContract
    {
        #region Declaration

        private double _x;
        private double _y;
        private string _productType2Code;

        #endregion
        #region Constructor

        public ProductLookupDialogViewModel(IProductService productService) : base(productService)
        {
            Title = (string) Application.Current.Resources["Title.Product"];
            _pageNumber = 1;
            // The first page holds two rows until the paging control asks for another size.
            _pageRowCount = 2;
        }

        #endregion
        #region Properties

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

        public string ProductType2Code
        {
            get => _productType2Code;
            set => SetProperty(ref _productType2Code, value);
        }

        #endregion
        #region Relay Methods

        protected sealed override void OnLoad()
        {
            // Fetching only when the list is empty keeps a repeated load from replacing a page
            // that was already fetched.
            if (_entityList.Count == 0)
            {
                GetEntitesBySearchText();
            }
        }

        protected sealed override void GetEntitesBySearchText()
        {
            // The service fills the total and filtered row counts through the ref arguments, and
            // only the total is shown.
            EntityList = new ObservableCollection<Product>(_service.GetEntitesBySearchText(_pageNumber,
                _pageRowCount,
                _searchText,
                _productType2Code,
                ref _numberOfTotalRows,
                ref _numberOfFilteredRows));
            // For example, 42 total rows gives the label "(42)".
            NumberOfRows = $"({_numberOfTotalRows.ToString()})";
        }

        protected sealed override void CloseDialog(string parameter)
        {
            var result = ButtonResult.None;

            // The match ignores case, so null or any other text leaves the result as None. No
            // product is passed back on this path.
            if (parameter?.ToLower() == "true")
                result = ButtonResult.OK;
            else if (parameter?.ToLower() == "false") result = ButtonResult.Cancel;

            IDialogParameters par = new DialogParameters();

            RaiseRequestClose(new DialogResult(result, par));
        }

        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            X = parameters.GetValue<double>("X");
            Y = parameters.GetValue<double>("Y");
            ProductType2Code = parameters.GetValue<string>("ProductType2Code");
            SearchText = parameters.GetValue<string>("SearchText");
        }

        public ICollection<object> GetRecordsBy(
            uint pageNumber,
            uint numberOfRecords,
            object filterTag)
        {
            // This overwrites the shared paging state, so later searches also use this page and
            // size.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;

            GetEntitesBySearchText();

            var list = EntityList.ToList();
            // The items are cast to object to match the paging contract's ICollection<object>.
            return list.Cast<object>().ToList();
        }
        protected sealed override void OnSelectionChanged(object parameter)
        {
            var result = ButtonResult.None;

            // A null selection still closes the dialog, with None and a null "SelectedProduct"
            // entry.
            if (parameter != null) result = ButtonResult.OK;
            IDialogParameters par = new DialogParameters();

            par.Add("SelectedProduct", parameter);
            RaiseRequestClose(new DialogResult(result, par));
        }

        uint IPageControlContract.GetTotalCount() => GetTotalCount();

        #endregion
    }
}
