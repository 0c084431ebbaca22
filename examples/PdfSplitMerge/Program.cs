// Example: another program's use of PDFLibrary. It splits a PDF whose pages carry
// DOCID#...#DOCID tags into one PDF per document, then puts page 1 of a background PDF under every
// page of each part.
using System;
using System.IO;

namespace PdfSplitMerge
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: PdfSplitMerge.exe <tagged.pdf> <background.pdf> <output folder>");
                return 2;
            }
            if (!PDFLibrary.PDFLibrary.ContainsIDTag(args[0]))
            {
                Console.Error.WriteLine(args[0] + ": page 1 has no DOCID#...#DOCID tag");
                return 1;
            }
            string folder = Path.GetFullPath(args[2]) + Path.DirectorySeparatorChar;
            string error;
            string[,] parts = PDFLibrary.PDFLibrary.SplitPDFArray(args[0], folder, out error).To2DArray();
            for (int i = 0; i < parts.GetLength(0) && error == ""; i++)
            {
                string merged = folder + "PDF_ID_" + parts[i, 0] + "_achtergrond.PDF";
                error = PDFLibrary.PDFLibrary.Merge(parts[i, 1], args[1], merged);
                Console.WriteLine(parts[i, 0] + ": " + merged + "\n  " + PDFLibrary.PDFLibrary.GetTextOfPage(merged, 1).Replace("\n", "\n  "));
            }
            if (error != "") Console.Error.WriteLine(error);
            return error == "" ? 0 : 1;
        }
    }
}
