// Test data for PDFLibrary, made in code: PDFs written with PDFsharp, results read back with PdfPig.
using System;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace PDFLibrary.Tests
{
    internal static class Pdfs
    {
        static Pdfs()
        {
            // PDFsharp finds no fonts of its own here; this one ships inside its package.
            GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        // A new empty folder, ending in a separator as the split calls want.
        internal static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pdflib-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        // One A4 page for each text; a background page is grey with its text on it.
        internal static string Make(string path, bool background, params string[] pages)
        {
            PdfDocument doc = new PdfDocument();
            foreach (string text in pages)
                using (XGraphics g = XGraphics.FromPdfPage(doc.AddPage()))
                {
                    if (background) g.DrawRectangle(XBrushes.LightGray, 0, 0, 595, 842);
                    g.DrawString(text, new XFont("Arial", 12), XBrushes.Black, 50, background ? 300 : 100);
                }
            doc.Save(path);
            return path;
        }

        internal static string Tagged(string folder)
        {
            return Make(folder + "in.pdf", false, "DOCID#A1#DOCID pagina 1", "DOCID#A1#DOCID pagina 2", "DOCID#B2#DOCID pagina 3");
        }

        // The letters of each page in content order, spaces left out; what comes first lies under what follows.
        internal static string[] Pages(string path)
        {
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(path))
                return pdf.GetPages().Select(p => string.Concat(p.Letters.Select(l => l.Value).Where(v => v.Trim() != ""))).ToArray();
        }
    }
}
