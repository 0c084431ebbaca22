// Stand-in for ABCpdf 5's XRect (WebSupergoo.ABCpdf5): a rectangle in points from the bottom-left
// corner, as PDFLibrary uses it. Left and Bottom move it, keeping its size; Right and Top move
// that edge only. String is "left bottom right top", or a page size name ("A4").
using System.Globalization;

namespace WebSupergoo.ABCpdf5
{
    public class XRect
    {
        public double Left { get; set; }
        public double Bottom { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Right { get { return Left + Width; } set { Width = value - Left; } }
        public double Top { get { return Bottom + Height; } set { Height = value - Bottom; } }

        public string String
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", Left, Bottom, Right, Top); }
            set
            {
                string[] s = (value == "A4" ? "0 0 595 842" : value).Split(' ');
                Left = double.Parse(s[0], CultureInfo.InvariantCulture);
                Bottom = double.Parse(s[1], CultureInfo.InvariantCulture);
                Right = double.Parse(s[2], CultureInfo.InvariantCulture);
                Top = double.Parse(s[3], CultureInfo.InvariantCulture);
            }
        }
    }
}
