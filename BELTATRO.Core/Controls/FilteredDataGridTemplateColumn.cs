using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Core.Controls
{
    /// <summary>
    /// Grid column with a filter value; FilterChanged tells the view that the column's filter
    /// changed, so it can make the pager query again.
    /// </summary>
    public class FilteredDataGridTemplateColumn : DataGridTemplateColumn
    {
        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register(nameof(Filter), typeof(object), typeof(FilteredDataGridTemplateColumn),
                new PropertyMetadata(null, (d, e) => ((FilteredDataGridTemplateColumn)d).FilterChanged?.Invoke(d, e)));

        public object Filter
        {
            get { return GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public event DependencyPropertyChangedEventHandler FilterChanged;
    }
}
