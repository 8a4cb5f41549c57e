/*
 * Vendor lookup dialog that behaves like a light-dismiss popup. Once loaded, it finds its host
 * window and closes that window when it loses activation or when the left mouse button is pressed
 * on the handled element. Changes to the search text notify the paging control through
 * PaggingControl.FilteredRoutedEvent.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BELTATRO.Core.Classes;
using System.Windows.Controls;

using BELTATRO.Core.Controls;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for VendorLookupDialog.xaml
    /// </summary>
    public partial class VendorLookupDialog : UserControl
    {
        /// <summary>
        /// Host window, set in UserControl_Loaded; null until then, and it stays null if the
        /// control is not inside a Window.
        /// </summary>
        Window window;

        public VendorLookupDialog()
        {
            InitializeComponent();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SystemCommands.CloseWindow(window);
        }
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            window = Window.GetWindow(this);
            if (window != null)
            {
                window.Deactivated += Window_Deactivated;
                // Removing the Deactivated handler once closing begins keeps the close itself, and
                // any later deactivation, from calling Hide and Close again.
                window.Closing += (s, args) => window.Deactivated -= Window_Deactivated;
            }
        }
        private void Window_Deactivated(object sender, EventArgs e)
        {
            window.Hide();
            window.Close();
        }
        /// <summary>
        /// Tells pageControl that the search filter changed.
        /// </summary>
        private void SeachText_Changed(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }


    }
}
