/*
 * Lookup dialog that lives in its own window and closes it when the user clicks away or activates
 * another window. On load it stores the host window in a field and hooks Deactivated, removing
 * that hook once the window starts closing. Search text changes raise FilteredRoutedEvent on
 * pageControl so the paged results refresh.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using BELTATRO.Core.Infra;
using BELTATRO.Core.Interfaces;
using BELTATRO.DAL.Distribution;
using BELTATRO.Infra;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELTATRO.Module.Distribution.Views
{
    /// <summary>
    /// Interaction logic for ProductLookupDialog.xaml
    /// </summary>
    public partial class ProductLookupDialog : UserControl
    {
        /// <summary>
        /// Null until UserControl_Loaded runs, and stays null if the control is not hosted in a
        /// Window.
        /// </summary>
        private Window window = null;

        public ProductLookupDialog()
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
                // With the handler removed at Closing, a Deactivated raised while the window shuts
                // down does not call Close a second time.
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
            // DataGrid Column 검색 조건 변경 시, 변경 데이터 Detail 조회를 위해 RoutedEvent 발생
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void SeachText_Changed(object sender, DataTransferEventArgs e)
        {
            // DataGrid Column 검색 조건 변경 시, 변경 데이터 Detail 조회를 위해 RoutedEvent 발생
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }
    }
}
