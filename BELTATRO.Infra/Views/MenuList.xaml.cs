/*
 * Menu list view on ScopedRegionViewBase. Its code-behind runs the view model's LoadedCommand on
 * load, passes each new tree selection's data item to SelectedCommand, and stores the element that
 * raised Selected in MenuTree.Tag.
 */
using BELTATRO.Core.Classes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BELTATRO.Infra.ViewModels;

namespace BELTATRO.Infra.Views
{
    public partial class MenuList : ScopedRegionViewBase
    {
        public MenuList()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((MenuListViewModel)DataContext).LoadedCommand.Execute();
        }

        /// <summary>
        /// The chosen menu is shown in the "MenuDetails" region (SelectedCommand).
        /// </summary>
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((MenuListViewModel)DataContext).SelectedCommand.Execute(e.NewValue);
        }

        private void OnSortUpdate(object sender, DataTransferEventArgs e)
        {
            if (MenuTree.Tag != null)
            {
                TreeViewItem SelectItem = MenuTree.Tag as TreeViewItem;
            }
        }

        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            // Tag holds the container element, while OnSelectedItemChanged receives only the data
            // item.
            MenuTree.Tag = e.OriginalSource;
        }
    }
}
