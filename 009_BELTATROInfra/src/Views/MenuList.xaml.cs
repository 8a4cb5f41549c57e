using BELTATRO.Core.Classes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELTATRO.Infra.Views
{
    public partial class MenuList : ScopedRegionViewBase
    {
        public MenuList()
        {
            InitializeComponent();
        }

        private void OnSortUpdate(object sender, DataTransferEventArgs e)
        {
            if (MenuTree.Tag != null)
            {
                TreeViewItem SelectItem = MenuTree.Tag as TreeViewItem;
            }
        }

        /// <summary>
        /// Keeps the selected TreeViewItem in MenuTree.Tag for OnSortUpdate. Unlike MainMenu, this
        /// handler does not toggle expansion.
        /// </summary>
        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            MenuTree.Tag = e.OriginalSource;
        }
    }
}
