/*
 * COM view of saved split results as rows of document ID and file path.
 */
namespace PDFLibrary
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("671B8652-C20E-4805-9F8F-BDEB4F6635CA")]
    public interface ISplitItemsCol
    {
        string[,] To2DArray();
    }
}
