/*
 * For the product passed to the dialog, the service fetches its quality check list of check type
 * "Product", which becomes Entity. Save sends Entity and the login user to the service and closes
 * with "true". Delete asks the service to remove it and leaves the dialog open. Both commands do
 * nothing when Entity is null.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Production.Models;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Quality check list of the product handed over as "Product", for the check type "Product":
    /// SaveCommand stores the chosen list, DeleteCommand removes the product's link.
    /// </summary>
    public class ProductQualityCheckListDialogViewModel : DetailDialogViewModelBase<ProductQualityCheckList, IProductQualityCheckListService>
    {
        private readonly ILoginUser _loginUser;

        public ProductQualityCheckListDialogViewModel(IProductQualityCheckListService productQualityCheckListService, ILoginUser loginUser)
            : base(productQualityCheckListService)
        {
            _loginUser = loginUser;
            SaveCommand = new DelegateCommand(OnSave);
            DeleteCommand = new DelegateCommand(OnDelete);
            Title = (string)Application.Current.Resources["Title.ProductQualityCheckList"];
        }

        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Only the returned check list is kept, not the product itself, and the result may be
            // null.
            Entity = _entityService.GetProductQualityCheckListByProduct(parameters.GetValue<Product>("Product"), "Product");
        }

        private void OnSave()
        {
            // With no list found, Save does nothing and the dialog stays open.
            if (Entity == null)
                return;
            _entityService.SaveProductionQualityCheckList(Entity, _loginUser);
            CloseDialog("true");
        }

        private void OnDelete()
        {
            // An Entity whose Action is Add is not sent for deletion. After a delete, Entity is
            // neither cleared nor reloaded.
            if (Entity == null || Entity.Action == ListAction.Add)
                return;
            _entityService.DeleteProductionQualityCheckList(Entity);
        }
    }
}
