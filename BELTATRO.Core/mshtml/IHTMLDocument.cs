using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// COM interop view of the base HTML document interface that IHTMLDocument2 extends. No member
    /// of it is called, so none is declared.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
    public interface IHTMLDocument
    {
    }
}
