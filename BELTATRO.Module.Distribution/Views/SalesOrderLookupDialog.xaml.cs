/*
 * Code-behind for a sales order lookup popup that closes its window when that window loses
 * activation or is clicked, and raises the paging control's filtered event when the search text
 * changes. The hosting window is found on Loaded and kept in a field, which the click and
 * deactivation handlers use.
 */
using BELTATRO.Core.Controls;
using BELTATRO.Core.Classes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for SalesOrderLookupDialog.xaml
    /// </summary>
    public partial class SalesOrderLookupDialog : UserControl
    {
        /// <summary>
        /// Host window, set in UserControl_Loaded; it stays null until the control has loaded, or
        /// if the control is not inside a window.
        /// </summary>
        Window window;
        public SalesOrderLookupDialog()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SystemCommands.CloseWindow(window);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            window = Window.GetWindow(this);
            if (window != null)
            {
                window.Deactivated += Window_Deactivated;
                // Unsubscribing on Closing stops a deactivation during the close from calling Hide
                // and Close again.
                window.Closing += (s, args) => window.Deactivated -= Window_Deactivated;
            }
        }
        private void Window_Deactivated(object sender, EventArgs e)
        {
            window.Hide();
            window.Close();
        }

        private void SeachText_Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void SeachText_Changed(object sender, DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }
    }
}
