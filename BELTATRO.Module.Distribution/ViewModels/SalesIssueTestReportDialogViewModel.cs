/*
 * Backs a dialog for one sales issue. OnDialogOpened stores the SalesIssue passed under the
 * "SalesIssue" key, LoadedCommand runs OnLoad and PrintCommand runs OnTest. Title and ISource are
 * bindable strings that notify through BindableBase. Closing goes through CloseDialog, which
 * reports ButtonResult.None with an empty parameter set.
 */
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Data;
using System.IO;
using System.Windows.Media.Imaging;
using FastReport.Export.Image;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public partial class SalesIssueTestReportDialogViewModel : BindableBase, IDialogAware
    {
        private SalesIssue _salesIssue;

        private MemoryStream xpsStream;
        private FastReport.Report report;
        private BitmapImage image;

        private string _title;
        private string _iSource;
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand PrintCommand { get; private set; }
        public SalesIssueTestReportDialogViewModel()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            PrintCommand = new DelegateCommand(OnTest);
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        /// <summary>
        /// SetProperty raises PropertyChanged only when the new string differs from the stored one.
        /// </summary>
        public string ISource
        {
            get
            {
                return _iSource;
            }
            set
            {
                SetProperty(ref _iSource, value);
            }
        }

        protected void OnTest()
        {
        }

        #region IDialogAware Method
        public event Action<IDialogResult> RequestClose;
        /// <summary>
        /// Every call closes with ButtonResult.None and an empty parameter set, routed through
        /// RaiseRequestClose.
        /// </summary>
        protected virtual void CloseDialog(string parameter)
        {
            var result = ButtonResult.None;
            var parameters = new DialogParameters();
            RaiseRequestClose(new DialogResult(result, parameters));
        }

        /// <summary>
        /// Public and virtual, so a close can be requested from outside CloseDialog or altered in a
        /// subclass; nothing happens when no handler is attached.
        /// </summary>
        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }

        public virtual bool CanCloseDialog()
        {
            return true;
        }

        public virtual void OnDialogClosed()
        {

        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            // Stored in the field without a change notification.
            _salesIssue = parameters.GetValue<SalesIssue>("SalesIssue");
        }
        #endregion
    }
}
