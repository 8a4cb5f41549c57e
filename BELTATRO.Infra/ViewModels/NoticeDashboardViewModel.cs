/*
 * Loads notices a page at a time, filtered by search text, into EntityList, and opens a view-only
 * dialog for the selected notice. The constructor starts at page 1 and reads the page size from
 * application resources. OnLoad clears the search text and loads the first page. After that, the
 * paging control calls GetRecordsBy, which stores the page state and reloads through
 * GetNoticeByFilter. The total row count feeds the on-screen count, while GetTotalCount reports
 * the filtered count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Interfaces;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BELTATRO.Core.Models;


namespace BELTATRO.Infra.ViewModels
{
    public class NoticeDashboardViewModel : ListViewModelBase<Notice, INoticeService>, IPageControlContract
    {
        IDialogService _dialogService;
        WindowToken _token;

        #region constructor
        public NoticeDashboardViewModel(IEventAggregator ea, IRegionManager regionManager, IDialogService dialogService, INoticeService NoticeService, ILoginUser loginUser) : base(ea, NoticeService, regionManager, loginUser)
        {
            _dialogService = dialogService;
            _regionManager = regionManager;

            _pageNumber = 1;
            // Convert.ToUInt32 returns 0 for a missing (null) resource, so the page size would
            // then be 0.
            _pageRowCount = Convert.ToUInt32(System.Windows.Application.Current.Resources["NoticeDashboardPageNo"]);
            Title = (string)Application.Current.Resources["Title.Notice"];
            _pageNumber = 1;
            _pageRowCount = Convert.ToUInt32(System.Windows.Application.Current.Resources["NoticeDashboardPageNo"]);
        }

        #endregion


        #region initializers 

        protected sealed override void OnLoad()
        {
            SearchText = "";

            // The service fills both counts through the ref arguments, and NumberOfRows shows the
            // total, for example "(42)".
            EntityList = new ObservableCollection<Notice>(_service.GetNoticesBySearchText(_pageNumber, _pageRowCount, _searchText, null, null, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            NumberOfRows = $"({_numberOfTotalRows.ToString()})";
        }

        #endregion initializers


        #region command implements

        protected sealed override void OnSelectItem()
        {
            DialogParameters parameter = new DialogParameters();
            // RuntimeHelpers.GetHashCode gives this instance's identity hash, which no GetHashCode
            // override can change.
            parameter.Add("HashCode", System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this));
            parameter.Add("notice_id", this._selectedEntity.NoticeID);
            parameter.Add("mode", Mode.View);

            _token = _dialogService.ShowManaged("NoticeDialog", parameter, (r) =>
            {
                if (r.Result == ButtonResult.OK)
                {
                }
            }, "CustomDialogWindow");
            _dialogService.Activate(_token);
        }

        #endregion


        #region private functions 
        private void GetNoticeByFilter()
        {
            // This reuses the current _searchText, page number and page size, so callers must set
            // them first.
            EntityList = new ObservableCollection<Notice>(_service.GetNoticesBySearchText(_pageNumber, _pageRowCount, _searchText, null, null, ref _numberOfTotalRows, ref _numberOfFilteredRows));
            NumberOfRows = $"({_numberOfTotalRows.ToString()})";
        }

        #endregion

        #region IPageControlContract impement
        public uint GetTotalCount()
        {
            // The value comes from the most recent load, so it is only current after OnLoad or
            // GetRecordsBy.
            return _numberOfFilteredRows;
        }

        public ICollection<object> GetRecordsBy(uint pageNumber, uint numberOfRecords, object filterTag)
        {
            // Storing the page state first means the reload, and any later reload, uses this page.
            _pageNumber = pageNumber;
            _pageRowCount = numberOfRecords;
            GetNoticeByFilter();
            // The loaded notices are copied into a new list of objects for the paging control.
            List<Notice> objects = EntityList.ToList();
            return objects.ToList<object>();
        }
        #endregion
    }
}
