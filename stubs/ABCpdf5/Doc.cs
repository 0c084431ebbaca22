// Stand-in for ABCpdf 5 (WebSupergoo.ABCpdf5), which no registry serves: its Doc and XSettings with
// only the members that PDFLibrary calls. The work is handed on to served packages: PDFsharp
// reads, builds, draws on and saves the PDF, PdfPig reads the text of a page, and XRendering hands
// a page to Docnet.Core. As in ABCpdf, pages count from 1, rectangles are in points from the
// bottom-left corner, and layer 1 is the top: drawing on a layer above LayerCount goes under what
// the page holds.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using UglyToad.PdfPig.DocumentLayoutAnalysis.Export;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace WebSupergoo.ABCpdf5
{
    public static class XSettings
    {
        // Only kept: the stand-in has no licence of its own to check.
        public static string License { get; set; }
    }

    public class Doc
    {
        private PdfDocument pdf = new PdfDocument();
        private byte[] data;                        // pdf as last saved; null after a change
        private XPdfForm form;                      // data as a form that other Docs draw from
        private UglyToad.PdfPig.PdfDocument text;   // data as PdfPig reads it
        private readonly Dictionary<int, int> layers = new Dictionary<int, int>(); // by page; a read page has 1
        private int page;

        public Doc()
        {
            Rendering = new XRendering(this);
            Encryption = new XEncryption(this);
        }

        public XRect MediaBox { get; } = new XRect { String = "A4" };
        public XRect Rect { get; } = new XRect { String = "A4" };
        public XRendering Rendering { get; }
        public XEncryption Encryption { get; }
        public int Layer { get; set; } = 1;
        public int PageCount { get { return pdf.PageCount; } }
        public int LayerCount { get { int n; return layers.TryGetValue(page, out n) ? n : 1; } }
        internal PdfDocument Pdf { get { return pdf; } }

        // A page's ID is its number.
        public int Page { get { return page; } set { PageNumber = value; } }

        public int PageNumber
        {
            get { return page; }
            set { page = value; MediaBox.String = Box(pdf.Pages[page - 1].MediaBox); }
        }

        public XRect CropBox
        {
            get
            {
                PdfPage p = pdf.Pages[page - 1];
                return new XRect { String = Box(p.HasCropBox ? p.CropBox : p.MediaBox) };
            }
        }

        public void Read(string path)
        {
            Clear();
            Open(File.ReadAllBytes(path));
            if (PageCount > 0) PageNumber = 1;
        }

        public void Save(string path)
        {
            File.WriteAllBytes(path, Data());
        }

        public void Clear()
        {
            Changed();
            pdf = new PdfDocument();
            layers.Clear();
            page = 0;
        }

        // A new page of MediaBox's size, after the last one.
        public int AddPage()
        {
            PdfPage p = pdf.AddPage();
            p.MediaBox = new PdfRectangle(new XPoint(MediaBox.Left, MediaBox.Bottom), new XPoint(MediaBox.Right, MediaBox.Top));
            layers[pdf.PageCount] = 0;
            Changed();
            return pdf.PageCount;
        }

        public string GetText(string type)
        {
            if (text == null) text = UglyToad.PdfPig.PdfDocument.Open(Data());
            UglyToad.PdfPig.Content.Page p = text.GetPage(page);
            if (type != "SVG") return ContentOrderTextExtractor.GetText(p);
            // PdfPig writes the SVG's numbers in the current culture; SVG wants points.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { return new SvgTextExporter().Get(p); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        // Draws page srcPage of src into rect on the current page.
        public void AddImageDoc(Doc src, int srcPage, XRect rect)
        {
            if (src.form == null) src.form = XPdfForm.FromStream(new MemoryStream(src.Data()));
            src.form.PageNumber = srcPage;
            Draw(src.form, rect);
        }

        // Draws the bitmap into Rect on the current page; without transparent its alpha is dropped.
        public void AddImageBitmap(Bitmap bitmap, bool transparent)
        {
            MemoryStream png = new MemoryStream();
            using (Bitmap flat = transparent ? null : bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format24bppRgb))
                (flat ?? bitmap).Save(png, ImageFormat.Png);
            Draw(XImage.FromStream(png), Rect);
        }

        private void Draw(XImage image, XRect rect)
        {
            if (page == 0) PageNumber = AddPage();
            PdfPage p = pdf.Pages[page - 1];
            using (XGraphics g = XGraphics.FromPdfPage(p, Layer > LayerCount ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append))
                g.DrawImage(image, rect.Left, p.Height.Point - rect.Top, rect.Width, rect.Height);
            layers[page] = LayerCount + 1;
            Changed();
        }

        // The PDF as bytes; PDFsharp saves a document only once, so it is opened again from them.
        internal byte[] Data()
        {
            if (data == null)
            {
                MemoryStream saved = new MemoryStream();
                pdf.Save(saved, false);
                Open(saved.ToArray());
            }
            return data;
        }

        private void Open(byte[] bytes)
        {
            data = bytes;
            pdf = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
        }

        private void Changed()
        {
            data = null;
            form = null;
            if (text != null) text.Dispose();
            text = null;
        }

        private static string Box(PdfRectangle r)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", r.X1, r.Y1, r.X2, r.Y2);
        }
    }
}
