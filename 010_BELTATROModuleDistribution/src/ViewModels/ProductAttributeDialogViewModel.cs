using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Prism.Services.Dialogs;

using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Picker for extra attributes. Attributes passed in as "Filters" are shown as unavailable.
    /// </summary>
    public class ProductAttributeDialogViewModel : DataGridDialogViewModelBase<ExtraAttribute, IExtraAttributeService> 
    {
        public ProductAttributeDialogViewModel(IExtraAttributeService extraAttributeService) : base(extraAttributeService)
        {
            Title = (string)Application.Current.Resources["Title.ExtraAttribute"];
        }
        protected sealed override void OnLoad()
        {
            // The list is fetched only on the first load. Reopening the picker reuses the same
            // items.
            if (_entityList.Count == 0)
            {
                GetEntitiesByName();
            }
            foreach (ExtraAttribute aExtraAttribute in _entityList)
            {
                // Items already chosen elsewhere are set to NOACTION, so they are shown as
                // unavailable.
                if (_filterList != null && _filterList.Any(f => f.ExtraAttributeID == aExtraAttribute.ExtraAttributeID))
                    aExtraAttribute.Action = ListAction.NOACTION;
            }
        }

        public void GetEntitiesByName()
        {
            EntityList = new ObservableCollection<ExtraAttribute>(_service.GetExtraAttributes(false));
            NumberOfRows = $"({_entityList.Count.ToString()})";

        }
        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult aButtonResult = ButtonResult.None;
            List<ExtraAttribute> aSelectedEntities = null;

            // Any parameter other than "true" or "false" closes with ButtonResult.None. Only OK
            // returns a list; otherwise the list is null.
            if (parameter?.ToLower() == "true")
            {
                aButtonResult = ButtonResult.OK;
                List<ExtraAttribute> aExtraAttributeList = _entityList.ToList();
                aSelectedEntities = aExtraAttributeList.Where(p => p.IsSelected).ToList();
                // Selection flags are cleared on the shared items so the next opening starts
                // unselected.
                aSelectedEntities.ForEach(s => s.IsSelected = false);
            }
            else if (parameter?.ToLower() == "false")
                aButtonResult = ButtonResult.Cancel;
            var dialogParameters = new DialogParameters();
            dialogParameters.Add("SelectedExtraAttributes", aSelectedEntities);
 
            RaiseRequestClose(new DialogResult(aButtonResult, dialogParameters));
        }
        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _filterList = parameters.GetValue<List<ExtraAttribute>>("Filters");
        }
    }

}
