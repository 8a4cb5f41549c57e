/*
 * Backs a Prism dialog for showing a quotation. When the dialog opens, the caller's Quotation is
 * taken from the dialog parameters and kept in a field. Closing works by raising RequestClose,
 * which the Prism dialog service listens to.
 */
using GalaSoft.MvvmLight.Command;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Infra;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Data;
using System.IO;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public partial class QuotationDialogViewModel : BindableBase, IDialogAware
    {
        private MemoryStream xpsStream;
        private FastReport.Report report;
        private BitmapImage image;
        private DataSet ds;
        private string _title;
        private string _iSource;
        /// <summary>
        /// Set when the dialog opens, so it is null before OnDialogOpened runs.
        /// </summary>
        private Quotation _quotation;


        public DelegateCommand LoadedCommand { get; private set; }
        public RelayCommand PrintCommand { get; private set; }
        public QuotationDialogViewModel()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            // The second argument is MvvmLight's keepTargetAlive, which holds a strong reference
            // to the OnTest action.
            PrintCommand = new RelayCommand(OnTest, true);
        }

        #region Properties
        public string Title
        {
            get { return _title; }
            // SetProperty raises PropertyChanged only when the value differs, so the bound title
            // refreshes only on a real change.
            set { SetProperty(ref _title, value); }
        }
        public string ISource
        {
            get { return _iSource; }
            set { SetProperty(ref _iSource, value); }
        }
        #endregion

        public void OnTest()
        {
        }




        #region IDialogAware members

        public event Action<IDialogResult> RequestClose;

        protected virtual void CloseDialog(string parameter)
        {
            // A close through this path always reports ButtonResult.None with empty parameters, so
            // the opener gets no data back.
            var result = ButtonResult.None;
            IDialogParameters dialogParameters = new DialogParameters();

            RaiseRequestClose(new DialogResult(result, dialogParameters));
        }

        public virtual void RaiseRequestClose(IDialogResult dialogResult)
        {
            // The null-conditional call does nothing when no listener has subscribed.
            RequestClose?.Invoke(dialogResult);
        }

        public virtual bool CanCloseDialog()
        {
            // Returning true lets the dialog close whenever a close is requested.
            return true;
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            // The key must match the one the opener used when passing the quotation.
            _quotation = parameters.GetValue<Quotation>("Quotation");
        }
        #endregion
    }
}
