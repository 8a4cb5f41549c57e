namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PackingSlipDialog.xaml
    /// </summary>
    public partial class PackingSlipDialog
    {
        public PackingSlipDialog()
        {
            // The named grids from the XAML stay null until this call runs.
            this.InitializeComponent();
        }
    }
}
