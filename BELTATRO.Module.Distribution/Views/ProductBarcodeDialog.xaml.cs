namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductBarcodeDialog.xaml
    /// </summary>
    public partial class ProductBarcodeDialog
    {
        public ProductBarcodeDialog()
        {
            // frame1, the WebBrowser, stays null until InitializeComponent builds the XAML.
            this.InitializeComponent();
        }
    }
}
