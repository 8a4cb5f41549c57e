using BELTATRO.App.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace BELTATRO.App.Views
{
    /// <summary>
    /// Shell: the menu region on the left and the tab region on the right. A collapsed menu opens
    /// while the pointer is over it and closes again when it leaves.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            (DataContext as MainWindowViewModel)?.MenuExpandOnceCommand.Execute();
        }

        private void Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            (DataContext as MainWindowViewModel)?.MenuCollapseOnceCommand.Execute();
        }
    }
}
