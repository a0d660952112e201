// Stand-in for the Siberix report library: the colours, pens, brushes, fonts, images and points
// that reports and canvases take. They keep only what callers read back.
namespace Siberix.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b) : this(255, r, g, b) { }

        public Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public Color(System.Drawing.Color color) : this(color.A, color.R, color.G, color.B) { }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
    }

    public static class Colors
    {
        public static Color Black => new Color(0, 0, 0);
        public static Color Gray => new Color(128, 128, 128);
        public static Color Lavender => new Color(230, 230, 250);
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }

        public Color Color { get; }
    }

    public class LinearGradientBrush : Brush
    {
        /// <summary>
        /// Both colours and the angle are dropped here, while a gradient brush in the library
        /// paints with them.
        /// </summary>
        public LinearGradientBrush(Color start, Color end, float angle) { }
    }

    public static class Brushes
    {
        public static Brush Black => new SolidColorBrush(Colors.Black);
        public static Brush Red => new SolidColorBrush(new Color(255, 0, 0));
    }

    public class Pen
    {
        public Pen(Color color) { }

        public Pen(System.Drawing.Pen pen) { }
    }

    public static class Pens
    {
        public static Pen Black => new Pen(Colors.Black);
        public static Pen Blue => new Pen(new Color(0, 0, 255));
    }

    public enum FontStyle
    {
        Regular,
        Bold,
        Italic
    }

    public class Font
    {
        /// <summary>
        /// Only the size is kept, for StringWidth, and name and style are dropped, unlike the
        /// library's font.
        /// </summary>
        public Font(string name, float size, FontStyle style = FontStyle.Regular) { Size = size; }

        public float Size { get; }
    }

    public class Image
    {
        public Image(System.Drawing.Image image) { }
    }

    public struct Point
    {
        public Point(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }
        public float Y { get; }
    }

    public enum PaintMode
    {
        Stroke,
        Fill,
        StrokeAndFill
    }
}
