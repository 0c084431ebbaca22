// Stand-in for ABCpdf 5's Doc.Rendering and Doc.Encryption (WebSupergoo.ABCpdf5), as
// PDFLibrary prints with them. GetBitmap hands the current page to Docnet.Core (pdfium) and always
// renders 8-bit RGB on white; ColorSpace and BitsPerChannel are only kept. CanPrintHi is the
// document's own permission, as PDFsharp reads it.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace WebSupergoo.ABCpdf5
{
    public class XRendering
    {
        private readonly Doc doc;

        internal XRendering(Doc doc) { this.doc = doc; }

        public double DotsPerInch { get; set; } = 72;
        public string ColorSpace { get; set; } = "RGB";
        public int BitsPerChannel { get; set; } = 8;

        public Bitmap GetBitmap()
        {
            using (IDocReader reader = DocLib.Instance.GetDocReader(doc.Data(), new PageDimensions(DotsPerInch / 72)))
            using (IPageReader page = reader.GetPageReader(doc.PageNumber - 1))
            {
                byte[] bgra = page.GetImage(new NaiveTransparencyRemover());
                Bitmap bitmap = new Bitmap(page.GetPageWidth(), page.GetPageHeight(), PixelFormat.Format32bppArgb);
                BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                Marshal.Copy(bgra, 0, bits.Scan0, bgra.Length);
                bitmap.UnlockBits(bits);
                return bitmap;
            }
        }
    }

    public class XEncryption
    {
        private readonly Doc doc;

        internal XEncryption(Doc doc) { this.doc = doc; }

        public bool CanPrintHi { get { return doc.Pdf.SecuritySettings.PermitFullQualityPrint; } }
    }
}
