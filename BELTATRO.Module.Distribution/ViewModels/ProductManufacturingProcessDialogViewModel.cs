/*
 * On opening, the dialog takes the product passed in and loads that product's process list from
 * the service. The view edits the items of that list, with UOMs as a code list. SaveCommand sends
 * the product, the edited list and the login user back to the same service and then closes with
 * "true". The list is only replaced when the dialog opens, so edits stay in the collection until
 * saved.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Production.Models;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Route of the product handed over as "Product": every manufacturing process, the ones on the
    /// route ticked, with order, unit quantity and notes; SaveCommand writes the route.
    /// </summary>
    public class ProductManufacturingProcessDialogViewModel : DetailDialogViewModelBase<Product, IProductManufacturingProcessService>
    {
        /// <summary>
        /// The login user is used only to pass to the update call on save.
        /// </summary>
        private readonly ILoginUser _loginUser;
        private ObservableCollection<ProductManufacturingProcess> _productManufacturingProcessList;

        public ProductManufacturingProcessDialogViewModel(IProductManufacturingProcessService productManufacturingProcessService, ILoginUser loginUser, UOMCodes uomCodes)
            : base(productManufacturingProcessService)
        {
            _loginUser = loginUser;
            UOMs = uomCodes;
            SaveCommand = new DelegateCommand(OnSave);
            // The title is looked up by key in the application's resources.
            Title = (string)Application.Current.Resources["Title.ProductManufacturingProcess"];
        }

        public DelegateCommand SaveCommand { get; private set; }

        public UOMCodes UOMs { get; private set; }

        /// <summary>
        /// SetProperty raises change notification, so replacing the list on open updates anything
        /// bound to it.
        /// </summary>
        public ObservableCollection<ProductManufacturingProcess> ProductManufacturingProcessList
        {
            get { return _productManufacturingProcessList; }
            set { SetProperty(ref _productManufacturingProcessList, value); }
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Entity = parameters.GetValue<Product>("Product");
            // The list is read for Entity, so Entity has to be assigned on the line before.
            ProductManufacturingProcessList = _entityService.GetProductManufacturingProcesses(Entity);
        }

        private void OnSave()
        {
            // CloseDialog runs only after the update returns, so an exception here leaves the
            // dialog open.
            _entityService.UpdateProductManufacturingProcesses(Entity, ProductManufacturingProcessList, _loginUser);
            CloseDialog("true");
        }
    }
}
