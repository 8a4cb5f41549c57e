/*
 * Runs a paged sales order lookup dialog. When the dialog opens, it takes its X and Y position
 * from the dialog parameters. OnLoad fetches the first page only if the list is still empty, and
 * the page control later requests other pages through GetRecordsBy, which reruns the same search.
 * Picking an order closes the dialog and returns the order under SelectedSalesOrder. The close
 * command returns no order.
 */
namespace BELTATRO.Module.Distribution.ViewModels
{
    using BELTATRO.Core.Classes;
    using BELTATRO.Core.Distribution.Interfaces;
    using BELTATRO.Core.Distribution.Models;
    using BELTATRO.Core.Interfaces;
    using Prism.Commands;
    using Prism.Services.Dialogs;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    public class SalesOrderLookupDialogViewModel : LookupDialogViewModelBase<SalesOrder, ISalesOrderService>, IPageControlContract
    {
        private double _x;
        private double _y;
        public SalesOrderLookupDialogViewModel(ISalesOrderService salesOrderService) : base(salesOrderService)
        {
            Title = (string)Application.Current.Resources["Title.SalesOrder"];
            _pageNumber = 1;
            // Starts on page 1 with two rows per page. GetRecordsBy later overwrites both values
            // with what the page control asks for.
            _pageRowCount = 2;
        }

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
        #endregion

        #region Methods
        protected sealed override void OnLoad()
        {
            if (_entityList.Count == 0)
            {
                GetEntitesBySearchText();
            }
        }

        protected sealed override void GetEntitesBySearchText()
        {            
            // The ref arguments let the service update the total and filtered row counts in the
            // same call. NumberOfRows is then built from the total, so 42 becomes "(42)".
            EntityList = new ObservableCollection<SalesOrder>(_service.GetEntitesBySearchText(_pageNumber, _pageRowCount, _searchText, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            NumberOfRows = $"({_numberOfTotalRows})";
        }

        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult buttonResult = ButtonResult.None;

            // Matching ignores case through ToLower. A null or any other value keeps None, so the
            // dialog still closes, but as neither OK nor Cancel.
            if (parameter?.ToLower() == "true")
                buttonResult = ButtonResult.OK;
            else if (parameter?.ToLower() == "false")
                buttonResult = ButtonResult.Cancel;

            var result = new DialogParameters();
            RaiseRequestClose(new DialogResult(buttonResult, result));
        }

        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            X = parameters.GetValue<double>("X");
            Y = parameters.GetValue<double>("Y");
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // These fields must be set before the reload because GetEntitesBySearchText reads
            // them.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetEntitesBySearchText();
            IList<SalesOrder> employees = EntityList.ToList();
            return employees.ToList<object>();
        }

        protected sealed override void OnSelectionChanged(object parameter)
        {
            ButtonResult buttonResult = ButtonResult.None;

            // A null selection closes with None, yet the null is still added under
            // SelectedSalesOrder.
            if (parameter != null)
            {
                buttonResult = ButtonResult.OK;
            }
            var result = new DialogParameters();            
            result.Add("SelectedSalesOrder", parameter);            
            RaiseRequestClose(new DialogResult(buttonResult, result));

        }
        #endregion

        #region IPageControlContract Members
        /// <summary>
        /// The page control reaches the base class's count through this explicit implementation.
        /// </summary>
        uint IPageControlContract.GetTotalCount() => GetTotalCount();
        #endregion
    }
}
