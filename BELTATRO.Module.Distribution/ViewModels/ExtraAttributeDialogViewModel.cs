/*
 * Edits one extra attribute and its translation rows inside a Prism dialog. OnDialogOpened sets
 * Entity to a new attribute or to the one read by ID, marks it and its translations initialized,
 * and wraps the translation list in a collection view that hides rows marked Delete. NewCommand
 * appends rows with Action Add, and OnDelete drops or marks selected rows and then refreshes the
 * view so the filter runs again. OnSave checks required fields, adds or updates depending on
 * whether the ID is 0, and closes through CloseDialog, which returns the entity with either
 * result.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Dialog of one extra attribute with its translations, opened by ExtraAttributeList with
    /// "mode" New or Edit (then with the "ExtraAttribute" to change). SaveCommand stores it and
    /// closes with OK, handing the attribute back as "ExtraAttribute".
    /// </summary>
    public class ExtraAttributeDialogViewModel : DetailDialogViewModelBase<ExtraAttribute, IExtraAttributeService>
    {
        /// <summary>
        /// Passed to the service with each add or update.
        /// </summary>
        private readonly ILoginUser _loginUser;
        /// <summary>
        /// Shows the required-fields message when OnSave finds a field missing.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Set in OnDialogOpened; OnDelete calls Refresh on it so that the Delete filter is applied
        /// again.
        /// </summary>
        private ICollectionView _extraAttributeTranslationCollection;

        public ExtraAttributeDialogViewModel(IExtraAttributeService extraAttributeService, ILoginUser loginUser, IDialogService dialogService, CultureCodes cultureCodes,
                                             ExtraAttributeGroupCodes extraAttributeGroupCodes, ExtraAttributeValueTypeCodes extraAttributeValueTypeCodes)
            : base(extraAttributeService)
        {
            _loginUser = loginUser;
            _dialogService = dialogService;
            Cultures = cultureCodes;
            ExtraAttributeGroups = extraAttributeGroupCodes;
            ExtraAttributeValueTypes = extraAttributeValueTypeCodes;
            SaveCommand = new DelegateCommand(OnSave);
            // New rows carry Action Add, so OnDelete can remove them from the list outright
            // instead of marking them.
            NewCommand = new DelegateCommand(() => Entity.ExtraAttributeTranslationList.Add(new ExtraAttributeTranslation { Action = ListAction.Add }));
            DeleteCommand = new DelegateCommand(OnDelete);
            Title = (string)Application.Current.Resources["Title.ExtraAttribute"];
        }

        #region 프로퍼티
        public CultureCodes Cultures { get; private set; }
        public ExtraAttributeGroupCodes ExtraAttributeGroups { get; private set; }
        public ExtraAttributeValueTypeCodes ExtraAttributeValueTypes { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand NewCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }

        /// <summary>
        /// The translations, without those marked for deletion.
        /// </summary>
        public ICollectionView ExtraAttributeTranslationCollection
        {
            get { return _extraAttributeTranslationCollection; }
            set { SetProperty(ref _extraAttributeTranslationCollection, value); }
        }
        #endregion

        #region 명령구현
        /// <summary>
        /// Translations added in this dialog are dropped; stored ones leave the list for the
        /// service to delete when it is saved.
        /// </summary>
        private void OnDelete()
        {
            // ToList copies the selected rows first, so removing rows inside the loop does not
            // change the sequence being enumerated.
            foreach (ExtraAttributeTranslation translation in Entity.ExtraAttributeTranslationList.Where(t => t.IsSelected).ToList())
            {
                if (translation.Action == ListAction.Add)
                    Entity.ExtraAttributeTranslationList.Remove(translation);
                else
                    translation.Action = ListAction.Delete;
            }
            // Refresh runs the filter again, so rows just marked Delete disappear from the view.
            ExtraAttributeTranslationCollection.Refresh();
        }

        private void OnSave()
        {
            // Group, value type and a non-empty name are required; when one is missing the
            // information dialog shows, nothing is saved and the dialog stays open.
            if (Entity.ExtraAttributeGroup == null || Entity.ExtraAttributeValueType == null || string.IsNullOrEmpty(Entity.ExtraAttributeName))
            {
                var parameters = new DialogParameters();
                parameters.Add("Message", (string)Application.Current.Resources["Information.RequiredFieldsMissing"]);
                _dialogService.ShowDialog("InformationDialog", parameters, null);
                return;
            }

            // An ExtraAttributeID of 0 is treated as not yet stored, so the attribute is added;
            // any other ID is updated.
            if (Entity.ExtraAttributeID == 0)
                _entityService.AddExtraAttribute(Entity, _loginUser);
            else
                _entityService.UpdateExtraAttribute(Entity, _loginUser);
            // The string "true" makes CloseDialog report OK.
            CloseDialog("true");
        }

        protected override void CloseDialog(string parameter)
        {
            var parameters = new DialogParameters();
            parameters.Add("ExtraAttribute", Entity);
            // The comparison ignores case, so "True" also gives OK, while null or any other text
            // gives Cancel; the entity is returned under "ExtraAttribute" in both cases.
            RaiseRequestClose(new DialogResult(parameter?.ToLower() == "true" ? ButtonResult.OK : ButtonResult.Cancel, parameters));
        }

        /// <summary>
        /// An attribute to change is read again with its translations; it and they are marked
        /// initialized, so an edit marks them for update.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // In New mode any passed attribute is ignored; in Edit mode the passed attribute
            // supplies only its ID for the reload below.
            ExtraAttribute extraAttribute = parameters.GetValue<Mode>("mode") == Mode.New ? null : parameters.GetValue<ExtraAttribute>("ExtraAttribute");
            Entity = extraAttribute == null ? new ExtraAttribute() : _entityService.GetExtraAttributeByID(extraAttribute.ExtraAttributeID);
            Entity.IsInitialized = true;
            Entity.ExtraAttributeTranslationList.ToList().ForEach(t => t.IsInitialized = true);
            ExtraAttributeTranslationCollection = new CollectionViewSource { Source = Entity.ExtraAttributeTranslationList }.View;
            // The filter is set after the view is assigned, and it hides only rows with Action
            // Delete, so rows marked Add or unchanged stay visible.
            ExtraAttributeTranslationCollection.Filter = t => ((ExtraAttributeTranslation)t).Action != ListAction.Delete;
        }
        #endregion
    }
}
