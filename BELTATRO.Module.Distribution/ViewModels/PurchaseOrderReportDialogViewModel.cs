/*
 * Builds a printable purchase order with FastReport when the dialog opens. It fills an embedded
 * .frx template from the PurchaseOrder passed in the dialog parameters, registers the order lines
 * as the "PurchaseOrderLine" data source, prepares the report and exports it to HTML, whose text
 * goes into ISource for the view to display. The same prepared report field is reused by
 * PrintCommand, which saves it as an image file the user picks. Closing always returns
 * ButtonResult.None with empty parameters.
 */
using FastReport;
using FastReport.Export.Html;
using FastReport.Export.Image;
using BELTATRO.Core.Classes;
using Prism.Commands;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using Microsoft.Win32;
using System.Data;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Prism.Services.Dialogs;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class PurchaseOrderReportDialogViewModel : DetailDialogViewModelBase<PurchaseOrder, IPurchaseOrderService>
    {
        #region Commands
        public DelegateCommand<object> PrintCommand { get; private set; }

        #endregion
        #region Fileds
        MemoryStream xpsStream;
        /// <summary>
        /// This one Report instance is shared between OnDialogOpened, which loads and prepares it,
        /// and OnPrint, which exports it. Printing depends on Prepare having run.
        /// </summary>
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
        /// <summary>
        /// Holds the UTF-8 text of the HTML export produced in OnDialogOpened.
        /// </summary>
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
            Title = (string)System.Windows.Application.Current.Resources["Title.PurchaseOrder"];
        }
        #endregion
        #region Methods
        /// <summary>
        /// If the user cancels the save dialog, nothing is exported. Otherwise the prepared report
        /// is written to the chosen path in the image format that PrintTool.GetImageFormat derives
        /// from the file name.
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
                    imageExport.ImageFormat = PrintTool.GetImageFormat(saveFileDialog.FileName);
                    // With SeparateFiles off, all pages go into the one chosen file instead of one
                    // file per page.
                    imageExport.SeparateFiles = false;
                    report.Export(imageExport, saveFileDialog.FileName);
                }

                saveFileDialog = null;
            }
        }

        #endregion

        #region IDialogAware
        /// <summary>
        /// The dialog can always be closed.
        /// </summary>
        public override bool CanCloseDialog()
        {
            return true;
        }
        public override void OnDialogClosed() { }
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // The order comes only from the "PurchaseOrder" dialog parameter. Every value below
            // reads from it.
            Entity = parameters.GetValue<PurchaseOrder>("PurchaseOrder");

            // The printout is the embedded template filled with the order and its lines (those not
            // marked for deletion); it is shown as HTML and saved as an image by OnPrint.
            report.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("BELTATRO.Module.Distribution.Reports.PurchaseOrder.frx"));
            report.SetParameterValue("PurchaseOrderNumber", Entity.PurchaseOrderNumber);
            // Null-conditional access passes null for a missing date, vendor, term, method or
            // currency instead of throwing.
            report.SetParameterValue("OrderedDate", Entity.OrderedDate?.ToShortDateString());
            report.SetParameterValue("VendorName", Entity.Vendor?.VendorName);
            report.SetParameterValue("PaymentTerms", Entity.PaymentTerms?.CodeDescription);
            report.SetParameterValue("PaymentMethod", Entity.PaymentMethod?.CodeDescription);
            // string.Join treats null parts as empty. For example, BankName "A", BankAccount "123"
            // and a null Depositor give "A 123 " with a trailing space.
            report.SetParameterValue("Bank", string.Join(" ", Entity.BankName, Entity.BankAccount, Entity.Depositor));
            report.SetParameterValue("Currency", Entity.Currency?.CurrencyCode);
            // N0 formats amounts with group separators and no decimals. For example, 1234567.8
            // becomes "1,234,568" under a culture that groups with commas.
            report.SetParameterValue("TotalSupplyPrice", Entity.TotalSupplyPrice.ToString("N0"));
            report.SetParameterValue("TotalVat", Entity.TotalVat.ToString("N0"));
            report.SetParameterValue("TotalPrice", Entity.TotalPrice.ToString("N0"));
            report.RegisterData(Entity.PurchaseOrderLine.Where(l => l.Action != ListAction.Delete).Select(l => new
            {
                ProductNumber = l.Product?.ProductNumber,
                ProductName = l.Product?.ProductName,
                l.Qty,
                UOM = l.UOM?.CodeDescription,
                UnitPrice = l.UnitPrice.ToString("N0"),
                SupplyPrice = l.SupplyPrice.ToString("N0"),
                Vat = l.Vat.ToString("N0"),
                TotalPrice = l.TotalPrice.ToString("N0")
            }).ToList(), "PurchaseOrderLine");
            report.Prepare();

            using (MemoryStream stream = new MemoryStream())
            {
                // The HTML export is written to memory and decoded as UTF-8 into ISource. No file
                // is created.
                report.Export(new HTMLExport(), stream);
                ISource = Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// The parameter is ignored. Every close reports ButtonResult.None with an empty
        /// DialogParameters.
        /// </summary>
        protected override void CloseDialog(string parameter)
        {
            var result = ButtonResult.None;
            var p = new DialogParameters();
            
            RaiseRequestClose(new DialogResult(result, p));
        }
        #endregion
    }
}
