using System.Drawing;

namespace Interface
{
    /// <summary>
    /// The wizard's artwork. The original images are not part of the source: each one is a blank
    /// placeholder of a plain colour.
    /// </summary>
    internal static class Images
    {
        internal static Image Bar => Blank(Color.SteelBlue);
        internal static Image Top => Blank(Color.White);
        internal static Image TopLogo => Blank(Color.White);
        internal static Image Center => Blank(Color.WhiteSmoke);
        internal static Image Bottom => Blank(Color.Gainsboro);

        private static Image Blank(Color color)
        {
            Bitmap image = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(color);
            return image;
        }
    }
}
