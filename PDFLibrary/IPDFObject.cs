/*
 * COM view of one split document: its ID, page count and save path, and saving it to disk.
 */
namespace PDFLibrary
{
    using System;
    using System.Runtime.InteropServices;


    [ComVisible(true)]
    [Guid("60813E96-0389-43CD-8858-B467DC5F3274")]
    public interface IPDFObject
    {
        string GetID();
        int GetPageCount();
        string GetFullPath();

        void SaveFile();
        void SaveFileToPath(string sFullPath);
    }
}
