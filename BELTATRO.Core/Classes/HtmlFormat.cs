/*
 * Toggles bold on the current selection of an MSHTML document through its execCommand editing
 * interface.
 */
using mshtml;

namespace BELTATRO.Core.Classes
{
    public class HtmlFormat
    {
        public HtmlFormat()
        {
        }

        #region -------------------------- 볼드 --------------------------
        public void bold(HTMLDocument document)
        {
            // A null document is ignored.
            if (document != null)
            {
                document.execCommand("Bold", false, null);
            }
        }
        #endregion
    }
}
