/*
 * Renders a product barcode label as HTML for a Prism dialog. OnDialogOpened stores the product
 * number, name, standard and barcode from the dialog parameters. When LoadedCommand runs, OnLoad
 * fills an embedded FastReport template with them, prepares it and exports it to one HTML string
 * in ISource. OnLoad needs OnDialogOpened to have run first, or the report gets null values.
 * CloseDialog asks the host to close the dialog through RequestClose.
 */
using FastReport;
using FastReport.Export.Html;
using FastReport.Export.Image;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.IO;
using Microsoft.Win32;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

namespace BELTATRO.Module.Distribution.ViewModels
{
    public class ProductBarcodeDialogViewModel : BindableBase, IDialogAware
    {
        private string ProductNumber;
        private string ProductName;
        private string Standard;
        private string Barcode;
        private string Location;

        private Report report;     // 레포트 객체
        private ImageExport ex;
        private bool hasMultipleFiles;
        public string ISource { get => _iSource; set => SetProperty(ref _iSource, value); }
        public DelegateCommand LoadedCommand { get; private set; }
        private int currentPage = 0;
        public double imWidth;
        public double imHeight = 903;

        public ProductBarcodeDialogViewModel()
        {
            // The report is not built here, because the product values only arrive later in
            // OnDialogOpened.
            LoadedCommand = new DelegateCommand(OnLoad);
            Title = (string)System.Windows.Application.Current.Resources["Title.Barcode"];
        }
        private string PageNumber;
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        protected void OnLoad()
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();
            // A manifest resource name is the default namespace plus the folder path and file
            // name, joined by dots. GetManifestResourceStream returns null if no resource has this
            // name.
            string WritingReportPath = $"BELTATRO.Module.Distribution.Reports.ProductBarcode.frx";

            Stream st = _assembly.GetManifestResourceStream(WritingReportPath);
            report = new Report();
            report.Load(st);
            // Each parameter name must match a parameter in the template for the value to show on
            // the label.
            report.SetParameterValue("ProductNumber", ProductNumber);
            report.SetParameterValue("ProductName", ProductName);
            report.SetParameterValue("Standard", Standard);
            report.SetParameterValue("Barcode", Barcode);
            report.SetParameterValue("Location", "위치1→위치2");
            // Prepare builds the pages and must run after the parameters are set, before Export.
            report.Prepare();

            HTMLExport htmlExport = new HTMLExport();
            // Embedded pictures and one page with no subfolder keep all output, barcode image
            // included, in the single stream.
            htmlExport.EmbedPictures = true;
            htmlExport.SinglePage = true;
            htmlExport.SubFolder = false;
            htmlExport.Layers = true;
            htmlExport.Navigator = false;

            MemoryStream stream = new MemoryStream();
            
            report.Export(htmlExport, stream);

            Encoding encoding = Encoding.UTF8;
            // SetProperty raises PropertyChanged, so a view bound to ISource shows the new HTML.
            ISource = encoding.GetString(stream.ToArray());
        }

        public event Action<IDialogResult> RequestClose;
        private string _iSource;
        private string _title;

        protected virtual void CloseDialog(string parameter)
        {
            // The parameter is not used: the result is always None with empty parameters.
            ButtonResult result = ButtonResult.None;
            IDialogParameters dialogParameters = new DialogParameters();

            RaiseRequestClose(new DialogResult(result, dialogParameters));
        }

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
            // A key missing from the parameters leaves its field at the default for string, null.
            ProductNumber = parameters.GetValue<string>("product_number");
            ProductName = parameters.GetValue<string>("product_name");
            Standard = parameters.GetValue<string>("standard");
            Barcode = parameters.GetValue<string>("barcode");
        }
    }
}
