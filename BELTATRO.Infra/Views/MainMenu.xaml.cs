/*
 * Menu tree code-behind. Selecting a tree item toggles its expansion and runs the view model's
 * SelectedCommand with the item's data. The item is kept in MenuTree.Tag so that a later binding
 * transfer can unselect it.
 */
using BELTATRO.Core.Models;
using BELTATRO.Infra.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Infra.Views
{
    public partial class MainMenu : UserControl
    {
        public MainMenu()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((MainMenuViewModel)DataContext).LoadedCommand.Execute();
        }

        private void DeselectMenu(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            BELTATRO.Core.Models.Menu selectedMenu = MenuTree.SelectedItem as BELTATRO.Core.Models.Menu;
            if (selectedMenu != null)
            {
                // Relies on OnItemSelected having stored a TreeViewItem in Tag.
                TreeViewItem SelectItem = MenuTree.Tag as TreeViewItem;
                SelectItem.IsSelected = false;
            }
        }

        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            MenuTree.Tag = e.OriginalSource;

            TreeViewItem item = e.OriginalSource as TreeViewItem;

            // Selected bubbles up through parent TreeViewItems; marking it handled keeps the
            // parents from toggling or running the command too.
            if (item == null || e.Handled) return;

            item.IsExpanded = !(item.IsExpanded);

            e.Handled = true;

            // The chosen menu opens its view; DeselectMenu then clears the choice again.
            ((MainMenuViewModel)DataContext).SelectedCommand.Execute(item.DataContext);
        }
    }
}
