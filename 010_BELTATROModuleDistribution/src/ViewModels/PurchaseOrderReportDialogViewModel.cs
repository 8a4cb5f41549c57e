using FastReport;
using FastReport.Export.Image;
using BELTATRO.Core.Classes;
using Prism.Commands;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using Microsoft.Win32;
using System.Data;
using System;
using System.IO;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    /// <summary>
    /// Dialog that holds a purchase order printout and saves it as an image file. The order arrives
    /// through the "PurchaseOrder" dialog parameter.
    /// </summary>
    public class PurchaseOrderReportDialogViewModel : DetailDialogViewModelBase<PurchaseOrder, IPurchaseOrderService>
    {
        #region Commands
        public DelegateCommand<object> PrintCommand { get; private set; }

        #endregion
        #region Fileds
        MemoryStream xpsStream;
        Report report = new FastReport.Report();
        #endregion
        #region Properties
        private string _iSource;
        private string _title;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        public string ISource
        {
            get { return _iSource; }
            set { SetProperty(ref _iSource, value); }
        }

        #endregion
        #region Constructor
        public PurchaseOrderReportDialogViewModel(IPurchaseOrderService purchaseOrderService)
         : base(purchaseOrderService)
        {
            PrintCommand = new DelegateCommand<object>(OnPrint);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Exports only when the user confirms a file name. Cancelling the save dialog writes
        /// nothing.
        /// </summary>
        private void OnPrint(object parameter)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                saveFileDialog.Title = "파일 저장 위치 지정";
                saveFileDialog.DefaultExt = "jpg";

                saveFileDialog.Filter = "Images Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)| *.jpg; *.jpeg; *.gif; *.bmp; *.png";

                if (saveFileDialog.ShowDialog() == true)
                {
                    ImageExport imageExport = new ImageExport();
                    imageExport.ImageFormat = ImageExportFormat.Tiff;
                    // Writes all report pages into the one chosen file instead of one file per
                    // page.
                    imageExport.SeparateFiles = false;
                    report.Export(imageExport, saveFileDialog.FileName.ToString());
                }

                saveFileDialog = null;
            }
        }

        #endregion

        #region IDialogAware
        public override bool CanCloseDialog()
        {
            return true;
        }
        public override void OnDialogClosed() { }
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Entity = parameters.GetValue<PurchaseOrder>("PurchaseOrder");
        }
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Always closes with ButtonResult.None and empty parameters, whatever parameter string is
        /// passed in.
        /// </summary>
        protected override void CloseDialog(string parameter)
        {
            var result = ButtonResult.None;
            var p = new DialogParameters();
            
            RaiseRequestClose(new DialogResult(result, p));
        }
        public override void RaiseRequestClose(IDialogResult dialogResult)
        {
            RequestClose?.Invoke(dialogResult);
        }
        #endregion
    }
}
