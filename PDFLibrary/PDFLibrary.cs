namespace PDFLibrary
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5D5247AD-90DA-4F0C-96A6-FF3D8E6158E5")]
    [ComVisible(true)]
    public class PDFLibrary : IPDFLibrary
    {
        //PrinterFuncTions
        private static PDFObjectCol pcPrintDocs = null;
        private static System.Drawing.Printing.PrintDocument pdDoc = null;

        //Class members
        private static int mPage = 0;
        private static int mPageSaved = 0;
        private static int mCopiesNumber;
        private static short mCopies;
        private static WebSupergoo.ABCpdf5.Doc dCurrentDoc = null; 


        public PDFLibrary()
        {

        }

        /// <summary>
        /// Builds "&lt;folder&gt;PDF_ID_&lt;id&gt;.PDF" by plain concatenation, so the folder must
        /// already end in a path separator.
        /// </summary>
        private static string SplitFilePath(string sOutputPDFFolder, string sDocID)
        {
            // Rejects IDs with characters a file name cannot hold, so tag text cannot change the
            // target name or folder.
            if (sDocID.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                throw new System.IO.InvalidDataException("Document ID bevat ongeldige tekens voor een bestandsnaam: " + sDocID);
            }
            return sOutputPDFFolder + "PDF_ID_" + sDocID + ".PDF";
        }

        /// <summary>
        /// Only page 1 is checked, and it needs both the opening and the closing marker, as in
        /// DOCID#12345#DOCID.
        /// </summary>
        public static bool ContainsIDTag(string sInputPDFFile)
        {
            bool bReturn = false;
            string sText = string.Empty;
            WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
            WebSupergoo.ABCpdf5.Doc sourceDoc = new WebSupergoo.ABCpdf5.Doc();
            sourceDoc.Read(sInputPDFFile);
            if (sourceDoc.PageCount > 0)
            {
                //eerste pagina nodig om te splitsen
                sourceDoc.PageNumber = 1;
                sText = sourceDoc.GetText("Text");
                // Both markers are needed because the split code takes the text between them; with
                // only one, Substring would get a bad length.
                bReturn = ((sText.IndexOf("DOCID#") != -1) && (sText.IndexOf("#DOCID") != -1));
            }
            sourceDoc.Clear();
            return bReturn;
        }

        /// <summary>
        /// Scales the image to the A4 width, applies dScaleFactor, then puts it iWidthOffset from
        /// the right edge and iHeightOffset from the bottom. The PDF is saved beside the image, under
        /// its name plus ".pdf", and that path is returned.
        /// </summary>
        public static string ToA4PDF(string sInput, int iWidthOffset, int iHeightOffset, double dScaleFactor, bool bTransparent)
        {
            double dfactor;
            string sReturn = string.Empty;
            WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
            WebSupergoo.ABCpdf5.Doc printDoc = new WebSupergoo.ABCpdf5.Doc();

            printDoc.MediaBox.String = "A4";

            Bitmap bmp = new Bitmap(sInput);
            // The factor maps image pixels onto A4 points; for a 1190 px wide image on a 595 pt
            // page it is 0.5.
            dfactor = printDoc.MediaBox.Width / bmp.Width;

            printDoc.Rect.Height = bmp.Height * dfactor * dScaleFactor;
            printDoc.Rect.Width = bmp.Width * dfactor * dScaleFactor;
            printDoc.Rect.Bottom = iHeightOffset;
            printDoc.Rect.Top = printDoc.Rect.Bottom + printDoc.Rect.Height;
            // Left is worked out from Right and Width, so the image keeps its right edge at the
            // offset for any scale.
            printDoc.Rect.Left = printDoc.MediaBox.Left + printDoc.MediaBox.Right - printDoc.Rect.Width - iWidthOffset;
            printDoc.Rect.Right = printDoc.MediaBox.Right - iWidthOffset;
            printDoc.AddImageBitmap(bmp, bTransparent);
            bmp.Dispose();
            sReturn = sInput + ".pdf";
            printDoc.Save(sReturn);
            printDoc.Clear();
            return sReturn;
        }

        /// <summary>
        /// Appends rather than overwrites, so running it twice on the same input doubles the text
        /// file content.
        /// </summary>
        public static string PDFTextToFile(string sInputPDF, string sOutfolder)
        {
            string sReturn = string.Empty;
            try
            {
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc sourceDoc = new WebSupergoo.ABCpdf5.Doc();
                sourceDoc.Read(sInputPDF);
                for (int i = 1; i <= sourceDoc.PageCount; i++)
                {
                    sourceDoc.PageNumber = i;
                    System.IO.File.AppendAllText(sOutfolder + new System.IO.FileInfo(sInputPDF).Name + ".txt", sourceDoc.GetText("Text"));
                    // One SVG text dump per page, named by page number, beside the combined .txt
                    // file.
                    System.IO.File.AppendAllText(sOutfolder + new System.IO.FileInfo(sInputPDF).Name + "pagina" + Convert.ToString(i) + ".XML", sourceDoc.GetText("SVG"));
                }
            }
            catch (Exception ex)
            {
                sReturn += ex.Message;
            }
            return sReturn;
        }

        /// <summary>
        /// Starts a new output file whenever the tag text changes from one page to the next, so
        /// pages of one document must be consecutive.
        /// </summary>
        public static string SplitPDF(string sInputPDFFile, string sOutputPDFFolder)
        {
            string sDocID;
            string sPageDocID;
            string sPageText;
            int istartpos;
            int iendpostag;
            string sReturn = string.Empty;

            try
            {
                sDocID = string.Empty;
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc sourceDoc = new WebSupergoo.ABCpdf5.Doc();
                sourceDoc.Read(sInputPDFFile);
                WebSupergoo.ABCpdf5.Doc WriteDoc = new WebSupergoo.ABCpdf5.Doc();

                // Only the current page after Read is checked for the marker before splitting.
                if (sourceDoc.GetText("Text").IndexOf("DOCID#") == -1)
                {
                    sReturn = "PDF kan niet gesplitst worden omdat de bijbehorende layout hier waarschijnlijk niet op ingericht is.";
                }
                else
                {
                    for (int i = 1; i <= sourceDoc.PageCount; i++)
                    {
                        sourceDoc.PageNumber = i;
                        sPageText = sourceDoc.GetText("Text");
                        // Six is the length of "DOCID#", so the ID starts right after the opening
                        // marker; every page must carry both markers, or Substring throws and the
                        // catch returns the message.
                        istartpos = sPageText.IndexOf("DOCID#") + 6;
                        iendpostag = sPageText.IndexOf("#DOCID");
                        sPageDocID = sPageText.Substring(istartpos, iendpostag - istartpos);
                        // A change of ID closes the running document; the first page always
                        // differs from the empty start ID, and an empty WriteDoc is never saved.
                        if (!sPageDocID.Equals(sDocID))
                        {
                            if (WriteDoc.PageCount > 0)
                            {
                                WriteDoc.Save(SplitFilePath(sOutputPDFFolder, sDocID));
                            }
                            WriteDoc = new WebSupergoo.ABCpdf5.Doc();
                        }
                        WriteDoc.Page = WriteDoc.AddPage();
                        // Each source page is drawn onto a fresh page using the source media box,
                        // so page size follows the input.
                        WriteDoc.AddImageDoc(sourceDoc, i, sourceDoc.MediaBox);
                        sDocID = sPageDocID;
                    }
                    // The last document has no following ID change, so it is written after the
                    // loop.
                    if (WriteDoc.PageCount > 0)
                    {
                        WriteDoc.Save(SplitFilePath(sOutputPDFFolder, sDocID));
                    }
                }
            }
            catch (Exception ex)
            {
                sReturn += ex.Message;
            }
            return sReturn;
        }

        /// <summary>
        /// Same split as SplitPDF, but it creates the folder and returns each ID with its file
        /// path.
        /// </summary>
        public static SplitItemsCol SplitPDFArray(string sInputPDFFile, string sOutputPDFFolder, out string sError)
        {
            string sDocID;
            string sPageDocID;
            string sPageText;
            int istartpos;
            int iendpostag;
            SplitItemsCol oDocs = new SplitItemsCol();

            sError = string.Empty;

            try
            {
                sDocID = string.Empty;
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc sourceDoc = new WebSupergoo.ABCpdf5.Doc();
                sourceDoc.Read(sInputPDFFile);
                WebSupergoo.ABCpdf5.Doc WriteDoc = new WebSupergoo.ABCpdf5.Doc();

                if (sourceDoc.GetText("Text").IndexOf("DOCID#") == -1)
                {
                    sError = "PDF kan niet gesplitst worden omdat de bijbehorende layout hier waarschijnlijk niet op ingericht is.";
                }
                else
                {
                    if (!System.IO.Directory.Exists(sOutputPDFFolder))
                        System.IO.Directory.CreateDirectory(sOutputPDFFolder);

                    for (int i = 1; i <= sourceDoc.PageCount; i++)
                    {
                        sourceDoc.PageNumber = i;
                        sPageText = sourceDoc.GetText("Text");
                        // Six is the length of "DOCID#", as in the other split methods.
                        istartpos = sPageText.IndexOf("DOCID#") + 6;
                        iendpostag = sPageText.IndexOf("#DOCID");
                        sPageDocID = sPageText.Substring(istartpos, iendpostag - istartpos);
                        if (!sPageDocID.Equals(sDocID))
                        {
                            if (WriteDoc.PageCount > 0)
                            {
                                WriteDoc.Save(SplitFilePath(sOutputPDFFolder, sDocID));
                                // The output is cleared once saved, so only the path is kept in
                                // the result.
                                WriteDoc.Clear();
                                // SplitItemsCol keys on the ID, so the same ID showing up again in
                                // a later, separate page run throws and ends the split by way of
                                // the catch.
                                oDocs.AddItem(sDocID, SplitFilePath(sOutputPDFFolder, sDocID));
                            }
                            WriteDoc = new WebSupergoo.ABCpdf5.Doc();
                        }
                        WriteDoc.Page = WriteDoc.AddPage();
                        WriteDoc.AddImageDoc(sourceDoc, i, sourceDoc.MediaBox);
                        sDocID = sPageDocID;
                    }
                    if (WriteDoc.PageCount > 0)
                    {
                        WriteDoc.Save(SplitFilePath(sOutputPDFFolder, sDocID));
                        WriteDoc.Clear();
                        oDocs.AddItem(sDocID, SplitFilePath(sOutputPDFFolder, sDocID));
                    }
                }
                sourceDoc.Clear();
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            return oDocs;
        }

        /// <summary>
        /// Same page grouping as SplitPDF, but each document stays in memory as a PDFObject and
        /// nothing is written to disk.
        /// </summary>
        public static PDFObjectCol SplitPDF(string sInputPDFFile, out string sError)
        {
            string sDocID;
            string sPageDocID;
            string sPageText;
            int istartpos;
            int iendpostag;
            PDFObjectCol oDocs = new PDFObjectCol();
            sError = string.Empty;

            try
            {
                sDocID = string.Empty;
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc sourceDoc = new WebSupergoo.ABCpdf5.Doc();
                sourceDoc.Read(sInputPDFFile);
                WebSupergoo.ABCpdf5.Doc WriteDoc = new WebSupergoo.ABCpdf5.Doc();

                if (sourceDoc.GetText("Text").IndexOf("DOCID#") == -1)
                {
                    sError = "PDF kan niet gesplitst worden omdat de bijbehorende layout hier waarschijnlijk niet op ingericht is.";
                }
                else
                {
                    for (int i = 1; i <= sourceDoc.PageCount; i++)
                    {
                        sourceDoc.PageNumber = i;
                        sPageText = sourceDoc.GetText("Text");
                        istartpos = sPageText.IndexOf("DOCID#") + 6;
                        iendpostag = sPageText.IndexOf("#DOCID");
                        sPageDocID = sPageText.Substring(istartpos, iendpostag - istartpos);

                        if (!sPageDocID.Equals(sDocID))
                        {
                            if (WriteDoc.PageCount > 0)
                            {
                                //Save to object
                                oDocs.AddItem(new PDFObject(sDocID, WriteDoc));
                            }
                            WriteDoc = new WebSupergoo.ABCpdf5.Doc();
                        }
                        WriteDoc.Page = WriteDoc.AddPage();
                        WriteDoc.AddImageDoc(sourceDoc, i, sourceDoc.MediaBox);
                        sDocID = sPageDocID;
                    }
                    if (WriteDoc.PageCount > 0)
                    {
                        //Save to Object
                        oDocs.AddItem(new PDFObject(sDocID, WriteDoc));
                    }
                }
                sourceDoc.Clear();
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            return oDocs;
        }

        /// <summary>
        /// Collects the pages up to the first change of ID and returns them; it returns null if the
        /// marker is missing or an error happens.
        /// </summary>
        public static PDFObject GetFirstPDFObject(string sInputPDFFile, out string sError )
        {
            string sDocID;
            string sPageDocID;
            string sPageText;
            int istartpos;
            int iendpostag;
            bool bFound = false;
            PDFObject oReturnObj = null;
            sError = string.Empty;

            int i = 1;
            
            try
            {
                sDocID = string.Empty;
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc sourceDoc = new WebSupergoo.ABCpdf5.Doc();
                sourceDoc.Read(sInputPDFFile);
                WebSupergoo.ABCpdf5.Doc WriteDoc = new WebSupergoo.ABCpdf5.Doc();

                if (sourceDoc.GetText("Text").IndexOf("DOCID#") == -1)
                {
                    sError = "PDF kan niet gesplitst worden omdat de bijbehorende layout hier waarschijnlijk niet op ingericht is.";
                }
                else
                {
                    while ( (i <= sourceDoc.PageCount) && !bFound)
                    {
                        sourceDoc.PageNumber = i;
                        sPageText = sourceDoc.GetText("Text");
                        istartpos = sPageText.IndexOf("DOCID#") + 6;
                        iendpostag = sPageText.IndexOf("#DOCID");
                        sPageDocID = sPageText.Substring(istartpos, iendpostag - istartpos);
                        // An empty sDocID means no page has been taken yet, so the first page can
                        // never end the search.
                        bFound = ((sPageDocID != sDocID) && sDocID != string.Empty);
                        if (!bFound)
                        {
                            WriteDoc.Page = WriteDoc.AddPage();
                            WriteDoc.AddImageDoc(sourceDoc, i, sourceDoc.MediaBox);
                            sDocID = sPageDocID;
                        }
                        i++;
                    }
                    if (WriteDoc.PageCount > 0)
                    {
                        oReturnObj = new PDFObject(sDocID, WriteDoc);
                    }
                }
                sourceDoc.Clear();
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            return oReturnObj;
        }



        /// <summary>
        /// Adds page 1 of the background PDF as a new layer on every source page and saves the
        /// result as a separate file.
        /// </summary>
        public static string Merge(string sPDFSource, string sBackgroundPDF, string sOutputPDF)
        {
            string sReturn = string.Empty;
            try
            {
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc BackgroundDoc = new WebSupergoo.ABCpdf5.Doc();
                WebSupergoo.ABCpdf5.Doc PrintDoc = new WebSupergoo.ABCpdf5.Doc();
                WebSupergoo.ABCpdf5.Doc DataPrintDoc = new WebSupergoo.ABCpdf5.Doc();

                PrintDoc.Read(sPDFSource);
                BackgroundDoc.Read(sBackgroundPDF);
                for (int i = 1; i <= PrintDoc.PageCount; i++)
                {
                    PrintDoc.PageNumber = i;
                    // Taking the next layer number above LayerCount gives each page its own new
                    // layer for the background.
                    PrintDoc.Layer = PrintDoc.LayerCount + 1;
                    PrintDoc.AddImageDoc(BackgroundDoc, 1, BackgroundDoc.MediaBox);
                }
                PrintDoc.Save(sOutputPDF);
                PrintDoc.Clear();
            }
            catch (Exception ex)
            {
                sReturn += ex.Message;
            }
            return sReturn;
        }

        public static string Merge20(string sPDFSource, string sBackgroundPDF, string sOutputPDF)
        {
            string sReturn = string.Empty;
            try
            {
                WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
                WebSupergoo.ABCpdf5.Doc BackgroundDoc = new WebSupergoo.ABCpdf5.Doc();
                WebSupergoo.ABCpdf5.Doc PrintDoc = new WebSupergoo.ABCpdf5.Doc();
                WebSupergoo.ABCpdf5.Doc DataPrintDoc = new WebSupergoo.ABCpdf5.Doc();

                PrintDoc.Read(sPDFSource);
                BackgroundDoc.Read(sBackgroundPDF);
                for (int i = 1; i <= PrintDoc.PageCount; i++)
                {
                    PrintDoc.PageNumber = i;
                    PrintDoc.Layer = PrintDoc.LayerCount + 1;
                    PrintDoc.AddImageDoc(BackgroundDoc, 1, BackgroundDoc.MediaBox);
                }
                PrintDoc.Save(sOutputPDF);
                PrintDoc.Clear();
            }
            catch (Exception ex)
            {
                sReturn += ex.Message;
            }
            return sReturn;
        }

        /// <summary>
        /// Page texts are joined with no separator between them.
        /// </summary>
        public static string GetText(string sPDFSource)
        {
            string sReturn = string.Empty;
            WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
            WebSupergoo.ABCpdf5.Doc docTemp = new WebSupergoo.ABCpdf5.Doc();
            docTemp.Read(sPDFSource);
            for (int i = 1; i <= docTemp.PageCount; i++)
            {
                docTemp.PageNumber = i;
                sReturn += docTemp.GetText("Text");
            }
            return sReturn;
        }

        public static string GetTextOfPage(string sPDFSource, int iPage)
        {
            string sReturn = string.Empty;
            WebSupergoo.ABCpdf5.XSettings.License = "YOUR-ABCPDF-LICENSE-KEY";
            WebSupergoo.ABCpdf5.Doc docTemp = new WebSupergoo.ABCpdf5.Doc();
            docTemp.Read(sPDFSource);
            // iPage is one-based, in line with the ABCpdf page numbering used elsewhere.
            docTemp.PageNumber = iPage;
            sReturn += docTemp.GetText("Text");
            return sReturn;
        }

        /// <summary>
        /// Print state is kept in static fields, so two print jobs at once would overwrite each
        /// other's state.
        /// </summary>
        public static bool PrintPDFs(PDFObjectCol oPDFs)
        {
            bool bReturn = true;

            System.Windows.Forms.PrintDialog printDlg = new System.Windows.Forms.PrintDialog();
            pdDoc = new System.Drawing.Printing.PrintDocument();
            pcPrintDocs = oPDFs;

            pdDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(DoBeginPrint);
            pdDoc.EndPrint += new System.Drawing.Printing.PrintEventHandler(DoEndPrint);
            pdDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(DoPrintPage);

            printDlg.UseEXDialog = true;
            printDlg.Document = pdDoc;
            // Page numbers in the dialog are one-based and run over the pages of the current
            // document.
            pdDoc.PrinterSettings.FromPage = 1;
            pdDoc.PrinterSettings.MinimumPage = 1;
            // The dialog refuses a range that ends before it starts: it offers the first document's pages.
            pdDoc.PrinterSettings.ToPage = oPDFs.ItemCount() > 0 ? oPDFs.Item(0).GetPageCount() : 1;
            printDlg.AllowSomePages = true;
            if (printDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pdDoc.Print();
            }
            return bReturn;
        }

        /// <summary>
        /// Only the first document of the collection is printed; an empty collection cancels the
        /// print, so no earlier document is printed again.
        /// </summary>
        private static void DoBeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (pcPrintDocs.ItemCount() > 0)
            {
                dCurrentDoc = pcPrintDocs.Item(0).ABCPDFDoc;
            }
            else
            {
                e.Cancel = true;
                return;
            }
            // Unless some pages were chosen, every page is printed: each copy runs from FromPage to ToPage.
            if (pdDoc.PrinterSettings.PrintRange != System.Drawing.Printing.PrintRange.SomePages) { pdDoc.PrinterSettings.FromPage = 1; pdDoc.PrinterSettings.ToPage = dCurrentDoc.PageCount; }
            mPage = pdDoc.PrinterSettings.FromPage;
            // The page number is saved here so EndPrint can set the document back to it after
            // printing.
            mPageSaved = dCurrentDoc.PageNumber;
            mCopiesNumber = 1;
            // DoPrintPage repeats the pages for each copy, so the printer itself is asked for one.
            mCopies = pdDoc.PrinterSettings.Copies;
            pdDoc.PrinterSettings.Copies = 1;
        }

        private static void DoEndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // A print cancelled at its start has changed no document, and may have none.
            if (e.Cancel) return;
            dCurrentDoc.PageNumber = mPageSaved;
            dCurrentDoc.Rect.String = dCurrentDoc.CropBox.String;
        }


        /// <summary>
        /// Handles one sheet per call; mPage is the next page to print and mCopiesNumber counts the
        /// copies already done.
        /// </summary>
        private static void DoPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Start by determining which page needs to be printed. Each time we print a page 
            // we increment mPage, so mPage tells us which page to print next, and we adjust mCopiesNumber 
            // accordingly (ie set it back to 1).

            // We need to determine two things: 
            // (1) What page number should we print?
            // (2) should we expect to print more pages after this one?

            // When Collated=True we simply count through the pages in turn. 
            // e.g. print 1,2,3 then back to 1,2,3

            // When Collated=False we have to print each page multiple times. 
            // e.g. print 1,1,2,2,3,3.

            if (!pdDoc.PrinterSettings.Collate)
            {
                dCurrentDoc.PageNumber = mPage;
                // Uncollated printing repeats a page until Copies is reached, then moves on; with
                // 2 copies the order is 1,1,2,2.
                if (mCopiesNumber++ >= mCopies)
                {
                    mPage++;
                    mCopiesNumber = 1;
                }
                e.HasMorePages = (mPage <= pdDoc.PrinterSettings.ToPage);
            }
            else
            {
                dCurrentDoc.PageNumber = mPage++;
                e.HasMorePages = (mPage <= pdDoc.PrinterSettings.ToPage);
                // Collated printing goes back to FromPage after ToPage for each remaining copy,
                // giving 1,2,1,2.
                if (!e.HasMorePages && (mCopiesNumber < mCopies))
                {
                    mCopiesNumber++;
                    mPage = pdDoc.PrinterSettings.FromPage;
                    e.HasMorePages = (mPage <= pdDoc.PrinterSettings.ToPage);
                }
            }

            Graphics graph = e.Graphics;

            // Check that the document has at least one page and a current page. 
            // If not, give up. 
            if (dCurrentDoc.PageCount == 0) return;
            if (dCurrentDoc.Page == 0) return;

            // Calculate the horizontal and vertical size of the PDF page 
            // in hundredths of an inch. These are used to determine whether we should print in 
            // landscape or in portrait mode. 
            double pdfWidthHundredths = dCurrentDoc.CropBox.Width / 72.0 * 100.0;
            double pdfHeightHundredths = dCurrentDoc.CropBox.Height / 72.0 * 100.0;

            // Get the page size of the paper 
            double paperWidth = e.PageBounds.Width;
            double paperHeight = e.PageBounds.Height;
            double hardMarginX = e.PageSettings.HardMarginX;
            double hardMarginY = e.PageSettings.HardMarginY;

            // Calculate the space available for printing, within the hard 
            // margins imposed by the printer 
            double widthAvailable = paperWidth - hardMarginX * 2d;
            double heightAvailable = paperHeight - hardMarginY * 2d;

            // Decide whether to print in landscape or portrait mode. 
            // There are four basic cases, and we need to do two different things 
            // 1. If the page and the printer are both portrait or landscape, then 
            //    we don't need to do anything. 
            // 2. If the page and printer simply don't agree, then we can print the 
            //    page *across* the longer side of the paper. 
            //    (e.g. a wide page onto a tall sheet we print the long way around) 
            // 3. If the page is square but the printer is not square, the the 
            //    decision is arbitrary - we print the long way around. 
            // 4. Interestingly, if both the page and printer are square, then there 
            //    is no decision to make.

            int ptrRotation = 0;
            // Rotate only when both the page and the paper are non-square and their orientations
            // disagree.
            if ((pdfWidthHundredths != pdfHeightHundredths) &&
                (widthAvailable != heightAvailable) &&
                ((pdfWidthHundredths > pdfHeightHundredths) !=
                (widthAvailable > heightAvailable)))
            {
                double save;

                save = paperWidth; paperWidth = paperHeight; paperHeight = save;
                save = hardMarginX; hardMarginX = hardMarginY; hardMarginY = save;
                save = widthAvailable; widthAvailable = heightAvailable; heightAvailable = save;

                if (ptrRotation <= -180) ptrRotation += 360;
                else if (ptrRotation > 180) ptrRotation -= 360;

                // ptrRotation starts at 0 here, so this branch always ends at -90.
                ptrRotation = ptrRotation > 0 ? 90 : -90;
            }
            else if (ptrRotation == 180 || ptrRotation == -180)
            {
                // Retain the original rotation.
            }
            else
            {
                ptrRotation = 0;
            }

            // Work out the actual size that we will print. If the 
            // PDF is too wide (or tall) then we need to shrink the area 
            // in which we print. 
            if (pdfWidthHundredths > widthAvailable || pdfHeightHundredths > heightAvailable)
            {
                double horizRatio = widthAvailable / pdfWidthHundredths;
                double vertRatio = heightAvailable / pdfHeightHundredths;
                // The smaller ratio keeps the aspect ratio and makes both sides fit inside the
                // printable area.
                double useThisRatio = Math.Min(horizRatio, vertRatio);
                pdfWidthHundredths *= useThisRatio;
                pdfHeightHundredths *= useThisRatio;
            }

            // Work out where we are going to print. The page is centred 
            // on the paper; when really printing, the printer's hard 
            // margins are taken off the position. 
            double printArea_LeftHundredths = (paperWidth - pdfWidthHundredths) / 2.0;
            double printArea_TopHundredths = (paperHeight - pdfHeightHundredths) / 2.0;
            // In preview the graphics origin is the paper corner, but on a printer it is the
            // hard-margin corner, so the margins are taken off only when really printing.
            if (!pdDoc.PrintController.IsPreview)
            {
                printArea_LeftHundredths -= hardMarginX;
                printArea_TopHundredths -= hardMarginY;
            }

            // Save away the dpi of the renderer so it can be restored 
            // after printing.
            double oldRenderDPI = dCurrentDoc.Rendering.DotsPerInch;

            // To actually print, we first create a Rectangle in 
            // 1/100 of an inch, which will tell the library where we want to print. 
            RectangleF printArea = new RectangleF((float)printArea_LeftHundredths,
                (float)printArea_TopHundredths, (float)pdfWidthHundredths, (float)pdfHeightHundredths);

            // The dpi we use here simply determines the quality of the printout. 
            // Higher dpi will give higher quality at the expense of much larger print 
            // jobs, and if the dpi is too high then the bitmap image will not 
            // be able to be allocated and rendering will fail. Some experimentation 
            // may be necessary. 
            int dpiResolution = e.PageSettings.PrinterResolution.X / (e.PageSettings.Color ? 4 : 1);
            if (dpiResolution <= 0) dpiResolution = 72;

            // Reset the drawing rectangle to the crop box.
            dCurrentDoc.Rect.String = dCurrentDoc.CropBox.String;

            Matrix oldTransform = null;

            if (ptrRotation != 0)
            {
                oldTransform = graph.Transform;
                switch (ptrRotation)
                {
                    case 90:
                        // After a 90 degree turn, the origin moves to the right edge of the print
                        // area so the rotated page lands inside it.
                        graph.TranslateTransform(printArea.X + printArea.Height,
                            printArea.Y);
                        break;

                    case -90:
                        graph.TranslateTransform(printArea.X, printArea.Y + printArea.Width);
                        break;

                    case 180:
                    case -180:
                        graph.TranslateTransform(printArea.X + printArea.Width,
                            printArea.Y + printArea.Height);
                        break;
                }

                graph.RotateTransform((float)ptrRotation);
                // This moves printArea's corner to the origin before rotating, so drawing at
                // printArea goes to the shifted spot.
                graph.TranslateTransform(-printArea.X, -printArea.Y);
            }

            graph.SetClip(printArea);

            // When high resolution printing is not allowed, the page is sent as a 72 dpi bitmap
            // instead of one at the printer's resolution.
            if (dCurrentDoc.Encryption.CanPrintHi == false)
            {
                // If the document may not be printed at high resolution, 
                // render it as a 72 dpi bitmap.
                dCurrentDoc.Rendering.DotsPerInch = 72;
                using (Image image = dCurrentDoc.Rendering.GetBitmap())
                {
                    graph.DrawImage(image, printArea);
                }
            }
            else
            {
                // Otherwise a bitmap at the printer's resolution: mono's libgdiplus can neither
                // make nor play the metafile (EMF) that Windows used here.
                dCurrentDoc.Rendering.DotsPerInch = dpiResolution;
                dCurrentDoc.Rendering.ColorSpace = "RGB";
                dCurrentDoc.Rendering.BitsPerChannel = 8;
                using (Image image = dCurrentDoc.Rendering.GetBitmap())
                {
                    graph.DrawImage(image, printArea);
                }
            }

            // The transform is restored so that the next page does not pile up rotations.
            if (ptrRotation != 0) graph.Transform = oldTransform;

            dCurrentDoc.Rendering.DotsPerInch = oldRenderDPI;
        }

        [ComVisible(true)]
        public bool ContainsIDTagCOM(string sInputPDFFile)
        {
            return ContainsIDTag(sInputPDFFile);
        }

        [ComVisible(true)]
        public string SplitPDFCOM(string sInputPDFFile, string sOutputPDFFolder)
        {
            return SplitPDF(sInputPDFFile, sOutputPDFFolder);
        }

        [ComVisible(true)]
        public SplitItemsCol SplitPDFArrayCOM(string sInputPDFFile, string sOutputPDFFolder, out string sError)
        {
            return SplitPDFArray(sInputPDFFile, sOutputPDFFolder, out sError);
        }

        [ComVisible(true)]
        public PDFObjectCol SplitPDFToObjects(string sInputPDFFile, out string sError)
        {
            return SplitPDF(sInputPDFFile, out sError);
        }

        [ComVisible(true)]
        public PDFObject GetFirstPDFDoc(string sInputPDFFile, out string sError)
        {
            return GetFirstPDFObject(sInputPDFFile, out sError);
        }

        [ComVisible(true)]
        public string MergePDFS(string sPDFSource, string sBackgroundPDF, string sOutputPDF)
        {
            return Merge(sPDFSource, sBackgroundPDF, sOutputPDF);
        }


        [ComVisible(true)]
        public string GetPDFText(string sPDFSource)
        {
            return GetText(sPDFSource);
        }

        [ComVisible(true)]
        public string GetPDFTextOfPage(string sPDFSource, int iPage)
        {
            return GetTextOfPage(sPDFSource, iPage);
        }
    }
}
