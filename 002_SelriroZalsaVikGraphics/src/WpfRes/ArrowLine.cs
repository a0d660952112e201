/*
 * Draws a line from (X1,Y1) to (X2,Y2) as one PathGeometry. The geometry holds the stroked segment
 * plus an open two-stroke head for each end selected in the ArrowEnds flags. It is rebuilt from
 * the dependency properties every time DefiningGeometry is read.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
namespace Selriro.ZalsaVik.Graphics.WpfRes {
    /// <summary>A straight line shape with optional arrow heads at its ends.</summary>
    public class ArrowLine : Shape {
        /// <summary>
        /// AffectsMeasure makes any change of a coordinate or of ArrowEnds re-run layout, so the
        /// geometry is read again.
        /// </summary>
        public static readonly DependencyProperty X1Property = DependencyProperty.Register("X1", typeof(double), typeof(ArrowLine), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty Y1Property = DependencyProperty.Register("Y1", typeof(double), typeof(ArrowLine), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty X2Property = DependencyProperty.Register("X2", typeof(double), typeof(ArrowLine), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty Y2Property = DependencyProperty.Register("Y2", typeof(double), typeof(ArrowLine), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// With the default End flag, only the (X2,Y2) end gets a head.
        /// </summary>
        public static readonly DependencyProperty ArrowEndsProperty = DependencyProperty.Register("ArrowEnds", typeof(ArrowEnds), typeof(ArrowLine), new FrameworkPropertyMetadata(ArrowEnds.End, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double X1 { get { return (double)GetValue(X1Property); } set { SetValue(X1Property, value); } }
        public double Y1 { get { return (double)GetValue(Y1Property); } set { SetValue(Y1Property, value); } }
        public double X2 { get { return (double)GetValue(X2Property); } set { SetValue(X2Property, value); } }
        public double Y2 { get { return (double)GetValue(Y2Property); } set { SetValue(Y2Property, value); } }
        public ArrowEnds ArrowEnds { get { return (ArrowEnds)GetValue(ArrowEndsProperty); } set { SetValue(ArrowEndsProperty, value); } }

        protected override Geometry DefiningGeometry {
            get {
                Point pt1 = new Point(X1, Y1), pt2 = new Point(X2, Y2);
                PathGeometry loGeo = new PathGeometry();
                PathFigure loFig = new PathFigure { StartPoint = pt1 };
                loFig.Segments.Add(new LineSegment(pt2, true));
                loGeo.Figures.Add(loFig);
                // Arguments are swapped so the Start head's tip sits on pt1 and its strokes point
                // back along the line.
                if ((ArrowEnds & ArrowEnds.Start) == ArrowEnds.Start) loGeo.Figures.Add(Punta(pt2, pt1));
                if ((ArrowEnds & ArrowEnds.End) == ArrowEnds.End) loGeo.Figures.Add(Punta(pt1, pt2));
                return loGeo;
            }
        }

        // Two 12 px strokes at 45 degrees either side of the line, meeting at vioPtFin.
        private static PathFigure Punta(Point vioPtIni, Point vioPtFin) {
            // Unit vector from the tip back toward the other end. A zero-length line leaves v at
            // zero, so both strokes collapse onto the tip.
            Vector v = vioPtIni - vioPtFin;
            if (v.Length > 0) v.Normalize();
            v *= 12;
            Matrix m = new Matrix();
            m.Rotate(45);
            // Example: tip (100,0) from (0,0) gives v=(-12,0); rotated by 45 degrees it starts the
            // stroke near (91.5,-8.5).
            PathFigure loFig = new PathFigure { StartPoint = vioPtFin + v * m };
            loFig.Segments.Add(new LineSegment(vioPtFin, true));
            // From the +45 rotation, -90 leaves the matrix at -45, mirroring the second stroke
            // across the line.
            m.Rotate(-90);
            loFig.Segments.Add(new LineSegment(vioPtFin + v * m, true));
            return loFig;
        }
    }
}
