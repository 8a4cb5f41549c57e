/*
 * Code-behind for a list view hosted in a scoped region: column filter changes are passed on to
 * the paging control as a filtered routed event, and a text-input handler blocks any non-digit
 * input.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTATRO.Core;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Controls;
using Microsoft.Win32;
using Prism.Regions;

namespace BELTATRO.Module.Distribution.Views
{
    public partial class EstimateList : ScopedRegionViewBase
    {
        public EstimateList()
        {
            InitializeComponent();
		}

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both filter-change overloads raise this same event on pageControl, so either kind of
            // column filter change reaches the paging control the same way.
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void FilteredDataGridTemplateColumn_FilterChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            pageControl.RaiseEvent(new RoutedEventArgs(PaggingControl.FilteredRoutedEvent));
        }

        private void ChkNumberValidation(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            // Marking the input handled stops it from being entered. For example, "12" is allowed,
            // while "1a" or "-" is blocked because the pattern finds a non-digit.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
