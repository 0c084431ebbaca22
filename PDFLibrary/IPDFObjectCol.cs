/*
 * COM view of the split documents in split order, read by zero-based index.
 */
namespace PDFLibrary
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("0718EC93-3FD6-46D3-B6DF-4E9192C926B0")]
    public interface IPDFObjectCol 
    {
        PDFObject Item(int iIndex);

        int ItemCount();
    }
}
