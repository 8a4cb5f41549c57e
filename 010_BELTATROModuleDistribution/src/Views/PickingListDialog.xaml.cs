namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for PickingListDialog.xaml
    /// </summary>
    public partial class PickingListDialog
    {
        public PickingListDialog()
        {
            // PickingLists and PickingListLine stay null until InitializeComponent has run.
            this.InitializeComponent();
        }
    }
}
