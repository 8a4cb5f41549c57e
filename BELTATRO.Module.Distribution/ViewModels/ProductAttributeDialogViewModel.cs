/*
 * Offers the sub code types under "ProductAttribute" for picking. The list is loaded once and
 * reused while it is non-empty, and entries already present in the filter list are marked before
 * display. On close, only an OK result returns a non-null selection.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Prism.Services.Dialogs;

using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Picker for product attributes, the sub code types of the "ProductAttribute" codes. Types
    /// passed in as "Filters" are shown as unavailable; the picked ones go back as
    /// "SelectedCodeTypes".
    /// </summary>
    public class ProductAttributeDialogViewModel : DataGridDialogViewModelBase<CodeType, ICodeService> 
    {
        public ProductAttributeDialogViewModel(ICodeService codeService) : base(codeService)
        {
            Title = (string)Application.Current.Resources["Title.ProductAttribute"];
        }
        protected sealed override void OnLoad()
        {
            // The entities are fetched only on the first load; later opens reuse the list but mark
            // it again.
            if (_entityList.Count == 0)
            {
                GetEntitiesByName();
            }
            foreach (CodeType aCodeType in _entityList)
            {
                // Types the product already has are set to InactiveFiltered, so they are shown as
                // unavailable.
                if (_filterList != null && _filterList.Any(f => f.CodeTypeID == aCodeType.CodeTypeID))
                    aCodeType.Action = ListAction.InactiveFiltered;
            }
        }

        public void GetEntitiesByName()
        {
            EntityList = new ObservableCollection<CodeType>(_service.GetSubCodeTypes(_service.GetCodeTypeByName("ProductAttribute").CodeTypeID));
            // Shows the count in parentheses, for example "(7)" for seven types.
            NumberOfRows = $"({_entityList.Count.ToString()})";

        }
        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult aButtonResult = ButtonResult.None;
            List<CodeType> aSelectedEntities = null;

            // The comparison ignores case; a null or other parameter closes with ButtonResult.None
            // and a null selection.
            if (parameter?.ToLower() == "true")
            {
                aButtonResult = ButtonResult.OK;
                List<CodeType> aCodeTypeList = _entityList.ToList();
                aSelectedEntities = aCodeTypeList.Where(p => p.IsSelected).ToList();
                // Clearing IsSelected means the reused list starts with nothing ticked the next
                // time it opens.
                aSelectedEntities.ForEach(s => s.IsSelected = false);
            }
            else if (parameter?.ToLower() == "false")
                aButtonResult = ButtonResult.Cancel;
            var dialogParameters = new DialogParameters();
            dialogParameters.Add("SelectedCodeTypes", aSelectedEntities);
 
            RaiseRequestClose(new DialogResult(aButtonResult, dialogParameters));
        }
        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            // When the caller passes no "Filters", OnLoad skips the marking.
            _filterList = parameters.GetValue<List<CodeType>>("Filters");
        }
    }

}
