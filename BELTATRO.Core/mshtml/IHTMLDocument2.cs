using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// COM interop view of the HTML document, declaring only designMode. It is reached through
    /// IDispatch, so the DispId picks the member; the Guid and DispIds must match the COM interface
    /// exactly, or calls go to the wrong member.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// The DispId is the member's dispatch identifier and must stay the same on the property
        /// and both accessors.
        /// </summary>
        [DispId(1014)]
        string designMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1014)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            // Setting it, for example to "On", puts the document into editable design mode.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1014)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }
    }
}
