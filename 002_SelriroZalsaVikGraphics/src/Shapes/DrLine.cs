/*
 * Stores a segment between two points and draws it as a straight line, a quadratic Bezier or a
 * cubic Bezier, to WPF, GDI+, a Siberix ICanvas or SVG. A positive arrow length adds two short
 * arms at ioPoint2 in the WPF, GDI+ and ICanvas renders. The arm direction comes from the last
 * point the curve arrives from: ioPoint1 for a straight line, ioPointControl1 for a quadratic,
 * ioPointControl2 for a cubic. When either point animation is set, the WPF render draws only an
 * animated straight line and ignores the curve type and the arrow. Hit testing rotates the query
 * point into the segment's own frame, and intersection uses the parametric crossing of two
 * segments.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    using Siberix.Report;

    public class DrLine : CyladorShape
    {
        /// <summary>
        /// The segment's endpoints; ioPoint2 is the end that gets the arrowhead.
        /// </summary>
        public Point ioPoint1;
        public Point ioPoint2;

        /// <summary>
        /// Base values passed to DrawLine with the point clocks; only the animated WPF path reads
        /// them.
        /// </summary>
        public Point ioPoint1Origen;
        public Point ioPoint2Origen;

        /// <summary>
        /// Bezier controls. The quadratic type uses only ioPointControl1, and the straight type
        /// uses neither.
        /// </summary>
        public Point ioPointControl1;
        public Point ioPointControl2;

        #region Propiedades
        public System.Windows.Media.Pen ioPen = null;
        /// <summary>
        /// Length of each arrowhead arm in drawing units; zero or less draws no arrow.
        /// </summary>
        public double ivvalLongitudSegmentoFlecha = 0;

        private System.Windows.Media.Animation.PointAnimation mioAnimP1= null;
        private System.Windows.Media.Animation.PointAnimation mioAnimP2 = null;

        /// <summary>
        /// Read by each render to pick the geometry; the default is a straight segment.
        /// </summary>
        public enum eDrLineType : uint { Straight, BezierQuadratic, BezierCubic};
        public eDrLineType ieDrLineType = eDrLineType.Straight;
        #endregion

        public DrLine(Point vioPoint1, Point vioPoint2, System.Windows.Media.Pen vioPen) 
        {
            this.ioPen = vioPen;
            this.ioPoint1 = vioPoint1;
            this.ioPoint2 = vioPoint2;
        }

        /// <summary>
        /// Same as the first constructor plus the arrow arm length.
        /// </summary>
        public DrLine(Point vioPoint1, Point vioPoint2, System.Windows.Media.Pen vioPen, double vivvalLongitudSegmentoFlecha)
        {
            this.ioPen = vioPen;
            this.ioPoint1 = vioPoint1;
            this.ioPoint2 = vioPoint2;
            this.ivvalLongitudSegmentoFlecha = vivvalLongitudSegmentoFlecha;
        }

        /// <summary>
        /// Supplying either animation switches the WPF render to the animated straight-line branch.
        /// </summary>
        public DrLine(Point vioPoint1, Point vioPoint2, System.Windows.Media.Pen vioPen, System.Windows.Media.Animation.PointAnimation vioAnimP1, Point vioPoint1Origen, System.Windows.Media.Animation.PointAnimation vioAnimP2, Point vioPoint2Origen)
            :this(vioPoint1, vioPoint2, vioPen)
        {
            this.mioAnimP1 = vioAnimP1;
            this.mioAnimP2 = vioAnimP2;
            this.ioPoint1Origen = vioPoint1Origen;
            this.ioPoint2Origen = vioPoint2Origen;
        }

        /// <summary>
        /// For WPF, the animated branch hands a base point and an optional clock to DrawLine for
        /// each end; a null clock keeps that end fixed.
        /// </summary>
        public override void Render(DrawingContext vioCtx)
        {
            if (this.mioAnimP1 != null || this.mioAnimP2 != null)
            {
                vioCtx.DrawLine(this.ioPen, this.ioPoint1Origen, this.mioAnimP1 != null ? this.mioAnimP1.CreateClock() : null, this.ioPoint2Origen, this.mioAnimP2 != null ? this.mioAnimP2.CreateClock() : null);
            }
            else
            {
                // Holds the point the curve leaves toward ioPoint2. The tangent at a Bezier end
                // runs from its last control point, so the arrow follows the curve's final
                // direction.
                Point vioPointControl = this.ioPoint1;

                switch (this.ieDrLineType)
                {
                    case DrLine.eDrLineType.Straight:
                        vioCtx.DrawLine(this.ioPen, this.ioPoint1, this.ioPoint2);
                        break;
                   
                    case DrLine.eDrLineType.BezierQuadratic:
                        // The curves are built as a one-figure open PathGeometry and drawn with no
                        // fill, so only the stroke shows.
                        PathGeometry ioPathGeometry = new PathGeometry();
                        PathFigure  ioPathFigure = new PathFigure();
                        ioPathFigure.StartPoint = this.ioPoint1;
                        ioPathFigure.IsClosed=false;
                        ioPathFigure.Segments.Add(new QuadraticBezierSegment(this.ioPointControl1, this.ioPoint2, true));
                        ioPathGeometry.Figures.Add(ioPathFigure);
                        vioPointControl = this.ioPointControl1;
                        vioCtx.DrawGeometry(null, this.ioPen, ioPathGeometry);
                        break;
                    case DrLine.eDrLineType.BezierCubic:
                        PathGeometry ioPathGeometryCubic = new PathGeometry();
                        PathFigure ioPathFigureCubic = new PathFigure();
                        ioPathFigureCubic.StartPoint = this.ioPoint1;
                        ioPathFigureCubic.IsClosed = false;
                        ioPathFigureCubic.Segments.Add(new BezierSegment(this.ioPointControl1,this.ioPointControl2, this.ioPoint2, true));
                        ioPathGeometryCubic.Figures.Add(ioPathFigureCubic);
                        vioPointControl = this.ioPointControl2;
                        vioCtx.DrawGeometry(null, this.ioPen, ioPathGeometryCubic);
                        break;
                }

                // Each arm is found by rotating a point that lies limite along both axes from the
                // tip. Such a point is limite times 1.4142 away, which brings each arm close to
                // the requested length.
                if (this.ivvalLongitudSegmentoFlecha > 0)
                {
                    // For an arm length of 14.142 this gives 10.
                    double limite = ivvalLongitudSegmentoFlecha / 1.4142;
                    Point ioPunta = new Point();

                    // A vertical approach: both arms step back along Y away from the control point
                    // and spread sideways by limite. Tip (10, 20) with control (10, 0) and limite
                    // 10 gives arms to (0, 10) and (20, 10).
                    if (ioPoint2.X == vioPointControl.X)
                    {
                        ioPunta.Y = ioPoint2.Y - Math.Sign(ioPoint2.Y - vioPointControl.Y) * limite;
                        ioPunta.X = ioPoint2.X - limite;
                        vioCtx.DrawLine(ioPen, ioPoint2, ioPunta);
                        ioPunta.X = ioPoint2.X + limite;
                        vioCtx.DrawLine(ioPen, ioPoint2, ioPunta);
                    }
                    else if (ioPoint2.Y == vioPointControl.Y)
                    {
                        // A horizontal approach, handled like the vertical one with the axes
                        // swapped. Tip (20, 10) with control (0, 10) and limite 10 gives arms to
                        // (10, 0) and (10, 20).
                        ioPunta.X = ioPoint2.X - Math.Sign(ioPoint2.X - vioPointControl.X) * limite;
                        ioPunta.Y = ioPoint2.Y - limite;
                        vioCtx.DrawLine(ioPen, ioPoint2, ioPunta);
                        ioPunta.Y = ioPoint2.Y + limite;
                        vioCtx.DrawLine(ioPen, ioPoint2, ioPunta);
                    }
                    else
                    {
                        // Y is negated so the angle follows a y-up convention. Atan covers only
                        // half a turn, so adding PI covers approaches from the right.
                        double angulo = Math.Atan((vioPointControl.Y - ioPoint2.Y) / (ioPoint2.X - vioPointControl.X));
                        if (ioPoint2.X < vioPointControl.X)
                            angulo += Math.PI;
                        // Tip (10, 10) from control (0, 0) gives angulo −π/4. With limite 10, this
                        // arm ends at (10, −4.142) and the next one at (−4.142, 10), each about
                        // 14.14 long.
                        ioPunta.X = ioPoint2.X - limite * Math.Cos(angulo) - limite * Math.Sin(angulo);  //Seno de -x  es -seno x
                        ioPunta.Y = ioPoint2.Y - limite * Math.Cos(angulo) + limite * Math.Sin(angulo);  //Coseno de -x es coseno x
                        vioCtx.DrawLine(ioPen, ioPoint2, ioPunta);
                        
                        ioPunta.X = ioPoint2.X - limite * Math.Cos(angulo) + limite * Math.Sin(angulo);
                        ioPunta.Y = ioPoint2.Y + limite * Math.Cos(angulo) + limite * Math.Sin(angulo);
                        vioCtx.DrawLine(ioPen, ioPoint2, ioPunta);
                    }
                }
            }
        }

        /// <summary>
        /// GDI+ output skips everything, arrow included, when the pen is null. The arm math repeats
        /// the WPF render, with each point converted by GetGDIPointDeWpfPoint.
        /// </summary>
        public override void Render(System.Drawing.Graphics vioG)
        {
            if (this.ioPen != null)
            {
                System.Drawing.Pen ioDrawingPen = CyladorShape.GetGDIPenDeWpfPen(this.ioPen);

                // Arrow direction source, chosen per line type as in the WPF render.
                Point vioPointControl = this.ioPoint1;

                switch (this.ieDrLineType)
                {
                    case eDrLineType.Straight:
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint1), CyladorShape.GetGDIPointDeWpfPoint(ioPoint2));
                        break;

                    case eDrLineType.BezierQuadratic:
                        // GDI+ only offers cubic curves. The quadratic type is passed as the
                        // equivalent cubic, with controls two thirds of the way to the single one.
                        vioG.DrawBezier(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint1), CyladorShape.GetGDIPointDeWpfPoint(new Point(ioPoint1.X + 2.0 / 3.0 * (ioPointControl1.X - ioPoint1.X), ioPoint1.Y + 2.0 / 3.0 * (ioPointControl1.Y - ioPoint1.Y))), CyladorShape.GetGDIPointDeWpfPoint(new Point(ioPoint2.X + 2.0 / 3.0 * (ioPointControl1.X - ioPoint2.X), ioPoint2.Y + 2.0 / 3.0 * (ioPointControl1.Y - ioPoint2.Y))), CyladorShape.GetGDIPointDeWpfPoint(ioPoint2));
                        vioPointControl = this.ioPointControl1;
                        break;

                    case eDrLineType.BezierCubic:
                        // GDI+ takes a cubic Bezier directly, so the controls pass through
                        // unchanged.
                        vioG.DrawBezier(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint1), CyladorShape.GetGDIPointDeWpfPoint(ioPointControl1), CyladorShape.GetGDIPointDeWpfPoint(ioPointControl2), CyladorShape.GetGDIPointDeWpfPoint(ioPoint2));
                        vioPointControl = this.ioPointControl2;
                        break;
                }

                // The arms are drawn with the converted pen, so they share the line's width and
                // dash.
                if (this.ivvalLongitudSegmentoFlecha > 0)
                {
                    double limite = ivvalLongitudSegmentoFlecha / 1.4142;
                    Point ioPunta = new Point();

                    if (ioPoint2.X == vioPointControl.X)
                    {
                        ioPunta.Y = ioPoint2.Y - Math.Sign(ioPoint2.Y - vioPointControl.Y) * limite;
                        ioPunta.X = ioPoint2.X - limite;
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint2), CyladorShape.GetGDIPointDeWpfPoint(ioPunta));
                        ioPunta.X = ioPoint2.X + limite;
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint2), CyladorShape.GetGDIPointDeWpfPoint(ioPunta));
                    }
                    else if (ioPoint2.Y == vioPointControl.Y)
                    {
                        ioPunta.X = ioPoint2.X - Math.Sign(ioPoint2.X - vioPointControl.X) * limite;
                        ioPunta.Y = ioPoint2.Y - limite;
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint2), CyladorShape.GetGDIPointDeWpfPoint(ioPunta));
                        ioPunta.Y = ioPoint2.Y + limite;
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint2), CyladorShape.GetGDIPointDeWpfPoint(ioPunta));
                    }
                    else
                    {
                        double angulo = Math.Atan((vioPointControl.Y - ioPoint2.Y) / (ioPoint2.X - vioPointControl.X));
                        if (ioPoint2.X < vioPointControl.X)
                            angulo += Math.PI;
                        ioPunta.X = ioPoint2.X - limite * Math.Cos(angulo) - limite * Math.Sin(angulo);  //Seno de -x  es -seno x
                        ioPunta.Y = ioPoint2.Y - limite * Math.Cos(angulo) + limite * Math.Sin(angulo);  //Coseno de -x es coseno x
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint2), CyladorShape.GetGDIPointDeWpfPoint(ioPunta));

                        ioPunta.X = ioPoint2.X - limite * Math.Cos(angulo) + limite * Math.Sin(angulo);
                        ioPunta.Y = ioPoint2.Y + limite * Math.Cos(angulo) + limite * Math.Sin(angulo);
                        vioG.DrawLine(ioDrawingPen, CyladorShape.GetGDIPointDeWpfPoint(ioPoint2), CyladorShape.GetGDIPointDeWpfPoint(ioPunta));
                    }
                }
                // The converted pen and its Brush are disposed only after the arrow arms, since
                // the arms still draw with them.
                ioDrawingPen.Brush.Dispose();
                ioDrawingPen.Dispose();
            }
        }

        /// <summary>
        /// Works on raw doubles converted to float on each call. Draws nothing when the pen is
        /// null.
        /// </summary>
        public override void Render(ICanvas vioCanvas)
        {
            if (this.ioPen != null)
            {
                vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(this.ioPen);
                double x = ioPoint1.X, vioNewX = ioPoint2.X;
                double y = ioPoint1.Y, vioNewY = ioPoint2.Y;
                // The point the curve arrives from, set per case below and used for the arrow
                // direction.
                double PreviousControlY = ioPoint1.Y;
                double PreviousControlX = ioPoint1.X;
                
                switch (this.ieDrLineType)
                {
                    case eDrLineType.Straight:
                        vioCanvas.DrawLine(Convert.ToSingle(x), Convert.ToSingle(y), Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY));
                        break;

                    case eDrLineType.BezierQuadratic:
                        
                        // The canvas takes only cubic Beziers, so the quadratic is passed as the
                        // equivalent cubic, with controls two thirds of the way to the single one.
                        vioCanvas.DrawBezier( Convert.ToSingle(x)
                                            , Convert.ToSingle(y)
                                            , Convert.ToSingle(x + 2.0 / 3.0 * (this.ioPointControl1.X - x))
                                            , Convert.ToSingle(y + 2.0 / 3.0 * (this.ioPointControl1.Y - y))
                                            , Convert.ToSingle(vioNewX + 2.0 / 3.0 * (this.ioPointControl1.X - vioNewX))
                                            , Convert.ToSingle(vioNewY + 2.0 / 3.0 * (this.ioPointControl1.Y - vioNewY))
                                            , Convert.ToSingle(vioNewX)
                                            , Convert.ToSingle(vioNewY)
                                            );
                        PreviousControlY = this.ioPointControl1.Y;
                        PreviousControlX = this.ioPointControl1.X;
                        break;

                    case eDrLineType.BezierCubic:
                        
                        vioCanvas.DrawBezier( Convert.ToSingle(x)
                                            , Convert.ToSingle(y)
                                            , Convert.ToSingle(this.ioPointControl1.X)
                                            , Convert.ToSingle(this.ioPointControl1.Y)
                                            , Convert.ToSingle(this.ioPointControl2.X)
                                            , Convert.ToSingle(this.ioPointControl2.Y)
                                            , Convert.ToSingle(vioNewX)
                                            , Convert.ToSingle(vioNewY));
                        PreviousControlY = this.ioPointControl2.Y;
                        PreviousControlX = this.ioPointControl2.X;
                        break;
                }

                // Same three-case arm math as the other renders, applied to the endpoint and the
                // previous control point.
                if (ivvalLongitudSegmentoFlecha > 0)
                {
                    double vvarLimite = ivvalLongitudSegmentoFlecha / 1.4142;
                    Point ioPunta = new Point();

                    if (vioNewX == PreviousControlX)
                    {
                        ioPunta.Y = vioNewY - Math.Sign(vioNewY - PreviousControlY) * vvarLimite;
                        ioPunta.X = vioNewX - vvarLimite;
                        vioCanvas.DrawLine(Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY), Convert.ToSingle(ioPunta.X), Convert.ToSingle(ioPunta.Y));
                        ioPunta.X = vioNewX + vvarLimite;
                        vioCanvas.DrawLine(Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY), Convert.ToSingle(ioPunta.X), Convert.ToSingle(ioPunta.Y));
                    }
                    else if (vioNewY == PreviousControlY)
                    {
                        ioPunta.X = vioNewX - Math.Sign(vioNewX - PreviousControlX) * vvarLimite;
                        ioPunta.Y = vioNewY - vvarLimite;
                        vioCanvas.DrawLine(Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY), Convert.ToSingle(ioPunta.X), Convert.ToSingle(ioPunta.Y));
                        ioPunta.Y = vioNewY + vvarLimite;
                        vioCanvas.DrawLine(Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY), Convert.ToSingle(ioPunta.X), Convert.ToSingle(ioPunta.Y));
                    }
                    else
                    {
                        // The angle is measured with Y negated, and PI is added when the curve
                        // approaches from the right.
                        double angulo = Math.Atan((PreviousControlY - vioNewY) / (vioNewX - PreviousControlX));
                        if (vioNewX < PreviousControlX)
                            angulo += Math.PI;
                        ioPunta.X = vioNewX - vvarLimite * Math.Cos(angulo) - vvarLimite * Math.Sin(angulo);  //Seno de -x  es -seno x
                        ioPunta.Y = vioNewY - vvarLimite * Math.Cos(angulo) + vvarLimite * Math.Sin(angulo);  //Coseno de -x es coseno x
                        vioCanvas.DrawLine(Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY), Convert.ToSingle(ioPunta.X), Convert.ToSingle(ioPunta.Y));

                        ioPunta.X = vioNewX - vvarLimite * Math.Cos(angulo) + vvarLimite * Math.Sin(angulo);
                        ioPunta.Y = vioNewY + vvarLimite * Math.Cos(angulo) + vvarLimite * Math.Sin(angulo);
                        vioCanvas.DrawLine(Convert.ToSingle(vioNewX), Convert.ToSingle(vioNewY), Convert.ToSingle(ioPunta.X), Convert.ToSingle(ioPunta.Y));
                    }
                }
            }
        }

        #region Interfaz ICyladorSVGRenderer
        // we don´t implement anchor and curve width
        public override void Render(System.Xml.XmlWriter vioXml)
        {
            // Three branches write a line element or a path element with a Q or C command. No
            // arrowhead is written for SVG.
            Point vioPointAux = this.ioPoint1;

            switch (this.ieDrLineType)
            {
                case DrLine.eDrLineType.Straight:

                    vioXml.WriteStartElement("line");

                    // The class and id attributes come from the tag when present and not empty;
                    // this block repeats in each branch.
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

                    // Coordinates use invariant culture with three decimals, so the output keeps a
                    // dot separator in every locale.
                    vioXml.WriteAttributeString("x1", this.ioPoint1.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", this.ioPoint2.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", this.ioPoint1.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", this.ioPoint2.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    CyladorShape.GetSVGStrokeDeWpfPen(this.ioPen, vioXml);

                    vioXml.WriteEndElement();

                    break;

                case DrLine.eDrLineType.BezierQuadratic:
                    vioXml.WriteStartElement("path");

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

                    StringBuilder ioStringBuilder = new StringBuilder();
                    // The path data reads "M x1,y1 Q cx,cy x2,y2", which keeps the single control
                    // point unchanged.
                    ioStringBuilder.AppendFormat("M{0},{1} ", this.ioPoint1.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPoint1.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    ioStringBuilder.AppendFormat("Q{0},{1} ", this.ioPointControl1.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPointControl1.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    ioStringBuilder.AppendFormat("{0},{1} ", this.ioPoint2.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPoint2.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("d", ioStringBuilder.ToString());
                    CyladorShape.GetSVGStrokeDeWpfPen(this.ioPen, vioXml);

                    vioXml.WriteEndElement();
                    vioPointAux = ioPointControl1;
                    break;

                case DrLine.eDrLineType.BezierCubic:
                    vioXml.WriteStartElement("path");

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

                    StringBuilder ioStringBuilderC = new StringBuilder();
                    // The path data reads "M x1,y1 C c1x,c1y c2x,c2y x2,y2".
                    ioStringBuilderC.AppendFormat("M{0},{1} ", this.ioPoint1.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPoint1.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    ioStringBuilderC.AppendFormat("C{0},{1} ", this.ioPointControl1.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPointControl1.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    ioStringBuilderC.AppendFormat("{0},{1} ", this.ioPointControl2.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPointControl2.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    ioStringBuilderC.AppendFormat("{0},{1} ", this.ioPoint2.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), this.ioPoint2.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("d", ioStringBuilderC.ToString());
                    CyladorShape.GetSVGStrokeDeWpfPen(this.ioPen, vioXml);

                    vioXml.WriteEndElement();
                    vioPointAux = ioPointControl2;

                    break;
            }

        }

        #endregion

        #region DrLine Intersect
        /// <summary>
        /// Only another DrLine is supported, tested as a pair of straight segments. Any other shape
        /// type throws NotImplementedException.
        /// </summary>
        public override bool ivblnIntersect(CyladorShape vioCyladorShape)
        {
            if (vioCyladorShape is DrLine)
            {
                DrLine ioLine = (DrLine)vioCyladorShape;
                return ivblnIntersectLine(ioLine.ioPoint1, ioLine.ioPoint2);
            }
            else 
                throw new NotImplementedException();
        }

        /// <summary>
        /// Solves P1 + ua·(P2 − P1) = Q1 + ub·(Q2 − Q1). Both segments meet only when both
        /// parameters fall in [0, 1], endpoints included.
        /// </summary>
        private bool ivblnIntersectLine(Point vioPoint1, Point vioPoint2)
        {
            double ua = (this.ioPoint1.Y - vioPoint1.Y) * (vioPoint2.X - vioPoint1.X) - (this.ioPoint1.X - vioPoint1.X) * (vioPoint2.Y - vioPoint1.Y);
            // The shared denominator is the cross product of the two direction vectors.
            double ub = (this.ioPoint2.X - this.ioPoint1.X) * (vioPoint2.Y - vioPoint1.Y) - (this.ioPoint2.Y - this.ioPoint1.Y) * (vioPoint2.X - vioPoint1.X);
            // A zero denominator means parallel or collinear segments, and those are reported as
            // not intersecting, even when they overlap.
            if (ub == 0)
            {
                return false;
            }
            // Parameter along this line. For this (0,0)–(10,10) against (0,10)–(10,0): −100 / −200
            // = 0.5.
            double uaAUX = ua / ub;
            // Numerator for the parameter along the other segment, over the same denominator; the
            // example above also gives 0.5.
            ua = (this.ioPoint1.Y - vioPoint1.Y) * (this.ioPoint2.X - this.ioPoint1.X) - (this.ioPoint1.X - vioPoint1.X) * (this.ioPoint2.Y - this.ioPoint1.Y);
            double ubAUX = ua / ub;
            if (uaAUX < 0 || uaAUX > 1 || ubAUX < 0 || ubAUX > 1)
            {
                return false;
            }
            
            return true;
        }

        public override bool ivblnIntersect(Rect vioRect)
        {
            // True when any of the four edges, traced clockwise from the top-left, crosses the
            // segment, or when both endpoints lie inside. The second test catches a segment held
            // fully inside the rectangle.
            return !((ivblnIntersectLine (new Point (vioRect.X, vioRect.Y), new Point(vioRect.X + vioRect.Width, vioRect.Y))) == false &&
                      ivblnIntersectLine (new Point (vioRect.X + vioRect.Width, vioRect.Y), new Point(vioRect.X + vioRect.Width, vioRect.Y + vioRect.Height)) == false &&
                      ivblnIntersectLine (new Point (vioRect.X + vioRect.Width, vioRect.Y + vioRect.Height), new Point(vioRect.X, vioRect.Y + vioRect.Height)) == false &&
                      ivblnIntersectLine (new Point (vioRect.X, vioRect.Y + vioRect.Height), new Point(vioRect.X, vioRect.Y)) == false) || 
                      (vioRect.Contains (this.ioPoint1) && vioRect.Contains (this.ioPoint2));
        }
        #endregion

        /// <summary>
        /// Rotates the query point about ioPoint1 into the segment's own frame, where the segment
        /// lies along +X, and tests it against a band of the segment's length.
        /// </summary>
        public override bool Contains(Point vioPt)
        {
            // The band is as long as the segment and pen thickness plus 4 tall, so it leaves a
            // tolerance around the stroke.
            Rect rectSegment = new Rect(this.ioPoint1.X, this.ioPoint1.Y, (this.ioPoint1 - this.ioPoint2).Length, this.ioPen.Thickness + 4);
            // Shifts the band up 2 units, so it runs from 2 above to thickness plus 2 below the
            // axis.
            rectSegment.Offset(0, -2);
            Matrix m = new Matrix();
            // Vertical segments get a fixed ±90° turn. Matrix.Rotate(−90) maps (0, 10) to (10, 0),
            // so a downward segment lands on +X.
            if (ioPoint1.X == ioPoint2.X)
            {
                if (ioPoint1.Y < ioPoint2.Y)
                    m.Rotate(-90);
                else
                    m.Rotate(90);
            }
            else
            {
                // Rotates by minus the segment's angle in degrees, turning its direction onto +X.
                m.Rotate(-Math.Atan2((ioPoint2.Y - ioPoint1.Y), (ioPoint2.X - ioPoint1.X)) * 180.0 / Math.PI);
            }
            // The rotated offset is added back to ioPoint1 because the band is anchored there.
            return rectSegment.Contains(this.ioPoint1 + m.Transform(vioPt - this.ioPoint1));
        }

        #region DrLine
        /// <summary>
        /// Read by the SVG render for the element's class and id.
        /// </summary>
        public override ICyladorDVTag ioTag { get; set; }
        #endregion
    }
}
