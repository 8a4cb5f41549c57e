/*
 * Backs a modal picker listing roles, working like the privilege picker. Roles in the caller's
 * "Filters" list are marked InactiveFiltered on load, and ticked roles are returned under
 * "SelectedRoles" when the dialog closes with "true".
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;

namespace BELTATRO.Infra.ViewModels
{
    public class RoleListDialogViewModel : DataGridDialogViewModelBase<Role, IRoleService>
    {
        public RoleListDialogViewModel(IRoleService roleService)
            : base(roleService)
        {
            Title = (string)Application.Current.Resources["Title.Roles"];
        }

        protected sealed override void OnLoad()
        {
            // Rows are loaded once; repeated loads only mark the filtered roles again.
            if (_entityList.Count == 0)
            {
                GetEntitiesByName();
            }

            foreach(Role p in _entityList)
            {
                if (_filterList != null && _filterList.Any(f => f.RoleID == p.RoleID)) p.Action = ListAction.InactiveFiltered;
            }
        }

        public void GetEntitiesByName()
        {
            // Fetches roles with an empty search string and a false flag, regardless of any search
            // text.
            EntityList = new ObservableCollection<Role>(_service.GetRoles("", false));
            NumberOfRows = "(" + _entityList.Count.ToString() + ")";
        }

        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;
            List<Role> selectedRoles = null;

            // Only "true" (any case) yields a role list. "false" maps to Cancel and anything else,
            // including null, to None, both with a null list.
            if (parameter?.ToLower() == "true")
            {
                result = ButtonResult.OK;
                List<Role> list = EntityList.ToList();
                selectedRoles = list.Where(s => s.IsSelected).ToList();
                // Ticks are cleared on the same Role objects that are handed back.
                selectedRoles.ForEach(s => s.IsSelected = false);
            }
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            DialogParameters p = new DialogParameters();
            p.Add("SelectedRoles", selectedRoles);
            RaiseRequestClose(new DialogResult(result, p));
        }

        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _filterList = parameters.GetValue<List<Role>>("Filters");
        }
    }
}
