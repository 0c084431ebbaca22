/*
 * Holds one split-off document: its ID and the ABCpdf Doc with its pages, as built by the split
 * methods and handed out through PDFObjectCol. The object owns the Doc, and Dispose clears it, so
 * saving, counting or printing must come first. The save path starts unset and is set by
 * SetSavePath or SaveFileToPath, and SaveFile writes to the last one set.
 */
namespace PDFLibrary
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("6455C3C6-10F2-4C02-9F33-12B6D1EC7016")]
    public class PDFObject : IPDFObject, IDisposable
    {
        private String sID;
        private WebSupergoo.ABCpdf5.Doc abcDoc;

        /// <summary>
        /// Null until SetSavePath or SaveFileToPath runs; GetFullPath and SaveFile both read it.
        /// </summary>
        private string sSavePath;
        private bool disposed;

        #region Properties
        public String ID
        {
            get { return this.sID; }
        }

        public WebSupergoo.ABCpdf5.Doc ABCPDFDoc
        {
            get { return abcDoc; }
        }

        public string FullPath
        {
            get { return this.sSavePath; }
        }

        #endregion

        #region constructor
        public PDFObject(string sDocID, WebSupergoo.ABCpdf5.Doc newDoc)
        {
            this.sID = sDocID;
            this.abcDoc = newDoc;
        }

        #endregion

        #region destructor
        /// <summary>
        /// The finalizer does not go into the managed Doc; that Doc may already be
        /// finalized at that point.
        /// </summary>
        ~PDFObject()
        {
            Dispose(false);
        }
        #endregion

        public void SetSavePath(string sPath)
        {
            sSavePath = (sPath);
        }

        private void FreeFile()
        {
            this.abcDoc.Clear();
        }

        [ComVisible(true)]
        public void SaveFile()
        {
            // An existing file at the path is removed before the Doc writes it.
            if (File.Exists(sSavePath)) File.Delete(sSavePath);
            this.abcDoc.Save(sSavePath);
        }

        [ComVisible(true)]
        public void SaveFileToPath(string sFullPath)
        {
            if (File.Exists(sFullPath)) File.Delete(sFullPath);
            // Recorded before saving, so the path is kept even if Save then throws.
            this.sSavePath = (sFullPath);
            this.abcDoc.Save(sFullPath);
        }
   
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose clears the Doc, and the flag makes later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Free up the PDF document.
                if (disposing) FreeFile();
                this.disposed = true;
            }
        }
        #endregion



        [ComVisible(true)]
        public string GetID()
        {
            return this.sID;
        }

        [ComVisible(true)]
        public string GetFullPath()
        {
            return this.sSavePath;
        }

        [ComVisible(true)]
        public int GetPageCount()
        {
            return this.abcDoc.PageCount;
        }

    }
}
