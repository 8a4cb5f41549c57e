using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// COM interop view of the HTML document object, declaring only execCommand. It is reached
    /// through IDispatch, so the DispId picks the member.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HTMLDocument
    {
        /// <summary>
        /// Runs an editing command (e.g. "Bold") on the current selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1077)]
        bool execCommand([In, MarshalAs(UnmanagedType.BStr)] string cmdID, [In] bool showUI, [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);
    }
}
