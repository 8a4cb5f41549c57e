namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductAttributeList.xaml
    /// </summary>
    public partial class ProductAttributeList
    {
        public ProductAttributeList()
        {
            // The AddCodeType image is created here, so don't touch it earlier.
            this.InitializeComponent();
        }
    }
}
