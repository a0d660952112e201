/*
 * Draws a triangle to four kinds of output and converts WPF drawing values into forms those
 * outputs accept. CyladorShape declares the render targets and the hit tests: a WPF
 * DrawingContext, GDI+ Graphics, a Siberix report canvas and an SVG XmlWriter. It also holds
 * static helpers that turn WPF colors, points, rectangles, pens, brushes and fonts into GDI+,
 * Siberix and SVG equivalents. DrTriangle keeps three vertices, a pen and a brush, and builds a
 * closed path in its constructor. Each Render overload converts the brush and pen through the
 * matching helper, filling first and outlining second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    /// <summary>
    /// A triangle from three vertices with an optional brush and pen; a null brush means no fill
    /// and a null pen means no outline.
    /// </summary>
    public class DrTriangle : CyladorShape
    {
        /// <summary>
        /// Optional; when set, its SVG class and id become attributes of the polygon element, and
        /// an empty class or id leaves that attribute out.
        /// </summary>
        public override ICyladorDVTag ioTag { get; set; }
        /// <summary>
        /// Vertices in drawing order; public, and read directly by the hit tests and the SVG
        /// output.
        /// </summary>
        public Point ioPoint1, ioPoint2, ioPoint3;
        public Brush ioBrush = null;
        public Pen ioPen = null;
        /// <summary>
        /// Built only in the constructor from the three vertices. The WPF, GDI+ and canvas renders
        /// read this path, while the hit tests and SVG output read the point fields, so changing
        /// those fields after construction affects only the latter.
        /// </summary>
        private PathGeometry mioPathGeometry = null;

        public DrTriangle(Point vioPoint1, Point vioPoint2, Point vioPoint3, Pen vioPen, Brush vioBrush)
            : base()
        {

            ioPoint1 = vioPoint1;
            ioPoint2 = vioPoint2;
            ioPoint3 = vioPoint3;

            ioBrush = vioBrush;
            ioPen = vioPen;

            // Starts at the first vertex and adds lines to the second and third. Closing the
            // figure joins the third vertex back to the first, so one figure holds the whole
            // triangle.
            mioPathGeometry = new PathGeometry();
            PathFigure lw_outerFigure = new PathFigure();
            lw_outerFigure.StartPoint = ioPoint1;

            lw_outerFigure.Segments.Add(new LineSegment(ioPoint2, true));
            lw_outerFigure.Segments.Add(new LineSegment(ioPoint3, true));
            lw_outerFigure.IsClosed = true;
            mioPathGeometry.Figures.Add(lw_outerFigure);
        }
        public override void Render(DrawingContext vioCtx)
        {
            // DrawGeometry accepts a null brush or pen and skips that part, so this overload needs
            // no null checks.
            vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);
        }
        public override void Render(System.Drawing.Graphics vioG)
        {
            // Rebuilds the vertex list from the path: its start point plus the end point of each
            // line segment, giving the three vertices in order as GDI+ float points.
            List<System.Drawing.PointF> llst_Points = new List<System.Drawing.PointF>();
            PathFigure ple_Figura = mioPathGeometry.Figures[0];
            llst_Points.Add(CyladorShape.GetGDIPointDeWpfPoint(ple_Figura.StartPoint));
            foreach (PathSegment lps_Segmento in ple_Figura.Segments)
            {
                LineSegment lls_Linea = lps_Segmento as LineSegment;
                llst_Points.Add(CyladorShape.GetGDIPointDeWpfPoint(lls_Linea.Point));
            }
            if (ioBrush != null)
            {
                // The vertices' bounding box is passed to the brush conversion. For vertices
                // (0,0), (4,1) and (2,3) it is x 0, y 0, width 4 and height 3.
                double minX = double.MaxValue;
                double maxX = double.MinValue;
                double minY = double.MaxValue;
                double maxY = double.MinValue;
                if (ioPoint1.X < minX) minX = ioPoint1.X;
                if (ioPoint1.X > maxX) maxX = ioPoint1.X;
                if (ioPoint2.X < minX) minX = ioPoint2.X;
                if (ioPoint2.X > maxX) maxX = ioPoint2.X;
                if (ioPoint3.X < minX) minX = ioPoint3.X;
                if (ioPoint3.X > maxX) maxX = ioPoint3.X;
                if (ioPoint1.Y < minY) minY = ioPoint1.Y;
                if (ioPoint1.Y > maxY) maxY = ioPoint1.Y;
                if (ioPoint2.Y < minY) minY = ioPoint2.Y;
                if (ioPoint2.Y > maxY) maxY = ioPoint2.Y;
                if (ioPoint3.Y < minY) minY = ioPoint3.Y;
                if (ioPoint3.Y > maxY) maxY = ioPoint3.Y;
                System.Drawing.RectangleF lioRec = new System.Drawing.RectangleF(Convert.ToSingle(minX), Convert.ToSingle(minY), Convert.ToSingle(maxX - minX), Convert.ToSingle(maxY - minY));

                // The conversion returns null for brush types other than solid and linear
                // gradient, and then no fill is drawn. The GDI+ brush is created on each call and
                // disposed here after filling.
                System.Drawing.Brush liobrush = CyladorShape.GetGDIBrushDeWpfBrush(ioBrush, lioRec);
                if (liobrush != null)
                {
                    vioG.FillPolygon(liobrush, llst_Points.ToArray());
                    liobrush.Dispose();
                }
            }
            // The outline is drawn after the fill so it stays on top.
            if (ioPen != null)
            {
                System.Drawing.Pen liopen = CyladorShape.GetGDIPenDeWpfPen(ioPen);
                vioG.DrawPolygon(liopen, llst_Points.ToArray());
                // The pen and the brush the conversion created for it are both owned here and
                // released after drawing.
                liopen.Brush.Dispose();
                liopen.Dispose();
            }
        }
        public override void Render(Siberix.Report.ICanvas vioCanvas)
        {
            // Same vertex list as the GDI+ path, but in Siberix points. The canvas draws with its
            // current Brush and Pen, so each is set just before its call and stays set on the
            // canvas afterwards.
            List<Siberix.Graphics.Point> llst_Points = new List<Siberix.Graphics.Point>();
            PathFigure ple_Figura = mioPathGeometry.Figures[0];
            llst_Points.Add(CyladorShape.GetSiberixPointDeWpfPoint(ple_Figura.StartPoint));
            foreach (PathSegment lps_Segmento in ple_Figura.Segments)
            {
                LineSegment lls_Linea = lps_Segmento as LineSegment;
                llst_Points.Add(CyladorShape.GetSiberixPointDeWpfPoint(lls_Linea.Point));
            }
            if (ioBrush != null)
            {
                vioCanvas.Brush = CyladorShape.GetSiberixBrushDeWpfBrush(ioBrush);
                vioCanvas.FillPolygon(llst_Points.ToArray());
            }
            if (ioPen != null)
            {
                vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
                vioCanvas.DrawPolygon(llst_Points.ToArray());
            }
        }
        public override bool ivblnIntersect(CyladorShape vioCyladorShape)
        {
            throw new NotImplementedException();
        }
        public override bool ivblnIntersect(Rect vioRect)
        {
            // Tests only the triangle's axis-aligned bounding box, so a rectangle that overlaps
            // the box but misses the triangle itself still returns true. Rect.IntersectsWith also
            // counts edges that only touch.
            double yMin = Math.Min(ioPoint1.Y, Math.Min(ioPoint2.Y, ioPoint3.Y));
            double xMin = Math.Min(ioPoint1.X, Math.Min(ioPoint2.X, ioPoint3.X));
            double yMax = Math.Max(ioPoint1.Y, Math.Max(ioPoint2.Y, ioPoint3.Y));
            double xMax = Math.Max(ioPoint1.X, Math.Max(ioPoint2.X, ioPoint3.X));
            Rect rc = new Rect(xMin, yMin, Math.Abs(xMax - xMin), Math.Abs(yMax - yMin));

            return (rc.IntersectsWith(vioRect));

        }
        public override bool Contains(Point vioPt)
        {

            // Computes barycentric weights of the point; alpha and beta share one denominator and
            // gamma is what remains of 1. The point counts as inside only when all three weights
            // are strictly positive, so a point on an edge or vertex returns false. Example:
            // vertices (0,0), (4,0), (0,4) and point (1,1) give denominator 16, alpha 8/16 = 0.5,
            // beta 4/16 = 0.25 and gamma 0.25, so the result is true.
            double alpha = ((ioPoint2.Y - ioPoint3.Y) * (vioPt.X - ioPoint3.X) + (ioPoint3.X - ioPoint2.X) * (vioPt.Y - ioPoint3.Y))
                            / ((ioPoint2.Y - ioPoint3.Y) * (ioPoint1.X - ioPoint3.X) + (ioPoint3.X - ioPoint2.X) * (ioPoint1.Y - ioPoint3.Y));

            double beta = ((ioPoint3.Y - ioPoint1.Y) * (vioPt.X - ioPoint3.X) + (ioPoint1.X - ioPoint3.X) * (vioPt.Y - ioPoint3.Y))
                            / ((ioPoint2.Y - ioPoint3.Y) * (ioPoint1.X - ioPoint3.X) + (ioPoint3.X - ioPoint2.X) * (ioPoint1.Y - ioPoint3.Y));

            double gamma = 1 - alpha - beta;

            return alpha > 0 && beta > 0 & gamma > 0;
        }

        public override void Render(XmlWriter vioXml)
        {
            // Runs before the polygon element is opened because, for a gradient brush, it writes a
            // defs element to the same writer. If it ran after WriteStartElement, the defs would
            // become a child of the polygon, and XmlWriter would reject the attribute writes that
            // follow.
            string strFill = CyladorShape.GetSVGFillDeWpfBrush(this.ioBrush, vioXml);

            vioXml.WriteStartElement("polygon");

            if (this.ioTag != null)
            {
                if (!String.IsNullOrEmpty(this.ioTag.ivstrSvgClass))
                {
                    vioXml.WriteAttributeString("class", this.ioTag.ivstrSvgClass);
                }

                if (!String.IsNullOrEmpty(this.ioTag.ivstrSvgId))
                {
                    vioXml.WriteAttributeString("id", this.ioTag.ivstrSvgId);
                }
            }

            // Each coordinate is rounded to two decimals and then printed with three, using
            // invariant culture so the separator is always a dot; x 1.2345 becomes "1.230". Each
            // x,y pair is comma-joined and the three pairs are separated by spaces.
            string strPoints = Math.Round(ioPoint1.X, 2).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round(ioPoint1.Y, 2).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + " " +
                               Math.Round(ioPoint2.X, 2).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round(ioPoint2.Y, 2).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + " " +
                               Math.Round(ioPoint3.X, 2).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round(ioPoint3.Y, 2).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);

            vioXml.WriteAttributeString("points", strPoints);

            // Writes stroke attributes onto the still-open polygon element, and writes nothing for
            // a null pen.
            CyladorShape.GetSVGStrokeDeWpfPen(this.ioPen, vioXml);

            // An empty fill, from a null or unsupported brush, leaves the fill attribute out.
            if (!String.IsNullOrEmpty(strFill))
            {
                vioXml.WriteAttributeString("fill", strFill);
            }

            vioXml.WriteEndElement();

        }
    }
    /// <summary>
    /// Base for drawable shapes: each shape renders to WPF, GDI+, a Siberix canvas and SVG, answers
    /// hit tests and may carry a tag. The static helpers convert WPF values for those outputs and
    /// are shared by every shape.
    /// </summary>
    public abstract class CyladorShape : ICyladorDV
    {
        public abstract void Render(System.Drawing.Graphics vioG);
        public abstract void Render(DrawingContext vioCtx);
        public abstract void Render(Siberix.Report.ICanvas vioCanvas);
        public abstract void Render(XmlWriter vioXml);
        public abstract bool ivblnIntersect(CyladorShape vioCyladorShape);
        public abstract bool ivblnIntersect(Rect vioRect);
        public abstract bool Contains(Point vioPt);
        public abstract ICyladorDVTag ioTag { get; set; }

        /// <summary>
        /// Italic and bold each set a single GDI+ style. Because the bold check runs last, a
        /// typeface that is both becomes Bold alone. The size is used as pixels, unchanged.
        /// </summary>
        public static System.Drawing.Font GetGDIFontDeWpfFont(Typeface vioTypeFace, double vivvalSize)
        {
            System.Drawing.FontStyle liStyle = System.Drawing.FontStyle.Regular;
            if (vioTypeFace.Style == FontStyles.Italic)
            {
                liStyle = System.Drawing.FontStyle.Italic;
            }
            if (vioTypeFace.Weight == FontWeights.Bold)
            {
                liStyle = System.Drawing.FontStyle.Bold;
            }
            System.Drawing.Font rioFont = new System.Drawing.Font(vioTypeFace.FontFamily.Source, Convert.ToSingle(vivvalSize), liStyle, System.Drawing.GraphicsUnit.Pixel);
            return rioFont;
        }
        /// <summary>
        /// Copies alpha and the three color channels one to one.
        /// </summary>
        public static System.Drawing.Color GetGDIColorDeWpfColor(Color vioColorWpf)
        {
            return System.Drawing.Color.FromArgb(vioColorWpf.A, vioColorWpf.R, vioColorWpf.G, vioColorWpf.B);
        }
        public static System.Drawing.PointF GetGDIPointDeWpfPoint(Point lioPointWpf)
        {
            return new System.Drawing.PointF(Convert.ToSingle(lioPointWpf.X), Convert.ToSingle(lioPointWpf.Y));
        }

        public static System.Drawing.PointF GetGDIPointDeWpfPoint(Point lioPointWpf, double vivvalScaleX, double vivvalScaleY)
        {
            return new System.Drawing.PointF(Convert.ToSingle(lioPointWpf.X), Convert.ToSingle(lioPointWpf.Y));
        }
        public static Siberix.Graphics.Point GetSiberixPointDeWpfPoint(Point lioPointWpf, double vivvalScaleX, double vivvalScaleY)
        {
            return new Siberix.Graphics.Point(Convert.ToSingle(lioPointWpf.X), Convert.ToSingle(lioPointWpf.Y));
        }

        public static Siberix.Graphics.Point GetSiberixPointDeWpfPoint(Point lioPointWpf)
        {
            return new Siberix.Graphics.Point(Convert.ToSingle(lioPointWpf.X), Convert.ToSingle(lioPointWpf.Y));
        }
        public static System.Drawing.RectangleF GetGDIRectDeWpfRect(Rect vioRect)
        {
            return new System.Drawing.RectangleF(Convert.ToSingle(vioRect.Left), Convert.ToSingle(vioRect.Top), Convert.ToSingle(vioRect.Width), Convert.ToSingle(vioRect.Height));
        }
        public static System.Drawing.RectangleF GetGDIRectDeWpfRect(Rect vioRect, double vivvalScaleX, double vivvalScaleY)
        {
            return new System.Drawing.RectangleF(Convert.ToSingle(vioRect.Left), Convert.ToSingle(vioRect.Top), Convert.ToSingle(vioRect.Width), Convert.ToSingle(vioRect.Height));
        }
        /// <summary>
        /// Convert.ToInt32 rounds the thickness to a whole number, with halves going to even: 1.5
        /// becomes 2, 2.5 becomes 2 and 0.4 becomes 0. The pen's color comes from the brush
        /// conversion, called without a rectangle.
        /// </summary>
        public static System.Drawing.Pen GetGDIPenDeWpfPen(Pen vioPen)
        {
            if (vioPen == null) return null;

            System.Drawing.Pen loioGdiPen = new System.Drawing.Pen(CyladorShape.GetGDIBrushDeWpfBrush(vioPen.Brush, null), Convert.ToInt32(vioPen.Thickness));
            // Only the four named WPF dash styles are mapped; any other non-solid style leaves the
            // GDI+ pen solid.
            if (vioPen.DashStyle != DashStyles.Solid)
            {
                if (vioPen.DashStyle == DashStyles.Dash)
                    loioGdiPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                if (vioPen.DashStyle == DashStyles.DashDot)
                    loioGdiPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                if (vioPen.DashStyle == DashStyles.DashDotDot)
                    loioGdiPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                if (vioPen.DashStyle == DashStyles.Dot)
                    loioGdiPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            }
            return loioGdiPen;
        }

        public static System.Drawing.Brush GetGDIBrushDeWpfBrush(Brush vioBrush, System.Drawing.RectangleF? vioRectGDI = null)
        {
            // Returns null for a null brush and for any brush type not handled below.
            if (vioBrush == null) return null;

            System.Drawing.Brush loioGdiBrush = null;
            if (vioBrush is SolidColorBrush)
            {
                loioGdiBrush = new System.Drawing.SolidBrush(CyladorShape.GetGDIColorDeWpfColor((vioBrush as System.Windows.Media.SolidColorBrush).Color));
            }
            // A linear gradient becomes a solid brush in its first stop's color. A gradient with
            // no stops throws at the index.
            if (vioBrush is System.Windows.Media.LinearGradientBrush)
            {
                System.Windows.Media.LinearGradientBrush brshGrad = vioBrush as System.Windows.Media.LinearGradientBrush;
                Point lP1 = brshGrad.StartPoint;
                Point lP2 = brshGrad.EndPoint;
                System.Windows.Media.GradientStopCollection lstop = brshGrad.GradientStops;
                System.Drawing.Color loCol1 = CyladorShape.GetGDIColorDeWpfColor(lstop[0].Color);
                System.Drawing.Color loCol2 = CyladorShape.GetGDIColorDeWpfColor(lstop[lstop.Count - 1].Color);
                System.Drawing.PointF loGDIP1 = CyladorShape.GetGDIPointDeWpfPoint(lP1);
                System.Drawing.PointF loGDIP2 = CyladorShape.GetGDIPointDeWpfPoint(lP2);

                loioGdiBrush = new System.Drawing.SolidBrush(loCol1);
            }
            return loioGdiBrush;
        }

        public static Siberix.Graphics.Font GetSiberixFontDeWpfFont(Typeface vioTypeFace, double vivvalSize)
        {
            Siberix.Graphics.FontStyle liStyle = Siberix.Graphics.FontStyle.Regular;
            if (vioTypeFace.Style == FontStyles.Italic)
            {
                liStyle = Siberix.Graphics.FontStyle.Italic;
            }
            if (vioTypeFace.Weight == FontWeights.Bold)
            {
                liStyle = Siberix.Graphics.FontStyle.Bold;
            }
            // The size is scaled by 0.75, so 16 becomes 12. The style follows the same rule as the
            // GDI+ conversion, with bold taking the place of italic.
            Siberix.Graphics.Font rioFont = new Siberix.Graphics.Font(vioTypeFace.FontFamily.Source, Convert.ToSingle(vivvalSize * .75), liStyle);
            return rioFont;
        }

        public static Siberix.Graphics.Color GetSiberixColorDeWpfColor(Color vioColorWpf)
        {
            return new Siberix.Graphics.Color(vioColorWpf.A, vioColorWpf.R, vioColorWpf.G, vioColorWpf.B);
        }
        /// <summary>
        /// Reads the channels back the other way from GetSiberixColorDeWpfColor above.
        /// </summary>
        public static Color GetWpfColorDeSiberixColor(Siberix.Graphics.Color vioColorSiberix)
        {
            return Color.FromArgb(vioColorSiberix.A, vioColorSiberix.R, vioColorSiberix.G, vioColorSiberix.B);
        }
        public static Siberix.Graphics.Pen GetSiberixPenDeWpfPen(Pen vioPen)
        {
            if (vioPen == null) return null;
            // Builds the GDI+ pen first, so the thickness rounding and dash mapping above apply
            // here too, then wraps it in a Siberix pen.
            Siberix.Graphics.Pen loioGdiPen = new Siberix.Graphics.Pen(CyladorShape.GetGDIPenDeWpfPen(vioPen));

            return loioGdiPen;
        }

        public static Siberix.Graphics.Brush GetSiberixBrushDeWpfBrush(Brush vioBrush)
        {
            if (vioBrush == null) return null;

            Siberix.Graphics.Brush loioGdiBrush = null;
            if (vioBrush is SolidColorBrush)
            {
                loioGdiBrush = new Siberix.Graphics.SolidColorBrush(CyladorShape.GetSiberixColorDeWpfColor((vioBrush as System.Windows.Media.SolidColorBrush).Color));
            }
            // A linear gradient keeps only its first and last stop colors and drops any stops in
            // between. Its start and end points serve only to set the angle.
            if (vioBrush is System.Windows.Media.LinearGradientBrush)
            {
                System.Windows.Media.LinearGradientBrush brshGrad = vioBrush as System.Windows.Media.LinearGradientBrush;
                Point lP1 = brshGrad.StartPoint;
                Point lP2 = brshGrad.EndPoint;
                System.Windows.Media.GradientStopCollection lstop = brshGrad.GradientStops;
                Siberix.Graphics.Color loCol1 = CyladorShape.GetSiberixColorDeWpfColor(lstop[0].Color);
                Siberix.Graphics.Color loCol2 = CyladorShape.GetSiberixColorDeWpfColor(lstop[lstop.Count - 1].Color);

                float angle = 0f;
                // The angle in degrees is atan(dx/dy), where dx and dy are the end point minus the
                // start point. A vertical span of zero gives 90, or 0 when both spans are zero. For
                // example, start (0,0) and end (1,1) give 45.
                if (lP2.Y - lP1.Y != 0)
                    angle = Convert.ToSingle((Math.Atan((lP2.X - lP1.X) / (lP2.Y - lP1.Y)) * 180 / 3.14159265));
                else if (lP2.X - lP1.X != 0)
                    angle = 90f;

                loioGdiBrush = new Siberix.Graphics.LinearGradientBrush(loCol1, loCol2, angle);
            }
            return loioGdiBrush;
        }
        public static string GetSVGFontDeWpfFont(Typeface vioTypeFace, double vivvalSize)
        {
            string rivstrFont = "";
            System.Drawing.FontStyle liStyle = System.Drawing.FontStyle.Regular;
            if (vioTypeFace.Style == FontStyles.Italic)
            {
                liStyle = System.Drawing.FontStyle.Italic;
            }
            if (vioTypeFace.Weight == FontWeights.Bold)
            {
                liStyle = System.Drawing.FontStyle.Bold;
            }
            System.Drawing.Font liGdiFont = new System.Drawing.Font(vioTypeFace.FontFamily.Source, Convert.ToSingle(vivvalSize * .75f), liStyle);

            return rivstrFont;
        }
        public static string GetSVGColorDeWpfColor(Color vioColorWpf)
        {
            // Format indexes reorder the values so alpha is written last. Alpha is scaled from
            // 0-255 to 0-1, so opaque red is written as "rgba(255, 0, 0, 1)".
            return String.Format("rgba({1}, {2}, {3}, {0})", Math.Round(vioColorWpf.A / 255.0, 3).ToString(System.Globalization.CultureInfo.InvariantCulture), vioColorWpf.R, vioColorWpf.G, vioColorWpf.B);
        }

        /// <summary>
        /// Writes onto whatever element is currently open, so it must be called after that element
        /// starts and before its first child. A solid brush gives its color, and a linear gradient
        /// gives its first stop's color as a plain color. Any other brush writes an empty stroke.
        /// The pen's Brush is expected to be set.
        /// </summary>
        public static void GetSVGStrokeDeWpfPen(Pen vioPen, XmlWriter vioXmlWriter)
        {
            if (vioPen == null) return;

            String gradientUrl = "";
            if (vioPen.Brush.GetType() == typeof(SolidColorBrush))
            {
                gradientUrl = CyladorShape.GetSVGColorDeWpfColor(((SolidColorBrush)vioPen.Brush).Color); ;
            }
            else
            {
                if (vioPen.Brush.GetType() == typeof(LinearGradientBrush))
                {
                    gradientUrl = CyladorShape.GetSVGColorDeWpfColor(((LinearGradientBrush)vioPen.Brush).GradientStops[0].Color);
                }
            }
            vioXmlWriter.WriteAttributeString("stroke", gradientUrl);
            // The stroke width is written as given, using invariant culture.
            vioXmlWriter.WriteAttributeString("stroke-width", vioPen.Thickness.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Dash patterns are fixed lists that do not scale with thickness; only the four named
            // styles write stroke-dasharray.
            if (vioPen.DashStyle != DashStyles.Solid)
            {
                if (vioPen.DashStyle == DashStyles.Dash)
                    vioXmlWriter.WriteAttributeString("stroke-dasharray", "10,10");
                if (vioPen.DashStyle == DashStyles.DashDot)
                    vioXmlWriter.WriteAttributeString("stroke-dasharray", "20,10,3");
                if (vioPen.DashStyle == DashStyles.DashDotDot)
                    vioXmlWriter.WriteAttributeString("stroke-dasharray", "20,10,3,3,10");
                if (vioPen.DashStyle == DashStyles.Dot)
                    vioXmlWriter.WriteAttributeString("stroke-dasharray", "3,3");
            }
        }


        /// <summary>
        /// Rounds to two decimals but uses no fixed format, unlike the polygon output, so 1.5
        /// prints "1.5" and 2.0 prints "2".
        /// </summary>
        public static string GetSVGPointDePoint(Point vioPoint)
        {
            return Math.Round(vioPoint.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round(vioPoint.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the SVG fill value: "" for a null or unsupported brush, an rgba() string for a
        /// solid brush, or a url(#id) reference for a linear gradient. Only the gradient case
        /// writes to the writer, emitting a defs block that must come before the shape that uses
        /// it. Types are matched exactly.
        /// </summary>
        public static string GetSVGFillDeWpfBrush(Brush vioBrush, XmlWriter vioXmlWriterBeforeShape)
        {
            if (vioBrush == null) return "";

            System.Drawing.Brush loioGdiBrush = null;
            String gradientUrl = "";
            if (vioBrush.GetType() == typeof(SolidColorBrush))
            {
                gradientUrl = CyladorShape.GetSVGColorDeWpfColor((vioBrush as System.Windows.Media.SolidColorBrush).Color);
            }
            if (vioBrush.GetType() == typeof(System.Windows.Media.LinearGradientBrush))
            {
                System.Windows.Media.LinearGradientBrush brshGrad = vioBrush as System.Windows.Media.LinearGradientBrush;
                Point lP1 = brshGrad.StartPoint;
                Point lP2 = brshGrad.EndPoint;

                System.Windows.Media.GradientStopCollection lstop = brshGrad.GradientStops;
                vioXmlWriterBeforeShape.WriteStartElement("defs");
                // A new GUID on each call gives every gradient its own id, so the definitions of
                // several shapes in one document do not clash.
                String strGradID = Guid.NewGuid().ToString();
                gradientUrl = String.Format("url(#{0})", strGradID);
                vioXmlWriterBeforeShape.WriteStartElement("linearGradient");
                vioXmlWriterBeforeShape.WriteAttributeString("id", strGradID);
                // Start and end points are copied as given, rounded to two decimals in invariant
                // culture.
                vioXmlWriterBeforeShape.WriteAttributeString("x1", Math.Round(lP1.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
                vioXmlWriterBeforeShape.WriteAttributeString("y1", Math.Round(lP1.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
                vioXmlWriterBeforeShape.WriteAttributeString("x2", Math.Round(lP2.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
                vioXmlWriterBeforeShape.WriteAttributeString("y2", Math.Round(lP2.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
                foreach (System.Windows.Media.GradientStop lGs in lstop)
                {
                    vioXmlWriterBeforeShape.WriteStartElement("stop");
                    // Offsets from 0 to 1 become whole percentages: 0.5 gives "50%" and 0.333
                    // gives "33%".
                    vioXmlWriterBeforeShape.WriteAttributeString("offset", Convert.ToInt32(100 * lGs.Offset).ToString() + "%");
                    vioXmlWriterBeforeShape.WriteAttributeString("stop-color", CyladorShape.GetSVGColorDeWpfColor(lGs.Color));
                    //</stop>
                    vioXmlWriterBeforeShape.WriteEndElement();
                }
                //</linearGradient>
                vioXmlWriterBeforeShape.WriteEndElement();
                //</defs>
                vioXmlWriterBeforeShape.WriteEndElement();

            }
            return gradientUrl;
        }

    }

}
