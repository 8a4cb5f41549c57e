/*
 * Edits wood patterns directly in the grid: rows are added, changed and deleted in EntityList and
 * written back in one batch by OnSave. GetEntitiesByName fetches one page by search text, gets the
 * total and filtered counts through ref arguments and picks a default selection. SetInitialization
 * then marks every row Normal and initialized. OnSave runs ChkDuplication and then ChkValidation
 * before it asks for confirmation. The two product lookup commands open a picker just below the
 * clicked control and put the chosen product on the selected row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prism.Regions;
using Prism.Services.Dialogs;
using Prism.Events;
using Prism.Commands;

using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Events;
using BELTATRO.Core;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class WoodPatternListViewModel : ListViewModelBase<WoodPattern, IWoodPatternService>, IPageControlContract  //DO Not Change
    {
        #region Field & Properties

        /// <summary>
        /// Refers to the same service instance that the base class holds as _service, which is what
        /// the methods below call.
        /// </summary>
        private IWoodPatternService _woodPatternService;    // 추가
        private IDialogService _dialogService;

        /// <summary>
        /// Both lookup commands take the control that raised them as their parameter; the text
        /// variant also needs that control to be a TextBox.
        /// </summary>
        public DelegateCommand<object> ProductLookupCommand { get; private set; }
        public DelegateCommand<object> ProductLookupWithTextCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand GetEntitiesCommand { get; private set; }

        #endregion

        #region Constructor
        public WoodPatternListViewModel(IEventAggregator eventAggregator, IWoodPatternService woodPatternService, IRegionManager regionManager, ILoginUser loginUser, IDialogService dialogService)
            : base(eventAggregator, woodPatternService, regionManager, loginUser)
        {
            _woodPatternService = woodPatternService;
            _dialogService = dialogService;

            ProductLookupCommand = new DelegateCommand<object>(OnProductLookup);
            ProductLookupWithTextCommand = new DelegateCommand<object>(OnProductLookupWithText);
            SaveCommand = new DelegateCommand(OnSave);
            GetEntitiesCommand = new DelegateCommand(GetEntitiesByName);

            // Paging starts at page 1 with two rows; GetEntitiesByName sends these values to the
            // service.
            _pageNumber = 1;
            _pageRowCount = 2;

            _title = (string)Application.Current.Resources["Title.WoodPattern"];
        }
        #endregion
      
        #region Event Handler
        
        /// <summary>
        /// 데이터 초기화. DB 갱신 후 실행
        /// </summary>
        private void SetInitialization()
        {
            // Rows are copied with ToList first. Resetting Action to Normal takes loaded or saved
            // rows out of ChkDuplication, which only checks New and Modify rows.
            foreach (WoodPattern entity in EntityList.ToList())
            {
                entity.Action = ListAction.Normal;
                entity.IsInitialized = true;
            }
        }

        protected sealed override void OnLoad()
        {
            // Fetches only when the list is empty, so returning to the view keeps rows that have
            // not been saved; OnRefresh forces a reload.
            if (_entityList.Count == 0)  //EntityList >> _entetyList
            {
                GetEntitiesByName();
            }
        }

        protected sealed override void GetEntitiesByName()
        {
            // Replaces EntityList with the requested page, and the service writes the total and
            // filtered counts through the ref arguments. NumberOfRows shows the total in brackets,
            // so 37 rows display as "(37)".
            EntityList = new ObservableCollection<WoodPattern>(_service.GetWoodPatternsBySearchText(_searchText, _pageNumber, _pageRowCount, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            NumberOfRows = "(" + _numberOfTotalRows.ToString() + ")";

            //선택된 항목이 NUll상태에 있고, EntityList에 Count가 1개 이상 존재할 때
            if (_entityList.Count >= 1 && _selectedEntity == null)
            {
                // With no current selection, the first row is picked unless _updatedID names a
                // row. In that case the matching row is selected, or none if it is not on this
                // page, and _updatedID returns to 0 so the next load picks the first row again.
                if (_updatedID == 0)
                {
                    SelectedEntity = EntityList[0];
                }
                else
                {
                    var yk = EntityList.Where(x => x.WoodPatternID == _updatedID).FirstOrDefault();
                    SelectedEntity = yk;

                    _updatedID = 0;
                }
            }

            // Runs after every fetch, so no row loaded from the service stays marked New or
            // Modify.
            SetInitialization();
        }

        private void OnProductLookup(object parameter)
        {
            var dp = new DialogParameters();

            // parameter must be a Control that is shown in a window. Its top-left corner is taken
            // in screen pixels and then turned into device-independent units by
            // TransformFromDevice. At 150% scaling, (300, 200) becomes (200, about 133.3), and Y
            // is sent as about 158.3, which places the dialog 25 units below the control's top
            // edge.
            Control _dialogLocation = parameter as Control;
            Point dialogScreenPoint = _dialogLocation.PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual(_dialogLocation as Visual);
            Point dialogDevicePoint = source.CompositionTarget.TransformFromDevice.Transform(dialogScreenPoint);
            double dialogX = dialogDevicePoint.X;
            double dialogY = dialogDevicePoint.Y;

            dp.Add("X", dialogX);
            dp.Add("Y", dialogY + 25);
            dp.Add("ProductType2Code", "Product");

            // On OK the chosen product is written to the selected row, so SelectedEntity must not
            // be null at that moment.
            _dialogService.ShowDialog("ProductLookupDialog", dp, r =>
            {
                if (r.Result == ButtonResult.OK)
                    SelectedEntity.Product = r.Parameters.GetValue<Product>("SelectedProduct");
            });
        }

        protected sealed override void OnNew()
        {
            // The new row exists only in the list, marked New, until OnSave passes the list to the
            // service.
            _entityList.Add(new WoodPattern() { Action = ListAction.New, IsInitialized = true });
        }

        protected sealed override void OnDelete()
        {
            bool confirm = false;

            DialogParameters dp = new DialogParameters();

            // If no row is ticked, an information dialog is shown and nothing is removed.
            if (EntityList.Any(entity => entity.IsSelected) == false)
            {
                string selectionMessage = (String)Application.Current.Resources["Information.NotSelected"];
                dp.Add("Message", selectionMessage);
                this._dialogService.ShowDialog("InformationDialog", dp, r => { });
                return;
            }
            else
            {
                // confirm starts as true and only a No answer clears it, so any other result from
                // the modal dialog goes on to delete.
                confirm = true;

                string deleteMessage = (String)Application.Current.Resources["Question.DeletionConfirmationForSelections"];
                dp.Add("Message", deleteMessage);
                _dialogService.ShowDialog("ConfirmationDialog", dp, r =>
                    {
                        if (r.Result == ButtonResult.No)
                            confirm = false;
                    });

                if (confirm == false)
                {
                    return;
                }

                WoodPattern entity = null;

                // Walks backwards so that RemoveAt does not shift rows that have not been visited
                // yet.
                for (var index = EntityList.Count - 1; index >= 0; index--)
                {
                    entity = EntityList[index];

                    if (entity.IsSelected == true)
                    {
                        int numberOfAffectedRows = 0;

                        // A row with WoodPatternID 0 has never been saved, so the service is not
                        // called and the count stays 0.
                        if (entity.WoodPatternID != 0)
                            numberOfAffectedRows = _service.DeleteWoodPattern(entity);

                        // A count of 0 removes the row from the list. Any other count keeps the
                        // row and shows the cannot-be-deleted message for that row.
                        if (numberOfAffectedRows == 0)
                            EntityList.RemoveAt(index);
                        else
                        {
                            string msg = (String)Application.Current.Resources["Information.WoodPatternCannotBeDeleted"];
                            dp = new DialogParameters();
                            dp.Add("Message", msg);
                            _dialogService.ShowDialog("InformationDialog", dp, r => { });
                        }
                    }
                }
            }
        }
        protected sealed override void OnRefresh()
        {
            // Fetches the current page even when rows are loaded, which replaces rows that were
            // added or edited but not saved.
            GetEntitiesByName();
        }

        /// <summary>
        /// 신규저장 또는 수정저장 대상 중 중복체크
        /// selectItem 변경 후 나갈 때도 중복체크되므로 entity.WoodPatternCode 사용 사실 필요 없음.
        /// true = 하나라도 중복, false = 중복없음
        /// </summary>
        /// <returns></returns>
        private bool ChkDuplication()
        {
            string message;

            // Only New or Modify rows whose code is not null are sent to the service check. The
            // first duplicate found shows its code in the message and ends the scan with true.
            for (int i = 0; i < EntityList.Count; i++)
            {
                if (EntityList[i].Action == ListAction.New || EntityList[i].Action == ListAction.Modify)
                {
                    if (EntityList[i].WoodPatternCode != null)
                    {
                        if (_service.ChkWoodPatternForDuplication(EntityList[i]))
                        {
                            var dp = new DialogParameters();

                            message = string.Format((String)Application.Current.Resources["Information.DuplicatedCode"], EntityList[i].WoodPatternCode);
                            dp.Add("Message", message);
                            _dialogService.ShowDialog("InformationDialog", dp, null);
                            return true;

                        }
                    }
                }
            }
            return false;
        }

        private void OnProductLookupWithText(object parameter)
        {
            var dp = new DialogParameters();

            // parameter must be a TextBox. Empty text returns before any position is worked out or
            // any dialog opens.
            string text = (parameter as TextBox).Text;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Places the dialog the same way as OnProductLookup, and also passes the typed text as
            // SearchText.
            Control _dialogLocation = parameter as Control;
            Point dialogScreenPoint = _dialogLocation.PointToScreen(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual(_dialogLocation as Visual);
            Point dialogDevicePoint = source.CompositionTarget.TransformFromDevice.Transform(dialogScreenPoint);
            double dialogX = dialogDevicePoint.X;
            double dialogY = dialogDevicePoint.Y;

            dp.Add("X", dialogX);
            dp.Add("Y", dialogY + 25);
            dp.Add("ProductType2Code", "Product");
            dp.Add("SearchText", text);

            _dialogService.ShowDialog("ProductLookupDialog", dp, r =>
            {
                if (r.Result == ButtonResult.OK)
                    SelectedEntity.Product = r.Parameters.GetValue<Product>("SelectedProduct");
            });
        }

        /// <summary>
        /// fail시 true, pass시 false
        /// </summary>
        /// <returns></returns>
        private bool ChkValidation()
        {
            bool result = false;

            // ValidateProperties runs on every row, even after one has failed. The result is true
            // if any row HasErrors.
            foreach (WoodPattern entity in EntityList)
            {
                entity.ValidateProperties();
                if (entity.HasErrors == true && (!result))
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Public Void <br/>
        /// 입력한 데이터(EntityList)를 DB에 Update
        /// </summary>
        public void OnSave()
        {
            // Duplicates are checked before validation. Either check failing returns without
            // asking and without saving.
            if (ChkDuplication())
                return;
            if (ChkValidation())
                return;

            var dp = new DialogParameters();

            string message = (String)Application.Current.Resources["Question.SaveConfirmation"];
            dp.Add("Message", message);
            // Only a No answer stops the save. The whole list, unchanged rows included, goes to
            // SaveWoodPattern along with the login user.
            _dialogService.ShowDialog("ConfirmationDialog", dp, r =>
            {
                if (r.Result == ButtonResult.No)
                    return;

                _service.SaveWoodPattern(_entityList, _loginUser);
                // Saved rows are unchanged again, so a second save does not insert them twice.
                SetInitialization();

                // The success message is shown only after SaveWoodPattern returns and the rows
                // have been reset.
                message = (String)Application.Current.Resources["Information.Saved"];
                dp = new DialogParameters();
                dp.Add("Message", message);
                _dialogService.ShowDialog("InformationDialog", dp, null);
            });
        }

        #endregion ToolBar Event Handler
        #region Prism IPageControlContract Methods 

        /// <summary>
        /// Returns _numberOfFilteredRows, which the service last set through its ref argument in
        /// GetEntitiesByName.
        /// </summary>
        public uint GetTotalCount()
        {
            return _numberOfFilteredRows;
        }

        /// <summary>
        /// filterTag is not used. The page number and size are stored first for GetEntitiesByFilter
        /// to read, and a separate list of objects is returned.
        /// </summary>
        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;

            GetEntitiesByFilter();

            var entityList = EntityList.ToList();

            return entityList.ToList<object>();
        }

        #endregion
    }
}
