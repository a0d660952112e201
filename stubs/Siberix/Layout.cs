// Stand-in for the Siberix report library: the layout values (sizes, spacings, borders, alignment,
// headings, formats) that report elements take. None of them changes the published text.
using Siberix.Graphics;

namespace Siberix.Report
{
    public enum FileFormat
    {
        PdfFile,
        XpsDocument,
        Pdf = PdfFile,
        PDF = PdfFile
    }

    public enum Alignment
    {
        Left,
        Center,
        FarField
    }

    public class TextAlignment
    {
        public static TextAlignment Left => new TextAlignment();
        public static TextAlignment Center => new TextAlignment { Horizontal = Alignment.Center };
        public static TextAlignment Right => new TextAlignment { Horizontal = Alignment.FarField };

        public Alignment Horizontal { get; set; }
        public Alignment Vertical { get; set; }
    }

    public enum TextHeading
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six
    }

    public enum Layout
    {
        Sequential
    }

    public enum PageNumberAlignment
    {
        Right
    }

    public enum PageOrientation
    {
        Landscape
    }

    public class PageSize
    {
        internal PageSize(float width) { Width = width; }

        public float Width { get; }
    }

    public static class PageSizes
    {
        /// <summary>
        /// 595 is the A4 width in points (210 mm), and the A4 height of 842 points is not kept
        /// here.
        /// </summary>
        public static PageSize A4 => new PageSize(595);
    }

    public class FixedWidth
    {
        /// <summary>
        /// The value is dropped, as in RelativeWidth and FixedHeight, so no element here is sized
        /// by it.
        /// </summary>
        public FixedWidth(float width) { }
    }

    public class RelativeWidth
    {
        public RelativeWidth(float percent) { }
    }

    public class FixedHeight
    {
        public FixedHeight(float height) { }
    }

    public class Spacings
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float All
        {
            set { Left = Top = Right = Bottom = value; }
        }

        public float Vertical
        {
            set { Top = Bottom = value; }
        }
    }

    public class Paddings : Spacings
    {
        public Paddings(float all) { All = all; }
    }

    public class Border
    {
        public Border(Pen pen) { }
    }

    public class Borders
    {
        public Borders(Pen pen, float width = 0) { }

        public Border Top { get; set; }
    }

    public class Background
    {
        public Background(Color color) { Brush = new SolidColorBrush(color); }

        public Brush Brush { get; set; }
    }
}
