namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductAttributeDialog.xaml
    /// </summary>
    public partial class ProductAttributeDialog
    {
        public ProductAttributeDialog()
        {
            // LayoutRoot and its grid exist only after InitializeComponent runs.
            this.InitializeComponent();
        }
    }
}
