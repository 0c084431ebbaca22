/*
 * Ordered list of split documents, filled by SplitPDF in page order and read over COM by
 * zero-based index or in .NET by enumeration.
 */
namespace PDFLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DAB91C2A-47B7-458E-9B91-A2E21C63D0E7")]
    public class PDFObjectCol : IPDFObjectCol, IEnumerable<PDFObject>	
    {
        List<PDFObject> dItems;

        public PDFObjectCol()
        {
            dItems = new List<PDFObject>();
        }


        public void AddItem(PDFObject newPDFObj)
        {
            dItems.Add(newPDFObj);
        }

        /// <summary>
        /// PrintPDFs shows a print dialog and prints only the first item, and the result is true
        /// whether or not printing went ahead.
        /// </summary>
        public bool Print()
        {
            return PDFLibrary.PrintPDFs(this);
        }

        public IEnumerator<PDFObject> GetEnumerator()
        {
            return dItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return dItems.GetEnumerator();
        }

        [ComVisible(true)]
        public PDFObject Item(int iIndex)
        {
            // An index outside 0..ItemCount()-1 throws.
            return dItems[iIndex];
        }

        [ComVisible(true)]
        public int ItemCount()
        {
            return dItems.Count;
        }

    }
}
