/*
 * Backs a modal picker that lists every privilege in a grid and hands the ticked ones back to
 * whoever opened it. OnDialogOpened stores the caller's "Filters" list. OnLoad then fills the grid
 * and marks privileges found in that list as InactiveFiltered. CloseDialog packs the ticked rows
 * into the dialog result under "SelectedPrivileges".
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
    public class PrivilegeListDialogViewModel : DataGridDialogViewModelBase<Privilege, IPrivilegeService>
    {
        public PrivilegeListDialogViewModel(IPrivilegeService privilegeService)
            : base(privilegeService)
        {
            Title = (string)Application.Current.Resources["Title.Privilege"];
        }

        protected sealed override void OnLoad()
        {
            // The service is queried only when the list is still empty; later loads keep the
            // existing rows and only re-apply the filter marks.
            if (_entityList.Count == 0)
            {
                GetEntitiesByName();
            }

            foreach(Privilege p in _entityList)
            {
                if (_filterList != null && _filterList.Any(f => f.PrivilegeID == p.PrivilegeID)) p.Action = ListAction.InactiveFiltered;
            }
        }

        public void GetEntitiesByName()
        {
            // An empty search string is passed, so the picker always asks for the full list and
            // ignores any search text.
            EntityList = new ObservableCollection<Privilege>(_service.GetPrivileges(""));
            NumberOfRows = "(" + _entityList.Count.ToString() + ")";
        }

        protected sealed override void CloseDialog(string parameter)
        {
            ButtonResult result = ButtonResult.None;
            List<Privilege> selectedPrivileges = null;

            // Only "true" (any case) returns OK with the selection; "false" returns Cancel, and
            // anything else, including null, returns None with a null list.
            if (parameter?.ToLower() == "true")
            {
                result = ButtonResult.OK;
                List<Privilege> list = EntityList.ToList();
                selectedPrivileges = list.Where(s => s.IsSelected).ToList();
                // Ticks are cleared on the returned objects themselves, so the caller receives
                // them unselected.
                selectedPrivileges.ForEach(s => s.IsSelected = false);
            }
            else if (parameter?.ToLower() == "false")
                result = ButtonResult.Cancel;

            DialogParameters p = new DialogParameters();
            p.Add("SelectedPrivileges", selectedPrivileges);
            RaiseRequestClose(new DialogResult(result, p));
        }

        public sealed override void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
            _filterList = parameters.GetValue<List<Privilege>>("Filters");
        }
    }
}
