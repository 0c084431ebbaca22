// The jobs of PDFLibrary through its own calls, on PDFs made in code (Pdfs.cs).
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace PDFLibrary.Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets a fresh folder from
    /// Pdfs.Folder(), and Dispose deletes it with everything written into it.
    /// </summary>
    public class PDFLibraryTests : IDisposable
    {
        /// <summary>
        /// Ends in a path separator, since tests append file names to it directly and compare
        /// against Directory.GetFiles.
        /// </summary>
        private readonly string folder = Pdfs.Folder();

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ContainsIDTagLooksForBothMarkersOnPageOne()
        {
            Assert.True(PDFLibrary.ContainsIDTag(Pdfs.Tagged(folder)));
            // The opening marker is on page 1 but the closing one only on page 2, so this file
            // must not count as tagged.
            Assert.False(PDFLibrary.ContainsIDTag(Pdfs.Make(folder + "plain.pdf", false, "DOCID# zonder einde", "#DOCID")));
        }

        [Fact]
        public void SplitPDFWritesOneFilePerDocID()
        {
            // An empty string means success; the files go into the given folder next to the input,
            // each named PDF_ID_ plus its DocID.
            Assert.Equal("", PDFLibrary.SplitPDF(Pdfs.Tagged(folder), folder));

            // Ordinal order puts the upper-case PDF_ID_ names before in.pdf, and the list shows
            // that no other file was written.
            Assert.Equal(new[] { "PDF_ID_A1.PDF", "PDF_ID_B2.PDF", "in.pdf" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            // Pdfs.Pages returns each page's text with the spaces gone; pages 1 and 2 carry A1 and
            // page 3 carries B2.
            Assert.Equal(new[] { "DOCID#A1#DOCIDpagina1", "DOCID#A1#DOCIDpagina2" }, Pdfs.Pages(folder + "PDF_ID_A1.PDF"));
            Assert.Equal(new[] { "DOCID#B2#DOCIDpagina3" }, Pdfs.Pages(folder + "PDF_ID_B2.PDF"));
        }

        [Fact]
        public void SplitPDFArrayMakesTheFolderAndListsEachDocIDWithItsFile()
        {
            // The uit subfolder does not exist yet; SplitPDFArray is expected to create it.
            string output = folder + "uit" + Path.DirectorySeparatorChar;
            string error;

            SplitItemsCol items = PDFLibrary.SplitPDFArray(Pdfs.Tagged(folder), output, out error);

            Assert.Equal("", error);
            string[,] rows = items.To2DArray();
            // One row per document, in page order: the DocID, then the full path of its file.
            Assert.Equal(new[,] { { "A1", output + "PDF_ID_A1.PDF" }, { "B2", output + "PDF_ID_B2.PDF" } }, rows);
            Assert.Equal(2, Pdfs.Pages(rows[0, 1]).Length);
            Assert.Equal(new[] { "DOCID#B2#DOCIDpagina3" }, Pdfs.Pages(rows[1, 1]));
        }

        [Fact]
        public void SplitPDFToObjectsKeepsEachDocumentUntilSaved()
        {
            string error;
            PDFObjectCol docs = PDFLibrary.SplitPDF(Pdfs.Tagged(folder), out error);

            Assert.Equal("", error);
            Assert.Equal(new[] { "A1", "B2" }, docs.Select(d => d.ID));
            Assert.Equal(new[] { 2, 1 }, docs.Select(d => d.GetPageCount()));
            // Splitting into objects writes nothing: only the input is in the folder until a
            // document is saved.
            Assert.Equal(new[] { folder + "in.pdf" }, Directory.GetFiles(folder));

            // Two ways to save: straight to a path, or set the path first and then call SaveFile.
            docs.Item(0).SaveFileToPath(folder + "a.pdf");
            docs.Item(1).SetSavePath(folder + "b.pdf");
            docs.Item(1).SaveFile();
            Assert.Equal(new[] { "DOCID#A1#DOCIDpagina1", "DOCID#A1#DOCIDpagina2" }, Pdfs.Pages(folder + "a.pdf"));
            Assert.Equal(new[] { "DOCID#B2#DOCIDpagina3" }, Pdfs.Pages(folder + "b.pdf"));
        }

        [Fact]
        public void GetFirstPDFObjectTakesThePagesUpToTheFirstNewDocID()
        {
            string error;
            PDFObject first = PDFLibrary.GetFirstPDFObject(Pdfs.Tagged(folder), out error);

            Assert.Equal("", error);
            // The first document stops before page 3, where B2 begins, so it holds two pages;
            // GetFullPath gives the path it was just saved to.
            Assert.Equal("A1", first.GetID());
            first.SaveFileToPath(folder + "first.pdf");
            Assert.Equal(new[] { "DOCID#A1#DOCIDpagina1", "DOCID#A1#DOCIDpagina2" }, Pdfs.Pages(first.GetFullPath()));
        }

        [Fact]
        public void MergeAndMerge20PutPageOneOfTheBackgroundUnderEveryPage()
        {
            string source = Pdfs.Make(folder + "bron.pdf", false, "Brief 1", "Brief 2");
            string background = Pdfs.Make(folder + "achter.pdf", true, "Achtergrond 1", "Achtergrond 2");

            // Both calls return an empty string on success and are expected to give the same
            // pages.
            Assert.Equal("", PDFLibrary.Merge(source, background, folder + "merge.pdf"));
            Assert.Equal("", PDFLibrary.Merge20(source, background, folder + "merge20.pdf"));

            // Only background page 1 appears, under both letter pages; "Achtergrond 2" never shows
            // up.
            foreach (string merged in new[] { "merge.pdf", "merge20.pdf" })
                Assert.Equal(new[] { "Achtergrond1Brief1", "Achtergrond1Brief2" }, Pdfs.Pages(folder + merged));
        }

        [Fact]
        public void GetTextJoinsThePagesAndGetTextOfPageTakesOneByItsNumber()
        {
            string input = Pdfs.Tagged(folder);

            string all = PDFLibrary.GetText(input);
            // Only the order of the pages is checked; the whole text is passed as the message
            // shown when the check fails.
            Assert.True(all.IndexOf("pagina 1") < all.IndexOf("pagina 2") && all.IndexOf("pagina 2") < all.IndexOf("pagina 3"), all);
            // Page numbers start at 1, so 3 is the last page; here the spaces are kept, unlike in
            // Pdfs.Pages.
            Assert.Equal("DOCID#B2#DOCID pagina 3", PDFLibrary.GetTextOfPage(input, 3).Trim());
        }

        [Fact]
        public void PDFTextToFileWritesTheTextAndAnSvgPerPage()
        {
            string input = Pdfs.Make(folder + "brief.pdf", false, "Eerste pagina", "Tweede pagina");

            Assert.Equal("", PDFLibrary.PDFTextToFile(input, folder));

            // The text goes to the input's file name plus .txt in the output folder, and each page
            // to that name plus "pagina", its number and .XML.
            string text = File.ReadAllText(folder + "brief.pdf.txt");
            Assert.Contains("Eerste pagina", text);
            Assert.Contains("Tweede pagina", text);
            XElement svg = XElement.Parse(File.ReadAllText(folder + "brief.pdfpagina2.XML"), LoadOptions.PreserveWhitespace);
            // Together, the SVG's text elements hold exactly the text of page 2.
            Assert.Equal("Tweede pagina", string.Concat(svg.Descendants().Where(e => e.Name.LocalName == "text").Select(e => e.Value)));
            // The check fails if a comma decimal separator from the current culture ends up in an
            // x coordinate.
            Assert.DoesNotContain(svg.Descendants().Attributes("x"), x => x.Value.Contains(","));
            Assert.True(File.Exists(folder + "brief.pdfpagina1.XML"));
        }

        [Fact]
        public void ToA4PDFPutsTheScaledImageAtTheOffsetsFromTheRightAndBottom()
        {
            string image = folder + "logo.png";
            // 1190 by 400 pixels, a 2.975 to 1 ratio that the placed image must keep.
            using (Bitmap logo = new Bitmap(1190, 400))
            {
                using (Graphics g = Graphics.FromImage(logo)) g.Clear(Color.Navy);
                logo.Save(image);
            }
            // 20 and 30 are the offsets from the right and bottom edges and 0.5 is the scale; the
            // PDF is written next to the image with .pdf appended, and its path is returned.
            Assert.Equal(image + ".pdf", PDFLibrary.ToA4PDF(image, 20, 30, 0.5, false));

            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(image + ".pdf"))
            {
                UglyToad.PdfPig.Content.Page page = pdf.GetPage(1);
                // One A4 page, 595 by 842 points.
                Assert.Equal(new[] { 1, 595, 842 }, new[] { pdf.NumberOfPages, (int)page.Width, (int)page.Height });
                var bounds = page.GetImages().Single().BoundingBox;
                // Right edge 595 − 20 = 575, bottom 30; the box is 297.5 by 100 points, the same
                // 2.975 ratio as the bitmap.
                Assert.Equal(new[] { 277.5, 30, 575, 130 }, new[] { bounds.Left, bounds.Bottom, bounds.Right, bounds.Top }.Select(v => Math.Round(v, 1)));
            }
        }

        [Fact]
        public void PrintingSendsEveryPageOfTheFirstDocumentToThePrinter()
        {
            string error;
            PDFObjectCol docs = PDFLibrary.SplitPDF(Pdfs.Tagged(folder), out error);
            PrintDocument print = new PrintDocument();
            // PrintPDFs and PDFObjectCol.Print put a modal print dialog before this, which no test
            // may show: the rest of what PrintPDFs does is done here with PDFLibrary's own handlers.
            Type library = typeof(PDFLibrary);
            BindingFlags own = BindingFlags.Static | BindingFlags.NonPublic;
            // The handlers read the private static fields pdDoc and pcPrintDocs, so both are set
            // before Print.
            library.GetField("pdDoc", own).SetValue(null, print);
            library.GetField("pcPrintDocs", own).SetValue(null, docs);
            // Binds the private static handlers to this PrintDocument's events.
            print.BeginPrint += (PrintEventHandler)Delegate.CreateDelegate(typeof(PrintEventHandler), library.GetMethod("DoBeginPrint", own));
            print.EndPrint += (PrintEventHandler)Delegate.CreateDelegate(typeof(PrintEventHandler), library.GetMethod("DoEndPrint", own));
            print.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), library.GetMethod("DoPrintPage", own));
            print.PrinterSettings.FromPage = 1;
            print.PrinterSettings.MinimumPage = 1;
            // The default printer, a PDF printer (cups-pdf), writes each job as a new file in ~/PDF.
            string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(printed);
            // Files already there are remembered, so that only the file of this job is picked up.
            string[] before = Directory.GetFiles(printed);

            print.Print();

            int[] images = null;
            // Waits up to 60 seconds, checking once a second; the loop tries again while opening
            // fails as the file is still being written, or while Single throws because there is no
            // new file or more than one.
            for (int i = 0; i < 60 && images == null; i++)
            {
                Thread.Sleep(1000);
                try
                {
                    using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(Directory.GetFiles(printed).Except(before).Single()))
                        images = pdf.GetPages().Select(p => p.GetImages().Count()).ToArray();
                }
                catch (Exception) { }
            }
            // The first document, A1, has two pages, and each printed page is expected to hold one
            // image.
            Assert.Equal(new[] { 1, 1 }, images);
        }

        [Fact]
        public void ChosenPagesArePrintedOncePerCopyAndThePrinterIsAskedForOneCopy()
        {
            string error;
            // PreviewPrintController renders pages in memory, so GetPreviewPageInfo counts the
            // printed pages without a printer.
            PrintDocument print = new PrintDocument { PrintController = new PreviewPrintController() };
            // What the print dialog hands on: page 2 of 2, two copies, not collated.
            print.PrinterSettings.PrintRange = PrintRange.SomePages;
            print.PrinterSettings.FromPage = print.PrinterSettings.ToPage = 2;
            print.PrinterSettings.Copies = 2;
            print.PrinterSettings.Collate = false;
            Type library = typeof(PDFLibrary);
            BindingFlags own = BindingFlags.Static | BindingFlags.NonPublic;
            library.GetField("pdDoc", own).SetValue(null, print);
            library.GetField("pcPrintDocs", own).SetValue(null, PDFLibrary.SplitPDF(Pdfs.Tagged(folder), out error));
            // Wires the three Do handlers by event name, the same binding as in the test above.
            foreach (string handler in new[] { "BeginPrint", "EndPrint", "PrintPage" })
                print.GetType().GetEvent(handler).AddEventHandler(print, Delegate.CreateDelegate(print.GetType().GetEvent(handler).EventHandlerType, library.GetMethod("Do" + handler, own)));

            print.Print();

            // The handlers print page 2 twice, giving two pages, and set Copies back to 1 so that
            // the printer doesn't repeat them again.
            Assert.Equal(2, ((PreviewPrintController)print.PrintController).GetPreviewPageInfo().Length);
            Assert.Equal(1, print.PrinterSettings.Copies);

            // An empty collection prints nothing, with or without a document printed before.
            library.GetField("pcPrintDocs", own).SetValue(null, new PDFObjectCol());
            // The first pass keeps dCurrentDoc as the print above left it, and the second sets it
            // to null.
            foreach (object earlier in new[] { library.GetField("dCurrentDoc", own).GetValue(null), null })
            {
                library.GetField("dCurrentDoc", own).SetValue(null, earlier);
                // A fresh controller on each pass, so pages from earlier runs are not counted.
                print.PrintController = new PreviewPrintController();
                print.Print();
                Assert.Empty(((PreviewPrintController)print.PrintController).GetPreviewPageInfo());
            }
        }

        [Fact]
        public void TheComWrappersCallTheirJobs()
        {
            // Calls go through the IPDFLibrary interface on an instance; each wrapper should give
            // what its static job gives.
            IPDFLibrary com = new PDFLibrary();
            string input = Pdfs.Tagged(folder);
            string error;

            Assert.True(com.ContainsIDTagCOM(input));
            Assert.Equal("", com.SplitPDFCOM(input, folder));
            Assert.True(File.Exists(folder + "PDF_ID_B2.PDF"));
            // A separate subfolder keeps this split apart from the files SplitPDFCOM just wrote.
            Assert.Equal(2, com.SplitPDFArrayCOM(input, folder + "array" + Path.DirectorySeparatorChar, out error).To2DArray().GetLength(0));
            Assert.Equal(2, com.SplitPDFToObjects(input, out error).ItemCount());
            Assert.Equal("A1", com.GetFirstPDFDoc(input, out error).GetID());
            // Merges the input with itself as background, only to see the call succeed.
            Assert.Equal("", com.MergePDFS(input, input, folder + "merged.pdf"));
            Assert.Contains("pagina 3", com.GetPDFText(input));
            Assert.Contains("B2", com.GetPDFTextOfPage(input, 3));
        }

        [Fact]
        public void SplitPDFRefusesADocIDThatCannotBeAFileName()
        {
            // A DocID holding ../ would name a file outside the folder; the split must refuse it
            // and write no file.
            string input = Pdfs.Make(folder + "in.pdf", false, "DOCID#../A1#DOCID");

            Assert.Contains("ongeldige tekens", PDFLibrary.SplitPDF(input, folder));
            Assert.Equal(new[] { folder + "in.pdf" }, Directory.GetFiles(folder));
        }

        [Fact]
        public void SplitPDFReportsAMissingFile()
        {
            // The error message names the missing file.
            Assert.Contains("weg.pdf", PDFLibrary.SplitPDF(folder + "weg.pdf", folder));
        }
    }
}
