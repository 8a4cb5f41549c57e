namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductAttributeDetails.xaml
    /// </summary>
    public partial class ProductAttributeDetails
    {
        public ProductAttributeDetails()
        {
            // CodeTranslationGrid can be reached only after InitializeComponent builds the XAML.
            this.InitializeComponent();
        }
    }
}
