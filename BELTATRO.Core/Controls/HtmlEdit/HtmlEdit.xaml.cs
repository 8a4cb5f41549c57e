/*
 * Turns the browser control WB into a rich-text HTML editor with formatting buttons and font
 * family and size combo boxes. Loaded puts WB's document into MSHTML design mode, and
 * LoadCompleted then picks a starting font and size. Each toolbar click, combo selection and key
 * release inside WB applies a BrowserBehavior command to WB and copies the whole HTML back into
 * the HtmlBody dependency property. A binding on HtmlBody therefore sees the markup after every
 * edit, with no separate save step. The Uri and Style dependency properties carry toolbar images
 * and styles.
 */
using BELTATRO.Core.Common.Helpers;
using BELTATRO.Core.Codes;
using mshtml;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Navigation;

namespace BELTATRO.Core.Controls.HtmlEdit
{
    public partial class HtmlEdit : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registers eleven Uri dependency properties, one per toolbar command, all defaulting to
        /// null; the CLR wrappers in the Properties region read and write them only through
        /// GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty boldImageSourceProperty = DependencyProperty.Register("BoldImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty italicImageSourceProperty = DependencyProperty.Register("ItalicImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty underLineImageSourceProperty = DependencyProperty.Register("UnderLineImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty justifyLeftImageSourceProperty = DependencyProperty.Register("JustifyLeftImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty justifyCenterImageSourceProperty = DependencyProperty.Register("JustifyCenterImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty justifyRightImageSourceProperty = DependencyProperty.Register("JustifyRightImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty justifyFullImageSourceProperty = DependencyProperty.Register("JustifyFullImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty insertOrderedListImageSourceProperty = DependencyProperty.Register("InsertOrderedListImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty insertUnorderedListImageSourceProperty = DependencyProperty.Register("InsertUnorderedListImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty outdentImageSourceProperty = DependencyProperty.Register("OutdentImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty indentImageSourceProperty = DependencyProperty.Register("IndentImageSource", typeof(Uri), typeof(HtmlEdit), new PropertyMetadata(null));

        /// <summary>
        /// Registered without metadata, so ButtonStyle and ImageStyle default to null until a style
        /// is assigned.
        /// </summary>
        public static DependencyProperty ButtonStyleProperty =
            DependencyProperty.Register("ButtonStyle", typeof(Style), typeof(HtmlEdit));
        public static DependencyProperty ImageStyleProperty =
           DependencyProperty.Register("ImageStyle", typeof(Style), typeof(HtmlEdit));
        /// <summary>
        /// HtmlBody and HtmlMain start as empty strings rather than null, so a bound consumer reads
        /// a string even before any edit.
        /// </summary>
        public static readonly DependencyProperty htmlBodyProperty = DependencyProperty.Register("HtmlBody", typeof(string), typeof(HtmlEdit), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty htmlMainProperty = DependencyProperty.Register("HtmlMain", typeof(string), typeof(HtmlEdit), new PropertyMetadata(string.Empty));
        /// <summary>
        /// IsLoaded defaults to true, and Loaded sets it to true again.
        /// </summary>
        public static readonly DependencyProperty isLoadedProperty = DependencyProperty.Register("IsLoaded", typeof(bool), typeof(HtmlEdit), new PropertyMetadata(true));

        public ComboBoxItemValueLabel _selectedFontSize;
        public FontFamily _selectedFont;
        /// <summary>
        /// Seven fixed entries pair the strings "1" to "7" with "8.5" to "36"; whichever of the two
        /// the ComboBoxItemValueLabel constructor stores as Value is what
        /// cmbFontSize_SelectionChanged sends to SetFontSize.
        /// </summary>
        public List<ComboBoxItemValueLabel> _fontSizeList = new List<ComboBoxItemValueLabel>()
        {
            new ComboBoxItemValueLabel("1", "8.5"),
            new ComboBoxItemValueLabel("2", "10.5"),
            new ComboBoxItemValueLabel("3", "12"),
            new ComboBoxItemValueLabel("4", "14"),
            new ComboBoxItemValueLabel("5", "18"),
            new ComboBoxItemValueLabel("6", "24"),
            new ComboBoxItemValueLabel("7", "36"),
        };
        /// <summary>
        /// Holds WB's document as IHTMLDocument2, assigned in Loaded.
        /// </summary>
        private IHTMLDocument2 hTML;

        public HtmlEdit()
        {
            // Must run first, because it creates cmbFontFamily, cmbFontSize and WB, which the
            // following lines use.
            InitializeComponent();

            // Adds each installed family once, replaced by its name for the current culture when
            // one exists, so the combo holds FontFamily objects rather than strings.
            foreach (FontFamily item in Fonts.SystemFontFamilies)
            {
                FontFamily localizedFontFamily = GetLocalizedFontFamily((item));
                cmbFontFamily.Items.Add(localizedFontFamily);
            }
            // The size combo shows the fixed list itself, so LoadCompleted can select an entry by
            // index.
            cmbFontSize.ItemsSource = _fontSizeList;

            // The binding source is the object _selectedFontSize holds right now; it is read once
            // here, and a later assignment to the field does not move the binding.
            Binding sizeBinding = new Binding();
            sizeBinding.Mode = BindingMode.TwoWay;
            sizeBinding.Source = _selectedFontSize;
            sizeBinding.Path = new PropertyPath("SelectedItem");
            cmbFontSize.SetBinding(ComboBox.SelectedItemProperty, sizeBinding);

            // Same two-way setup for the font combo, with the source taken from _selectedFont at
            // this moment.
            Binding fontBinding = new Binding();
            fontBinding.Mode = BindingMode.TwoWay;
            fontBinding.Source = _selectedFont;
            fontBinding.Path = new PropertyPath("SelectedItem");
            cmbFontFamily.SetBinding(ComboBox.SelectedItemProperty, fontBinding);
        }


        /// <summary>
        /// Looks up the family's name for the XmlLanguage of Culture.culture; for example, a family
        /// whose FamilyNames has a non-empty entry for that language comes back as a new FontFamily
        /// built from that name, so its Source is the localized name and no longer the original
        /// one.
        /// </summary>
        private FontFamily GetLocalizedFontFamily(FontFamily font)
        {
            // select display name based on current culture info
            string localizedName = null;

            // ContainsKey is checked first, so a family with no name for the language does not
            // reach the indexer.
            if (font.FamilyNames.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage(Culture.culture)))
            {
                localizedName = font.FamilyNames[System.Windows.Markup.XmlLanguage.GetLanguage(Culture.culture)];
                if (!string.IsNullOrEmpty(localizedName))
                    return new FontFamily(localizedName);
            }

            // Reached when the language is missing or its name is empty, so the combo keeps the
            // family as the system reported it.
            return font;
        }

        /// <summary>
        /// Applies the chosen family to WB, then refreshes HtmlBody so the binding sees the new
        /// markup.
        /// </summary>
        private void cmbFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared; the guard keeps ToString from
            // running on null.
            if (cmbFontFamily.SelectedItem != null)
            {
                // Passes the item's string form, not the FontFamily object, to BrowserBehavior.
                BrowserBehavior.SetFontFamily(WB, cmbFontFamily.SelectedItem.ToString());
                HtmlBody = BrowserBehavior.GetHtml(WB);
            }
        }

        /// <summary>
        /// Same pattern as the font handler, for the size combo.
        /// </summary>
        private void cmbFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbFontSize.SelectedItem != null)
            {
                // The cast holds because ItemsSource is _fontSizeList, so every item is a
                // ComboBoxItemValueLabel.
                BrowserBehavior.SetFontSize(WB, ((ComboBoxItemValueLabel)cmbFontSize.SelectedItem).Value);
                HtmlBody = BrowserBehavior.GetHtml(WB);
            }
        }
        #region Properties
        public Uri BoldImageSource
        {
            get { return (Uri)GetValue(boldImageSourceProperty); }
            set { SetValue(boldImageSourceProperty, value); }
        }

        public Uri ItalicImageSource
        {
            get { return (Uri)GetValue(italicImageSourceProperty); }
            set { SetValue(italicImageSourceProperty, value); }
        }

        public Uri UnderLineImageSource
        {
            get { return (Uri)GetValue(underLineImageSourceProperty); }
            set { SetValue(underLineImageSourceProperty, value); }
        }

        public Uri JustifyLeftImageSource
        {
            get { return (Uri)GetValue(justifyLeftImageSourceProperty); }
            set { SetValue(justifyLeftImageSourceProperty, value); }
        }

        public Uri JustifyCenterImageSource
        {
            get { return (Uri)GetValue(justifyCenterImageSourceProperty); }
            set { SetValue(justifyCenterImageSourceProperty, value); }
        }

        public Uri JustifyRightImageSource
        {
            get { return (Uri)GetValue(justifyRightImageSourceProperty); }
            set { SetValue(justifyRightImageSourceProperty, value); }
        }

        public Uri JustifyFullImageSource
        {
            get { return (Uri)GetValue(justifyFullImageSourceProperty); }
            set { SetValue(justifyFullImageSourceProperty, value); }
        }

        public Uri InsertOrderedListImageSource
        {
            get { return (Uri)GetValue(insertOrderedListImageSourceProperty); }
            set { SetValue(insertOrderedListImageSourceProperty, value); }
        }

        public Uri InsertUnorderedListImageSource
        {
            get { return (Uri)GetValue(insertUnorderedListImageSourceProperty); }
            set { SetValue(insertUnorderedListImageSourceProperty, value); }
        }

        public Uri OutdentImageSource
        {
            get { return (Uri)GetValue(outdentImageSourceProperty); }
            set { SetValue(outdentImageSourceProperty, value); }
        }

        public Uri IndentImageSource
        {
            get { return (Uri)GetValue(indentImageSourceProperty); }
            set { SetValue(indentImageSourceProperty, value); }
        }

        public Style ButtonStyle
        {
            get { return (Style)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }

        public Style ImageStyle
        {
            get { return (Style)GetValue(ImageStyleProperty); }
            set { SetValue(ImageStyleProperty, value); }
        }

        /// <summary>
        /// Written by every edit handler after its command, so it always reflects WB's HTML as of
        /// the last click, selection or key release.
        /// </summary>
        public string HtmlBody
        {
            get { return (string)GetValue(htmlBodyProperty); }
            set { SetValue(htmlBodyProperty, value); }
        }

        public string HtmlMain
        {
            get { return (string)GetValue(htmlMainProperty); }
            set { SetValue(htmlMainProperty, value); }
        }

        public bool IsLoaded
        {
            get { return (bool)GetValue(isLoadedProperty); }
            set { SetValue(isLoadedProperty, value); }
        }
        #endregion

        #region Events

        /// <summary>
        /// 키 입력시 html 코드 가져오기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WB_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp fires after the key has changed the document, so GetHtml already includes the
            // typed text.
            HtmlBody = BrowserBehavior.GetHtml(WB);   // 키 입력 시 바인딩 값 재정의
        }

        private void Bold_Click(object sender, RoutedEventArgs e)
        {
            // The command runs before GetHtml in each toolbar handler; reversing the order would
            // publish the HTML from before the change.
            BrowserBehavior.Bold(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void UnderLien_Click(object sender, RoutedEventArgs e)
        {
            // Toggles underline on the selection in WB, then republishes the HTML like the other
            // buttons.
            BrowserBehavior.UnderLine(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void Italic_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.Italic(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void JustifyLeft_Click(object sender, RoutedEventArgs e)
        {
            // The four justify handlers differ only in the BrowserBehavior method they call.
            BrowserBehavior.JustifyLeft(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void JustifyCenter_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.JustifyCenter(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void JustifyRight_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.JustifyRight(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void JustifyFull_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.JustifyFull(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void InsertOrderedList_Click(object sender, RoutedEventArgs e)
        {
            // List insertion and the indent handlers follow the same command-then-refresh order.
            BrowserBehavior.InsertOrderedList(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void InsertUnorderedList_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.InsertUnorderedList(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void Outdent_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.Outdent(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        private void Indent_Click(object sender, RoutedEventArgs e)
        {
            BrowserBehavior.Indent(WB);
            HtmlBody = BrowserBehavior.GetHtml(WB);         // 버튼 클릭 시 바인딩 값 재정의
        }

        /// <summary>
        /// 로드됬는지
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Loaded(object sender, RoutedEventArgs e)
        {
            // The document is read here instead of in the constructor, where WB has no document
            // yet.
            hTML = WB.Document as IHTMLDocument2;
            // Setting designMode to "On" makes the MSHTML document editable, so typing and the
            // toolbar commands act on its content.
            hTML.designMode = "On";
            IsLoaded = true;
        }
        #endregion

        /// <summary>
        /// 로드 끝죽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Searches the font combo for the first family whose Source matches the fixed name;
            // because the combo may hold localized families, the match compares against that
            // localized Source.
            foreach (FontFamily item in cmbFontFamily.Items)
            {
                if(item.Source.Equals("맑은 고딕"))
                {
                    // Setting SelectedItem raises cmbFontFamily_SelectionChanged, which applies
                    // the font to WB and refreshes HtmlBody.
                    cmbFontFamily.SelectedItem = item;
                    // Stops at the first match; if no family matches, no font is selected and WB's
                    // font is left as it was.
                    break;
                }
            }
            // Index 1 is the second entry, the pair "2" and "10.5"; this also raises
            // cmbFontSize_SelectionChanged, which sets the size in WB and updates HtmlBody.
            cmbFontSize.SelectedItem = _fontSizeList[1];
        }

        private void WB_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
