/*
 * Shows one page of a list at a time, with first, previous, next and last buttons around a "page /
 * total" label. Every load goes through LoadPage. It finds the contract and raises
 * PreviewPageChange, then fetches the rows and recomputes TotalPages from the total count. It then
 * swaps in a new ItemsSource and refreshes the buttons before raising PageChanged. PageNumber and
 * TotalPages change only there, and the button handlers read them at click time, so each click
 * acts on the last loaded page.
 */
using BELTATRO.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Core.Controls
{
    /// <summary>
    /// Pager of a list. It asks its IPageControlContract (PageContract, or else the DataContext)
    /// for one page at a time, GetRecordsBy(page number from 1, PageSize, Tag), then for
    /// GetTotalCount (the rows matching the filters) to count the pages, and puts the page in
    /// ItemsSource. It loads page 1 when first loaded and whenever FilteredRoutedEvent is raised
    /// on it (the filters changed).
    /// </summary>
    public class PaggingControl : UserControl
    {
        #region 이벤트 및 델리게이트
        /// <summary>
        /// Bubbling, so raising it on the pager or on any element inside it reaches the handler the
        /// constructor adds; that handler ignores the source and goes back to page 1.
        /// </summary>
        public static readonly RoutedEvent FilteredRoutedEvent =
            EventManager.RegisterRoutedEvent("Filtered", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PaggingControl));

        /// <summary>
        /// Raised before the query, with the current page as OldPage and the requested one as
        /// NewPage; the same args object is passed to PageChanged afterwards.
        /// </summary>
        public event EventHandler<PageChangedEventArgs> PreviewPageChange;
        /// <summary>
        /// Raised after PageNumber, TotalPages, ItemsSource and the buttons are updated, so
        /// handlers see the new page.
        /// </summary>
        public event EventHandler<PageChangedEventArgs> PageChanged;
        #endregion

        #region 프로퍼티
        /// <summary>
        /// LoadPage assigns a fresh collection on every load instead of clearing this one, so a
        /// binding must follow the property rather than hold on to the first collection.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(ObservableCollection<object>), typeof(PaggingControl));

        public static readonly DependencyProperty PageContractProperty =
            DependencyProperty.Register(nameof(PageContract), typeof(IPageControlContract), typeof(PaggingControl));

        /// <summary>
        /// Defaults to 20; LoadPage treats 0 as 1, so the page count never divides by zero.
        /// </summary>
        public static readonly DependencyProperty PageSizeProperty =
            DependencyProperty.Register(nameof(PageSize), typeof(uint), typeof(PaggingControl), new PropertyMetadata(20u));

        // 현재 페이지의 항목
        public ObservableCollection<object> ItemsSource
        {
            get { return (ObservableCollection<object>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public IPageControlContract PageContract
        {
            get { return (IPageControlContract)GetValue(PageContractProperty); }
            set { SetValue(PageContractProperty, value); }
        }

        public uint PageSize
        {
            get { return (uint)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        /// <summary>
        /// Both start at 1, so the label reads "1 / 1" and all four buttons are disabled until the
        /// first load.
        /// </summary>
        public uint PageNumber { get; private set; } = 1;
        public uint TotalPages { get; private set; } = 1;
        #endregion

        private readonly Button _firstButton, _previousButton, _nextButton, _lastButton;
        private readonly TextBlock _pageText = new TextBlock { Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        /// <summary>
        /// Set only once a contract was found, so a Loaded event that comes before any contract
        /// exists tries again on the next Loaded; after a successful load, Loaded no longer
        /// reloads.
        /// </summary>
        private bool _hasLoaded;

        #region 생성자, 소멸자
        public PaggingControl()
        {
            ItemsSource = new ObservableCollection<object>();

            _firstButton = NewButton("<<", () => LoadPage(1));
            // The button is enabled only when PageNumber > 1, so when clicked this subtraction
            // gives at least 1.
            _previousButton = NewButton("<", () => LoadPage(PageNumber - 1));
            _nextButton = NewButton(">", () => LoadPage(PageNumber + 1));
            _lastButton = NewButton(">>", () => LoadPage(TotalPages));

            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            panel.Children.Add(_firstButton);
            panel.Children.Add(_previousButton);
            panel.Children.Add(_pageText);
            panel.Children.Add(_nextButton);
            panel.Children.Add(_lastButton);
            Content = panel;
            // Runs before any data arrives, so the buttons start disabled.
            UpdateButtons();

            Loaded += (sender, e) => { if (!_hasLoaded) LoadPage(1); };
            AddHandler(FilteredRoutedEvent, new RoutedEventHandler((sender, e) => LoadPage(1)));
        }
        #endregion

        private static Button NewButton(string text, Action onClick)
        {
            Button button = new Button { Content = text, MinWidth = 28, Margin = new Thickness(2) };
            button.Click += (sender, e) => onClick();
            return button;
        }

        /// <summary>
        /// Queries the page and counts the pages, e.g. 45 matching rows at 20 a page make 3 pages.
        /// Without a contract nothing happens.
        /// </summary>
        private void LoadPage(uint page)
        {
            // PageContract wins over DataContext; a DataContext that doesn't implement the
            // interface counts as no contract, and the call ends without raising either event.
            IPageControlContract contract = PageContract ?? DataContext as IPageControlContract;
            if (contract == null)
                return;
            _hasLoaded = true;

            uint pageSize = Math.Max(1u, PageSize);
            PageChangedEventArgs args = new PageChangedEventArgs(PageNumber, page);
            PreviewPageChange?.Invoke(this, args);

            // Tag is handed to the contract as is; the pager itself never reads it.
            ICollection<object> records = contract.GetRecordsBy(page, pageSize, Tag);
            PageNumber = page;
            // Ceiling division: 40 rows at 20 a page give (40 + 19) / 20 = 2 pages, while 0 rows
            // give 0, which is raised to 1 so the label never shows 0 pages.
            TotalPages = Math.Max(1u, (contract.GetTotalCount() + pageSize - 1) / pageSize);
            // A null result becomes an empty page rather than a null ItemsSource.
            ItemsSource = new ObservableCollection<object>(records ?? new List<object>());
            UpdateButtons();

            PageChanged?.Invoke(this, args);
        }

        private void UpdateButtons()
        {
            _firstButton.IsEnabled = _previousButton.IsEnabled = PageNumber > 1;
            _nextButton.IsEnabled = _lastButton.IsEnabled = PageNumber < TotalPages;
            _pageText.Text = PageNumber + " / " + TotalPages;
        }
    }
}
