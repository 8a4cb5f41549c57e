/*
 * Static helpers that let a WPF WebBrowser serve as an HTML editor. Setting the attached Html
 * property loads its string into the browser. GetHtml reads the markup back from the live
 * document, so it reflects edits made since loading. The formatting methods pass editing commands
 * to the browser's current document and do nothing while no document is loaded. An IsDesignMode
 * attached flag is also registered, with a default of false.
 */
using System.Windows;
using System.Windows.Controls;

namespace BELTATRO.Core.Common.Helpers
{
    public class BrowserBehavior
    {
        /// <summary>
        /// The attribute offers this accessor in designers only on WebBrowser elements.
        /// </summary>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.Controls.WebBrowser))]
        public static string GetHtml(System.Windows.Controls.WebBrowser d)
        {
            dynamic doc = d.Document;
            // These inline styles go on the body before serialising, so the returned markup
            // carries zero letter and word spacing.
            doc.body.style.letterSpacing = "0px";
            doc.body.style.wordSpacing = "0px";
            dynamic c = d.Document;
            c.charset = "UTF-8";
            string temp;
            // The markup comes from documentElement, so it is the content inside the root html
            // element, without that element's own tag.
            temp = c.documentElement.InnerHtml;
            return (string)temp;
        }

        public static void SetHtml(WebBrowser d, string value)
        {
            // Writing through the dependency property raises OnHtmlChanged, which navigates the
            // browser to the new string.
            d.SetValue(HtmlProperty, value);
        }

        public static void Bold(System.Windows.Controls.WebBrowser d)
        {
            // Document is null until the browser has loaded content. Each command below therefore
            // checks it first, then acts on the current selection or caret through the document's
            // execCommand.
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("Bold", false, null);
        }

        public static void Italic(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("Italic", false, null);
        }

        public static void UnderLine(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("UnderLine", false, null);
        }

        public static void JustifyLeft(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("JustifyLeft", false, null);
        }

        public static void JustifyCenter(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("JustifyCenter", false, null);
        }

        public static void JustifyRight(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("JustifyRight", false, null);
        }

        public static void JustifyFull(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("JustifyFull", false, null);
        }

        public static void InsertOrderedList(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("InsertOrderedList", false, null);
        }

        public static void InsertUnorderedList(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("InsertUnorderedList", false, null);
        }

        public static void Outdent(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            // Unlike the other commands, this call passes true as the user-interface argument.
            if (c != null)
                c.execCommand("Outdent", true, null);
        }

        public static void Indent(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("Indent", false, null);
        }

        public static void SetDefaultFont(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            if (c != null)
            {
                // Sets a fixed font family and size together, so one call resets both to the
                // editor's default.
                c.execCommand("FontName", false, "Malgun Gothic");
                // "2" is a value on the HTML font size scale of 1 to 7, not a point size.
                c.execCommand("FontSize", false, "2");
            }
        }

        public static void SetFontFamily(System.Windows.Controls.WebBrowser d, string value)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("FontName", false, value);
        }

        public static void SetFontSize(System.Windows.Controls.WebBrowser d, string value)
        {
            dynamic c = d.Document;
            if (c != null)
                c.execCommand("FontSize", false, value);
        }

        public static void NewLine(System.Windows.Controls.WebBrowser d)
        {
            dynamic c = d.Document;
            // Adds a paragraph break at the caret, as Enter would in the editable document.
            if (c != null)
                c.execCommand("InsertParagraph", false, null);
        }

        private static void OnHtmlChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser webBrowser = dependencyObject as WebBrowser;
            string html = e.NewValue as string;
            if (webBrowser != null)
            {
                // A null value becomes a single non-breaking space, so the browser still receives
                // a non-empty document rather than null.
                webBrowser.NavigateToString(html ?? "&nbsp;");
            }
        }

        /// <summary>
        /// The metadata ties every change of Html on any element to OnHtmlChanged. OnHtmlChanged
        /// ignores targets that are not WebBrowser instances.
        /// </summary>
        public static readonly DependencyProperty HtmlProperty = DependencyProperty.RegisterAttached(
       "Html", typeof(string), typeof(BrowserBehavior), new FrameworkPropertyMetadata(OnHtmlChanged));

        public static bool GetIsDesignMode(DependencyObject obj)
        {
            // The cast assumes the stored value is a bool, and it is unless a non-bool was set
            // through SetValue directly.
            return (bool)obj.GetValue(IsDesignModeProperty);
        }

        public static void SetIsDesignMode(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDesignModeProperty, value);
        }

        public static void IsDesignModePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            WebBrowser webBrowser = obj as WebBrowser;
        }

        /// <summary>
        /// Defaults to false. Each change calls IsDesignModePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsDesignModeProperty = DependencyProperty.RegisterAttached("IsDesignMode",
                                                                           typeof(bool), typeof(BrowserBehavior), new UIPropertyMetadata(false, IsDesignModePropertyChanged));


    }
}
