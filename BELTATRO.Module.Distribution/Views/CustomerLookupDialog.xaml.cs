/*
 * Customer lookup control that closes its host window when the window is deactivated or receives a
 * left mouse button press, and passes search text changes on to its paging control. On load it
 * finds the host window, keeps it in a field the other handlers share, and subscribes to
 * deactivation. The subscription is removed either when the window starts closing or when
 * deactivation fires.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using BELTATRO.Core.Controls;
using Views = BELTATRO.Module.Distribution.Views;
using System;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for CustomerLookupDialog.xaml
    /// </summary>
    public partial class CustomerLookupDialog : UserControl
    {
        #region fields

        /// <summary>
        /// Assigned in UserControl_Loaded, so the close handlers depend on Loaded having run first.
        /// </summary>
        private Window window;

        #endregion

        public CustomerLookupDialog()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SystemCommands.CloseWindow(window);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            window = Window.GetWindow(this);
            if (window != null)
            {
                window.Deactivated += Window_Deactivated;
                window.Closing += (s, args) => window.Deactivated -= Window_Deactivated;
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Unsubscribing first keeps the deactivation raised while hiding and closing from
            // re-entering this handler and calling Close a second time.
            window.Deactivated -= Window_Deactivated;
            window.Hide();
            window.Close();
        } 

        

        /// <summary>
        /// Both overloads raise PaggingControl.FilteredRoutedEvent from pageControl, one for
        /// dependency property changes and one for binding data transfer events.
        /// </summary>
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
