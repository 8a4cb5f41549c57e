using System;

namespace BELTATRO.Core.Controls
{
    /// <summary>
    /// Page numbers (1-based) before and after a page change of PaggingControl.
    /// </summary>
    public class PageChangedEventArgs : EventArgs
    {
        public PageChangedEventArgs(uint oldPage, uint newPage)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }

        public uint OldPage { get; }
        public uint NewPage { get; }
    }
}
