/*
 * Maps each document ID to the file SplitPDFArray saved it to, and hands the pairs to COM callers
 * as a two-column string array.
 */
namespace PDFLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;


    [Guid("9C75549C-F31E-44DC-9DF6-5B64C6C91867")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SplitItemsCol : ISplitItemsCol
    {
        Dictionary<string, string> dItems;
        
        public SplitItemsCol()
        {
            dItems = new Dictionary<string, string>();
        }

        public int ItemCount()
        {
            return dItems.Count;
        }

        public void AddItem(string sItem, string sPath)
        {
            // IDs are dictionary keys, so a repeated or null ID throws, which SplitPDFArray turns
            // into its sError.
            dItems.Add(sItem, sPath);
        }

        [ComVisible(true)]
        public string[,] To2DArray()
        {
            int ix = 0;
            
            // One row per ID, with column 0 the ID and column 1 the path; two saved files give a
            // 2×2 array.
            string[,] sArray = new string[dItems.Count, 2];
            string sPath;

            foreach (string sKeyItem in dItems.Keys)
            {
                sArray[ix, 0] = sKeyItem;
                //TryGetValue returns bool
                if ( dItems.TryGetValue(sKeyItem, out sPath) )
                {
                    sArray[ix, 1] = sPath;
                }
                else
                {
                    sArray[ix, 1] = "";
                }
                ix++;
            }
            return sArray;
        }
    }
}
