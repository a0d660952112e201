/*
 * Draws a point marker of a chosen kind, centred on ioPoint and sized by ivvalTotalWidth, to four
 * targets: a WPF DrawingContext, GDI+ Graphics, a Siberix report canvas, and SVG through an
 * XmlWriter. The constructors store the settings, then CrearShape builds helpers once: a delegate
 * DrEllipse or DrRectangle for the round and square kinds (and as a brush background for crosses
 * and Tilde), and a PathGeometry for strokes and polygons. Each Render overload switches on the
 * kind and does one of three things: hands off to the delegate, reads vertices back from the path
 * geometry, or recomputes line ends from ioPoint. With a PointAnimation, the WPF render moves the
 * marker from ioPointOrigen to ioPoint; the line and polygon branches for the other targets read
 * ioPoint only. Hit tests go through the delegate, and static helpers give reflection across a
 * line and point and line distances.
 */
#region NameSpaces

using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using System.Collections.Generic;
using GDI = System.Drawing;
using COR = System.Windows;
using System.Globalization;

#endregion

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    /// <summary>
    /// Every Render overload handles nine kinds: Circulo, Cuadrado, Cruz, Cruz45, Tilde, Rombo and
    /// three triangle kinds. Any other value of ieTipoDrPoint draws nothing, and CrearShape leaves
    /// both helper fields null for it. The fields are public, but the helpers are built only in the
    /// constructors.
    /// </summary>
    public class DrPoint : CyladorShape
    {
        #region Propiedades

        #region ioTag

        /// <summary>
        /// Supplies the SVG class and id that Render(XmlWriter) writes. For Circulo and Cuadrado it
        /// is handed to the delegate shape just before SVG output, so a value set after
        /// construction still takes effect there.
        /// </summary>
        public override ICyladorDVTag ioTag { get; set; }

        #endregion

        #region ioPoint

        /// <summary>
        /// Centre of the marker and, when animated, its final position; every vertex and line end
        /// is offset from it by half of ivvalTotalWidth.
        /// </summary>
        public Point ioPoint;

        #endregion

        #region ioPointOrigen

        /// <summary>
        /// Start position of the animation, read only when mioAnim is set; the five-argument
        /// constructor leaves it at (0,0).
        /// </summary>
        public Point ioPointOrigen;

        #endregion

        #region ieTipoDrPoint

        /// <summary>
        /// Selects what CrearShape builds and which branch every Render overload takes. Changing it
        /// after construction does not rebuild mioCyladorShape or mioPathGeometry, since CrearShape
        /// runs only from the constructors.
        /// </summary>
        public eTipoDrPoint ieTipoDrPoint;

        #endregion

        #region ivvalTotalWidth

        /// <summary>
        /// Full extent of the marker: the diameter for Circulo, and the side of the square or
        /// bounding box for the others, so every point lies at most half of it from ioPoint.
        /// Example: 8 gives a Cuadrado of 8 by 8 whose top-left corner is 4 left of and 4 above the
        /// centre.
        /// </summary>
        public double ivvalTotalWidth;

        #endregion

        #region ioPen

        /// <summary>
        /// May be null; the polygon kinds then skip their outline in the GDI+ and canvas renders.
        /// </summary>
        public Pen ioPen = null;

        #endregion

        #region ioBrush

        /// <summary>
        /// May be null. For Cruz, Cruz45 and Tilde, a non-null brush adds a filled square behind
        /// the strokes; for the polygon kinds it fills the polygon.
        /// </summary>
        public Brush ioBrush = null;

        #endregion

        /// <summary>
        /// Null for a static marker. When set, this class takes only its timing from it and clones
        /// it for endpoint animations, never reading its From or To.
        /// </summary>
        private PointAnimation mioAnim = null;

        /// <summary>
        /// Delegate shape built by CrearShape: an ellipse or square for Circulo and Cuadrado, and a
        /// pen-less background square for the cross and Tilde kinds only when a brush was given. It
        /// is null otherwise, which the hit tests rely on.
        /// </summary>
        private CyladorShape mioCyladorShape = null;
        /// <summary>
        /// Stroke or outline geometry in absolute coordinates. It is built for Cruz, Cruz45 and
        /// Tilde only without animation, and always for the polygon kinds. The GDI+, canvas and SVG
        /// renders read the polygon's first figure back as a vertex list.
        /// </summary>
        private PathGeometry mioPathGeometry = null;

        #endregion

        #region Mirror

        /// <summary>
        /// Reflects p across the infinite line through (x0,y0) and (x1,y1) and rounds both
        /// coordinates to whole numbers. A and B are the cosine and sine of twice the line's angle,
        /// applied to p relative to (x0,y0). Example: line (0,0)-(1,1) gives A=0 and B=1, so
        /// p=(3,1) maps to (1,3). The two line points must differ; equal points make the
        /// denominator zero and both coordinates NaN.
        /// </summary>
        public static Point Mirror(Point p, double x0, double y0, double x1, double y1)
        {
            double lvalDx = x1 - x0;
            double lvalDy = y1 - y0;
            double lvalA = (lvalDx * lvalDx - lvalDy * lvalDy) / (lvalDx * lvalDx + lvalDy * lvalDy);
            double lvalB = 2 * lvalDx * lvalDy / (lvalDx * lvalDx + lvalDy * lvalDy);
            // Math.Round defaults to rounding halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            double lvalX = Math.Round(lvalA * (p.X - x0) + lvalB * (p.Y - y0) + x0);
            double lvalY = Math.Round(lvalB * (p.X - x0) - lvalA * (p.Y - y0) + y0);
            Point lioMirrored = new Point(lvalX, lvalY);
            return lioMirrored;
        }

        #endregion

        #region ivvalDistanciaEntrePuntos

        /// <summary>
        /// Euclidean distance; example: (0,0) and (3,4) give 5.
        /// </summary>
        public static double ivvalDistanciaEntrePuntos(Point p, Point q)
        {
            double lvalDx = p.X - q.X;
            double lvalDy = p.Y - q.Y;
            double lvalDistancia = Math.Sqrt(lvalDx * lvalDx + lvalDy * lvalDy);
            return lvalDistancia;
        }

        #endregion

        #region ivvalDistanciaALinea

        /// <summary>
        /// Perpendicular distance from lioPt to the infinite line through the two line points, not
        /// to the segment, so points beyond either end still measure to the extended line. If both
        /// line points coincide, it falls back to the plain distance to that point.
        /// </summary>
        public static double ivvalDistanciaALinea(Point lioPt, Point lioPtLine1, Point lioPtLine2)
        {
            if (ivvalDistanciaEntrePuntos(lioPtLine1, lioPtLine2) == 0)
                return ivvalDistanciaEntrePuntos(lioPt, lioPtLine2);
            else
            {
                Vector lioLinea = lioPtLine2 - lioPtLine1;
                Vector lioAlPunto = lioPtLine2 - lioPt;
                // The cross product is the area of the parallelogram spanned by the line and the
                // vector to the point; dividing by the base length leaves its height. Example:
                // line (0,0)-(10,0) and point (5,3) give vectors (10,0) and (5,-3); the cross
                // product is -30, which divided by 10 gives -3, absolute value 3.
                return Math.Abs(Vector.CrossProduct(lioLinea, lioAlPunto) / lioLinea.Length);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Animated form: the marker travels from vioPointOrigen to vioPoint using vioAnim's
        /// timing.
        /// </summary>
        public DrPoint(Point vioPoint, eTipoDrPoint vieType, Pen vioPen, Brush vioBrush, double vivvalTotalWidth, PointAnimation vioAnim, Point vioPointOrigen)
        {
            this.ioPen = vioPen;
            this.ioBrush = vioBrush;
            this.ioPoint = vioPoint;
            this.ivvalTotalWidth = vivvalTotalWidth;
            this.ieTipoDrPoint = vieType;
            this.mioAnim = vioAnim;
            this.ioPointOrigen = vioPointOrigen;

            // Must come last: CrearShape reads every field set above, including mioAnim to choose
            // the animated branches.
            CrearShape();
        }

        /// <summary>
        /// Static form: mioAnim stays null and ioPointOrigen stays (0,0), so every render draws at
        /// vioPoint only.
        /// </summary>
        public DrPoint(Point vioPoint, eTipoDrPoint vieType, Pen vioPen, Brush vioBrush, double vivvalTotalWidth)
        {
            this.ioPen = vioPen;
            this.ioBrush = vioBrush;
            this.ioPoint = vioPoint;
            this.ivvalTotalWidth = vivvalTotalWidth;
            this.ieTipoDrPoint = vieType;

            CrearShape();
        }

        #endregion

        #region CrearShape

        /// <summary>
        /// Builds the helpers for the current kind from ioPoint, ivvalTotalWidth, ioPen, ioBrush
        /// and mioAnim. Polygon kinds get only mioPathGeometry, and Circulo and Cuadrado only
        /// mioCyladorShape. Cross and Tilde kinds get a shape only when a brush exists, plus a path
        /// only when not animated.
        /// </summary>
        private void CrearShape()
        {
            switch (ieTipoDrPoint)
            {
                case eTipoDrPoint.Circulo:
                    {
                        // Both radii are half the width, so the circle's diameter equals
                        // ivvalTotalWidth.
                        if (mioAnim == null)
                            mioCyladorShape = new DrEllipse(ioPoint, ivvalTotalWidth / 2, ivvalTotalWidth / 2, ioPen, ioBrush);
                        else
                            mioCyladorShape = new DrEllipse(ioPoint, ivvalTotalWidth / 2, ivvalTotalWidth / 2, ioPen, ioBrush, mioAnim, ioPointOrigen);
                        break;
                    }
                case eTipoDrPoint.Cuadrado:
                    {
                        // Square centred on ioPoint; example: point (10,10) with width 6 gives
                        // Rect(7,7,6,6).
                        if (mioAnim == null)
                            mioCyladorShape = new DrRectangle(new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth), ioPen, ioBrush);
                        else
                        {
                            // lioOriginRect is the same square at ioPointOrigen and lioRect the
                            // final square; the animation ends at lioRect.
                            Rect lioOriginRect = new Rect(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                            Rect lioRect = new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                            // A PointAnimation cannot drive a Rect, so a RectAnimation is made and
                            // every timing setting of mioAnim is copied onto it. This keeps the
                            // square in step with the point animations used by the other kinds.
                            RectAnimation lioRectAnimation = new RectAnimation(lioRect, mioAnim.Duration);
                            lioRectAnimation.AccelerationRatio = mioAnim.AccelerationRatio;
                            lioRectAnimation.AutoReverse = mioAnim.AutoReverse;
                            lioRectAnimation.BeginTime = mioAnim.BeginTime;
                            lioRectAnimation.DecelerationRatio = mioAnim.DecelerationRatio;
                            lioRectAnimation.FillBehavior = mioAnim.FillBehavior;
                            lioRectAnimation.IsAdditive = mioAnim.IsAdditive;
                            lioRectAnimation.IsCumulative = mioAnim.IsCumulative;
                            lioRectAnimation.RepeatBehavior = mioAnim.RepeatBehavior;
                            lioRectAnimation.SpeedRatio = mioAnim.SpeedRatio;

                            mioCyladorShape = new DrRectangle(lioRect, ioPen, ioBrush, lioRectAnimation, lioOriginRect);
                        }
                        break;
                    }
                case eTipoDrPoint.Cruz:
                // Both cross kinds share this setup and differ only in endpoints. Cruz has a
                // vertical and a horizontal stroke through ioPoint; Cruz45 has the two diagonals
                // of the bounding square.
                case eTipoDrPoint.Cruz45:
                    {
                        if (mioAnim == null)
                        {
                            // The optional brush becomes a pen-less background square behind the
                            // strokes.
                            if (ioBrush != null)
                            {
                                mioCyladorShape = new DrRectangle(new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth), null, ioBrush);
                            }

                            // Each stroke goes in its own figure, so the two lines are not joined
                            // into one path.
                            mioPathGeometry = new PathGeometry();

                            PathFigure lioPF = new PathFigure();
                            if (ieTipoDrPoint == eTipoDrPoint.Cruz)
                            {
                                // Cruz first stroke runs from top centre to bottom centre;
                                // example: point (0,0), width 10 gives (0,-5) to (0,5).
                                lioPF.StartPoint = new Point(ioPoint.X, ioPoint.Y - ivvalTotalWidth / 2);
                                lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2), true));
                            }
                            else
                            {
                                // Cruz45 first stroke runs from the top-left corner to the
                                // bottom-right corner.
                                lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2);
                                lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2), true));
                            }
                            mioPathGeometry.Figures.Add(lioPF);

                            lioPF = new PathFigure();
                            if (ieTipoDrPoint == eTipoDrPoint.Cruz)
                            {
                                // Cruz second stroke runs from left centre to right centre.
                                lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y);
                                lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y), true));
                            }
                            else
                            {
                                // Cruz45 second stroke runs from the bottom-left corner to the
                                // top-right corner.
                                lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2);
                                lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2), true));
                            }
                            mioPathGeometry.Figures.Add(lioPF);
                        }
                        else
                        {
                            // Animated crosses get no path geometry here, because
                            // Render(DrawingContext) builds the moving strokes itself. Only the
                            // background square is prepared, and only when a brush exists.
                            if (ioBrush != null)
                            {
                                // Same square pair and timing copy as the animated Cuadrado case,
                                // but with no pen.
                                Rect lioOriginRect = new Rect(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                                Rect lioRect = new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                                RectAnimation lioRectAnimation = new RectAnimation(lioRect, mioAnim.Duration);
                                lioRectAnimation.AccelerationRatio = mioAnim.AccelerationRatio;
                                lioRectAnimation.AutoReverse = mioAnim.AutoReverse;
                                lioRectAnimation.BeginTime = mioAnim.BeginTime;
                                lioRectAnimation.DecelerationRatio = mioAnim.DecelerationRatio;
                                lioRectAnimation.FillBehavior = mioAnim.FillBehavior;
                                lioRectAnimation.IsAdditive = mioAnim.IsAdditive;
                                lioRectAnimation.IsCumulative = mioAnim.IsCumulative;
                                lioRectAnimation.RepeatBehavior = mioAnim.RepeatBehavior;
                                lioRectAnimation.SpeedRatio = mioAnim.SpeedRatio;

                                mioCyladorShape = new DrRectangle(lioRect, null, ioBrush, lioRectAnimation, lioOriginRect);
                            }
                        }
                        break;
                    }
                // Tilde is two strokes forming a check shape: from left centre down to bottom
                // centre, then up to the top-right corner. Example: point (0,0), width 10 gives
                // (-5,0), (0,5), (5,-5), with y growing downwards as in WPF.
                case eTipoDrPoint.Tilde:
                    {
                        if (mioAnim == null)
                        {
                            if (ioBrush != null)
                            {
                                mioCyladorShape = new DrRectangle(new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth), null, ioBrush);
                            }

                            mioPathGeometry = new PathGeometry();

                            PathFigure lioPF = new PathFigure();
                            lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y);
                            lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2), true));

                            mioPathGeometry.Figures.Add(lioPF);

                            lioPF = new PathFigure();
                            lioPF.StartPoint = new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2);
                            lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2), true));
                            mioPathGeometry.Figures.Add(lioPF);
                        }
                        else
                        {
                            // As with the crosses, animated Tilde strokes are made in Render; only
                            // the brush background is prepared here.
                            if (ioBrush != null)
                            {
                                Rect lioOriginRect = new Rect(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                                Rect lioRect = new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                                RectAnimation lioRectAnimation = new RectAnimation(lioRect, mioAnim.Duration);
                                lioRectAnimation.AccelerationRatio = mioAnim.AccelerationRatio;
                                lioRectAnimation.AutoReverse = mioAnim.AutoReverse;
                                lioRectAnimation.BeginTime = mioAnim.BeginTime;
                                lioRectAnimation.DecelerationRatio = mioAnim.DecelerationRatio;
                                lioRectAnimation.FillBehavior = mioAnim.FillBehavior;
                                lioRectAnimation.IsAdditive = mioAnim.IsAdditive;
                                lioRectAnimation.IsCumulative = mioAnim.IsCumulative;
                                lioRectAnimation.RepeatBehavior = mioAnim.RepeatBehavior;
                                lioRectAnimation.SpeedRatio = mioAnim.SpeedRatio;

                                mioCyladorShape = new DrRectangle(lioRect, null, ioBrush, lioRectAnimation, lioOriginRect);
                            }
                        }
                        break;
                    }
                // Filled polygon kinds build only mioPathGeometry, in both static and animated
                // modes; the animated render moves it with a transform instead of rebuilding it.
                case eTipoDrPoint.TrianguloHaciaAbajo:
                    {
                        mioPathGeometry = new PathGeometry();

                        PathFigure lioPF = new PathFigure();
                        // Top edge from top-left to top-right, then the apex at bottom centre;
                        // IsClosed adds the edge back to the start. Example: point (0,0), width 10
                        // gives (-5,-5), (5,-5), (0,5).
                        lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2);
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2), true));
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2), true));
                        lioPF.IsClosed = true;

                        mioPathGeometry.Figures.Add(lioPF);
                        break;
                    }
                case eTipoDrPoint.TrianguloHaciaArriba:
                    {
                        mioPathGeometry = new PathGeometry();

                        PathFigure lioPF = new PathFigure();
                        // Base along the bottom edge with the apex at top centre, the vertical
                        // mirror of the previous case.
                        lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2);
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2), true));
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X, ioPoint.Y - ivvalTotalWidth / 2), true));
                        lioPF.IsClosed = true;

                        mioPathGeometry.Figures.Add(lioPF);
                        break;
                    }
                case eTipoDrPoint.TrianguloHaciaArribaYAbajo:
                    {
                        mioPathGeometry = new PathGeometry();

                        PathFigure lioPF = new PathFigure();
                        // Visits top-left, bottom-right, bottom-left and top-right, then closes
                        // back to top-left. The outline crosses itself at ioPoint and forms two
                        // triangles meeting tip to tip.
                        lioPF.StartPoint = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2);
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2), true));
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2), true));
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2), true));
                        lioPF.IsClosed = true;

                        mioPathGeometry.Figures.Add(lioPF);
                        break;
                    }
                case eTipoDrPoint.Rombo:
                    {
                        mioPathGeometry = new PathGeometry();

                        PathFigure lioPF = new PathFigure();
                        // Diamond through the four edge midpoints: top, right, bottom, left.
                        lioPF.StartPoint = new Point(ioPoint.X, ioPoint.Y - ivvalTotalWidth / 2);
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y), true));
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2), true));
                        lioPF.Segments.Add(new LineSegment(new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y), true));
                        lioPF.IsClosed = true;

                        mioPathGeometry.Figures.Add(lioPF);
                        break;
                    }
            }
        }

        #endregion

        #region Render

        #region Render(DrawingContext vioCtx)

        /// <summary>
        /// Static markers use what CrearShape built. Animated ones attach clocks or an animated
        /// transform so the marker travels from ioPointOrigen to ioPoint.
        /// </summary>
        public override void Render(DrawingContext vioCtx)
        {
            switch (ieTipoDrPoint)
            {
                case eTipoDrPoint.Circulo:
                case eTipoDrPoint.Cuadrado:
                    // Delegates fully, including any animation the delegate received at
                    // construction.
                    mioCyladorShape.Render(vioCtx);
                    break;
                case eTipoDrPoint.Cruz:
                case eTipoDrPoint.Cruz45:
                    #region Cruz, Cruz45
                    // mioCyladorShape exists for crosses only when a brush was given, so this
                    // guard also keeps a null from being dereferenced.
                    if (ioBrush != null)
                    {
                        mioCyladorShape.Render(vioCtx);
                    }

                    if (mioAnim == null)
                    {
                        // Static crosses draw the two-figure path from CrearShape in a single
                        // call.
                        vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);
                    }
                    else
                    {
                        // Each animated stroke animates both ends separately. lioP0 and lioP2 lie
                        // at ioPointOrigen and the targets lioP1 and lioP3 at ioPoint, so the
                        // stroke slides into place at constant length.
                        Point lioP0;
                        Point lioP1;
                        if (ieTipoDrPoint == eTipoDrPoint.Cruz)
                        {
                            lioP0 = new Point(ioPointOrigen.X, ioPointOrigen.Y - ivvalTotalWidth / 2);
                            lioP1 = new Point(ioPoint.X, ioPoint.Y - ivvalTotalWidth / 2);
                        }
                        else
                        {
                            lioP0 = new Point(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y - ivvalTotalWidth / 2);
                            lioP1 = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2);
                        }

                        // Each endpoint gets its own clone, so it can have its own To while
                        // sharing mioAnim's timing. Setting To on mioAnim itself would send both
                        // ends to one point.
                        PointAnimation lioAnim = mioAnim.Clone();
                        lioAnim.To = lioP1;

                        Point lioP2;
                        Point lioP3;
                        if (ieTipoDrPoint == eTipoDrPoint.Cruz)
                        {
                            lioP2 = new Point(ioPointOrigen.X, ioPointOrigen.Y + ivvalTotalWidth / 2);
                            lioP3 = new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2);
                        }
                        else
                        {
                            lioP2 = new Point(ioPointOrigen.X + ivvalTotalWidth / 2, ioPointOrigen.Y + ivvalTotalWidth / 2);
                            lioP3 = new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2);
                        }

                        PointAnimation lioAnim1 = mioAnim.Clone();
                        lioAnim1.To = lioP3;

                        // The plain points are the base values each endpoint starts from, and each
                        // clock moves its endpoint towards the clone's To.
                        vioCtx.DrawLine(ioPen, lioP0, lioAnim.CreateClock(), lioP2,
                                         lioAnim1.CreateClock());


                        // Second stroke, same scheme: horizontal for Cruz, and the bottom-left to
                        // top-right diagonal for Cruz45.
                        if (ieTipoDrPoint == eTipoDrPoint.Cruz)
                        {
                            lioP0 = new Point(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y);
                            lioP1 = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y);
                        }
                        else
                        {
                            lioP0 = new Point(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y + ivvalTotalWidth / 2);
                            lioP1 = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2);
                        }

                        lioAnim = mioAnim.Clone();
                        lioAnim.To = lioP1;

                        if (ieTipoDrPoint == eTipoDrPoint.Cruz)
                        {
                            lioP2 = new Point(ioPointOrigen.X + ivvalTotalWidth / 2, ioPointOrigen.Y);
                            lioP3 = new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y);
                        }
                        else
                        {
                            lioP2 = new Point(ioPointOrigen.X + ivvalTotalWidth / 2, ioPointOrigen.Y - ivvalTotalWidth / 2);
                            lioP3 = new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2);
                        }

                        lioAnim1 = mioAnim.Clone();
                        lioAnim1.To = lioP3;

                        vioCtx.DrawLine(ioPen, lioP0, lioAnim.CreateClock(), lioP2,
                                         lioAnim1.CreateClock());
                    }
                    #endregion
                    break;
                case eTipoDrPoint.Tilde:
                    #region Tilde
                    // The Tilde background exists only when a brush was given, which this check
                    // mirrors.
                    if (ioBrush != null)
                    {
                        mioCyladorShape.Render(vioCtx);
                    }

                    if (mioAnim == null)
                    {
                        vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);
                    }
                    else
                    {
                        // Animated Tilde: two strokes sharing the bottom-centre vertex, each end
                        // with its own cloned animation. Example: origin (0,0), point (10,0),
                        // width 4 moves the first stroke from (-2,0)-(0,2) to (8,0)-(10,2).
                        Point lioP0 = new Point(ioPointOrigen.X - ivvalTotalWidth / 2, ioPointOrigen.Y);
                        Point lioP1 = new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y);


                        PointAnimation lioAnim = mioAnim.Clone();
                        lioAnim.To = lioP1;

                        Point lioP2 = new Point(ioPointOrigen.X, ioPointOrigen.Y + ivvalTotalWidth / 2);
                        Point lioP3 = new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2);

                        PointAnimation lioAnim1 = mioAnim.Clone();
                        lioAnim1.To = lioP3;

                        vioCtx.DrawLine(ioPen, lioP0, lioAnim.CreateClock(), lioP2,
                                         lioAnim1.CreateClock());


                        lioP0 = new Point(ioPointOrigen.X, ioPointOrigen.Y + ivvalTotalWidth / 2);
                        lioP1 = new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2);
                        lioAnim = mioAnim.Clone();
                        lioAnim.To = lioP1;
                        lioP2 = new Point(ioPointOrigen.X + ivvalTotalWidth / 2, ioPointOrigen.Y - ivvalTotalWidth / 2);
                        lioP3 = new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2);
                        lioAnim1 = mioAnim.Clone();
                        lioAnim1.To = lioP3;

                        vioCtx.DrawLine(ioPen, lioP0, lioAnim.CreateClock(), lioP2,
                                         lioAnim1.CreateClock());
                    }
                    #endregion
                    break;
                case eTipoDrPoint.Rombo:
                case eTipoDrPoint.TrianguloHaciaAbajo:
                case eTipoDrPoint.TrianguloHaciaArriba:
                case eTipoDrPoint.TrianguloHaciaArribaYAbajo:
                    #region Rombo, TrianguloHaciaAbajo, TrianguloHaciaArriba
                    // Animated polygons reuse the geometry built at ioPoint and shift it with a
                    // translation that runs from the origin offset to zero. Example: origin (0,0)
                    // and point (10,5) start the offset at (-10,-5), so the shape first shows at
                    // the origin and slides into place.
                    if (mioAnim != null)
                    {
                        // The duration here is taken from mioAnim, so the polygon moves in step
                        // with the other animated parts.
                        DoubleAnimation lioHorAnim = new DoubleAnimation((ioPointOrigen.X - ioPoint.X), 0, mioAnim.Duration);
                        DoubleAnimation lioVertAnim = new DoubleAnimation((ioPointOrigen.Y - ioPoint.Y), 0, mioAnim.Duration);
                        TranslateTransform lioTransform = new TranslateTransform();

                        // The transform is attached before drawing and animated after it; the
                        // drawn geometry keeps referring to this transform, so its animated X and
                        // Y move the shape.
                        mioPathGeometry.Transform = lioTransform;

                        vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);

                        lioTransform.BeginAnimation(TranslateTransform.XProperty, lioHorAnim);
                        lioTransform.BeginAnimation(TranslateTransform.YProperty, lioVertAnim);
                    }
                    else
                    {
                        vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);
                    }
                    #endregion
                    break;
            }
        }

        #endregion

        #region Render(System.Drawing.Graphics vioG)

        /// <summary>
        /// This method reads ioPoint and the path geometry but never mioAnim or ioPointOrigen, so
        /// its lines and polygons appear at the final position.
        /// </summary>
        public override void Render(System.Drawing.Graphics vioG)
        {
            System.Drawing.Pen lioPenGDI;

            switch (ieTipoDrPoint)
            {
                case eTipoDrPoint.Circulo:
                case eTipoDrPoint.Cuadrado:
                    mioCyladorShape.Render(vioG);
                    break;
                case eTipoDrPoint.Cruz:
                    // Cross and Tilde lines are recomputed from ioPoint, because mioPathGeometry
                    // is null for animated markers.
                    lioPenGDI = GetGDIPenDeWpfPen(ioPen);
                    vioG.DrawLine(lioPenGDI, GetGDIPointDeWpfPoint(new Point(ioPoint.X, ioPoint.Y - ivvalTotalWidth / 2)), GetGDIPointDeWpfPoint(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2)));
                    vioG.DrawLine(lioPenGDI, GetGDIPointDeWpfPoint(new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y)), GetGDIPointDeWpfPoint(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y)));

                    break;
                case eTipoDrPoint.Cruz45:
                    lioPenGDI = GetGDIPenDeWpfPen(ioPen);
                    vioG.DrawLine(lioPenGDI, GetGDIPointDeWpfPoint(new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2)), GetGDIPointDeWpfPoint(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2)));
                    vioG.DrawLine(lioPenGDI, GetGDIPointDeWpfPoint(new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y + ivvalTotalWidth / 2)), GetGDIPointDeWpfPoint(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2)));

                    break;
                case eTipoDrPoint.Tilde:
                    lioPenGDI = GetGDIPenDeWpfPen(ioPen);
                    // Same three Tilde vertices as CrearShape: left centre, bottom centre,
                    // top-right corner.
                    vioG.DrawLine(lioPenGDI, GetGDIPointDeWpfPoint(new Point(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y)), GetGDIPointDeWpfPoint(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2)));
                    vioG.DrawLine(lioPenGDI, GetGDIPointDeWpfPoint(new Point(ioPoint.X, ioPoint.Y + ivvalTotalWidth / 2)), GetGDIPointDeWpfPoint(new Point(ioPoint.X + ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2)));

                    break;
                case eTipoDrPoint.Rombo:
                case eTipoDrPoint.TrianguloHaciaAbajo:
                case eTipoDrPoint.TrianguloHaciaArriba:
                case eTipoDrPoint.TrianguloHaciaArribaYAbajo:
                    // Vertices come from the first figure of mioPathGeometry, which CrearShape
                    // builds from LineSegments only, so each cast succeeds. The closing edge is
                    // not listed, because FillPolygon and DrawPolygon close the shape themselves.
                    List<GDI.PointF> lioGDIPoints = new List<GDI.PointF>();

                    PathFigure lioWpfFigure = mioPathGeometry.Figures[0];
                    lioGDIPoints.Add(GetGDIPointDeWpfPoint(lioWpfFigure.StartPoint));
                    foreach (PathSegment lioSegment in lioWpfFigure.Segments)
                    {
                        LineSegment lioLine = lioSegment as LineSegment;
                        lioGDIPoints.Add(GetGDIPointDeWpfPoint(lioLine.Point));
                    }

                    if (ioBrush != null)
                    {
                        // The marker's bounding square is passed to the brush conversion along
                        // with the brush; a null result skips the fill.
                        System.Drawing.RectangleF lioGDIRect = new System.Drawing.RectangleF(Convert.ToSingle(ioPoint.X - ivvalTotalWidth / 2), Convert.ToSingle(ioPoint.Y - ivvalTotalWidth / 2), Convert.ToSingle(ivvalTotalWidth), Convert.ToSingle(ivvalTotalWidth));
                        GDI.Brush lioBrushGDI = GetGDIBrushDeWpfBrush(ioBrush, lioGDIRect);
                        if (lioBrushGDI != null)
                        {
                            vioG.FillPolygon(lioBrushGDI, lioGDIPoints.ToArray());
                            // The converted brush exists only for this call and is released right
                            // after filling.
                            lioBrushGDI.Dispose();
                        }
                    }

                    if (ioPen != null)
                    {
                        lioPenGDI = GetGDIPenDeWpfPen(ioPen);
                        vioG.DrawPolygon(lioPenGDI, lioGDIPoints.ToArray());
                        // Pen.Dispose does not release the pen's brush, so the brush is disposed
                        // separately.
                        lioPenGDI.Brush.Dispose();
                        lioPenGDI.Dispose();
                    }
                    break;
            }
        }

        #endregion

        #region Render(ICanvas vioCanvas)

        /// <summary>
        /// The canvas holds its current Pen and Brush as state, so each branch sets the one it
        /// needs before drawing. Coordinates are converted to float, and only ioPoint is used, so
        /// the marker appears at its final position.
        /// </summary>
        public override void Render(Siberix.Report.ICanvas vioCanvas)
        {
            double lvalP0X, lvalP0Y, lvalP1X, lvalP1Y;
            switch (ieTipoDrPoint)
            {
                case eTipoDrPoint.Circulo:
                case eTipoDrPoint.Cuadrado:
                    mioCyladorShape.Render(vioCanvas);
                    break;
                case eTipoDrPoint.Cruz:
                    vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);

                    // Vertical stroke first, then horizontal, in the same order as the other
                    // renders.
                    lvalP0X = ioPoint.X;
                    lvalP1X = lvalP0X;
                    lvalP0Y = ioPoint.Y - ivvalTotalWidth / 2;
                    lvalP1Y = ioPoint.Y + ivvalTotalWidth / 2;
                    vioCanvas.DrawLine(Convert.ToSingle(lvalP0X), Convert.ToSingle(lvalP0Y), Convert.ToSingle(lvalP1X), Convert.ToSingle(lvalP1Y));

                    lvalP0Y = ioPoint.Y;
                    lvalP1Y = lvalP0Y;
                    lvalP0X = ioPoint.X - ivvalTotalWidth / 2;
                    lvalP1X = ioPoint.X + ivvalTotalWidth / 2;
                    vioCanvas.DrawLine(Convert.ToSingle(lvalP0X), Convert.ToSingle(lvalP0Y), Convert.ToSingle(lvalP1X), Convert.ToSingle(lvalP1Y));

                    break;
                case eTipoDrPoint.Tilde:
                    vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
                    // Tilde: left centre to bottom centre, then bottom centre to the top-right
                    // corner.
                    lvalP0X = ioPoint.X - ivvalTotalWidth / 2;
                    lvalP0Y = ioPoint.Y;
                    lvalP1X = ioPoint.X;
                    lvalP1Y = ioPoint.Y + ivvalTotalWidth / 2;
                    vioCanvas.DrawLine(Convert.ToSingle(lvalP0X), Convert.ToSingle(lvalP0Y), Convert.ToSingle(lvalP1X), Convert.ToSingle(lvalP1Y));

                    lvalP0Y = ioPoint.Y + ivvalTotalWidth / 2;
                    lvalP1Y = ioPoint.Y - ivvalTotalWidth / 2;

                    lvalP0X = ioPoint.X;
                    lvalP1X = ioPoint.X + ivvalTotalWidth / 2;
                    vioCanvas.DrawLine(Convert.ToSingle(lvalP0X), Convert.ToSingle(lvalP0Y), Convert.ToSingle(lvalP1X), Convert.ToSingle(lvalP1Y));
                    break;
                case eTipoDrPoint.Cruz45:
                    vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);

                    // Cruz45: top-left to bottom-right, then bottom-left to top-right.
                    lvalP0X = ioPoint.X - ivvalTotalWidth / 2;
                    lvalP0Y = ioPoint.Y - ivvalTotalWidth / 2;
                    lvalP1X = ioPoint.X + ivvalTotalWidth / 2;
                    lvalP1Y = ioPoint.Y + ivvalTotalWidth / 2;
                    vioCanvas.DrawLine(Convert.ToSingle(lvalP0X), Convert.ToSingle(lvalP0Y), Convert.ToSingle(lvalP1X), Convert.ToSingle(lvalP1Y));

                    lvalP0X = ioPoint.X - ivvalTotalWidth / 2;
                    lvalP0Y = ioPoint.Y + ivvalTotalWidth / 2;
                    lvalP1X = ioPoint.X + ivvalTotalWidth / 2;
                    lvalP1Y = ioPoint.Y - ivvalTotalWidth / 2;
                    vioCanvas.DrawLine(Convert.ToSingle(lvalP0X), Convert.ToSingle(lvalP0Y), Convert.ToSingle(lvalP1X), Convert.ToSingle(lvalP1Y));

                    break;
                case eTipoDrPoint.Rombo:
                case eTipoDrPoint.TrianguloHaciaAbajo:
                case eTipoDrPoint.TrianguloHaciaArriba:
                case eTipoDrPoint.TrianguloHaciaArribaYAbajo:
                    List<Siberix.Graphics.Point> lioSiberixPoints = new List<Siberix.Graphics.Point>();


                    // Same vertex list as the GDI+ branch, taken from the first figure.
                    PathFigure lioWpfFigure = mioPathGeometry.Figures[0];

                    lioSiberixPoints.Add(GetSiberixPointDeWpfPoint(lioWpfFigure.StartPoint));

                    foreach (PathSegment lioSegment in lioWpfFigure.Segments)
                    {
                        LineSegment lioLine = lioSegment as LineSegment;
                        lioSiberixPoints.Add(GetSiberixPointDeWpfPoint(lioLine.Point));
                    }

                    // The fill is drawn before the outline, so the outline stays on top.
                    if (ioBrush != null)
                    {
                        vioCanvas.Brush = CyladorShape.GetSiberixBrushDeWpfBrush(ioBrush);
                        vioCanvas.FillPolygon(lioSiberixPoints.ToArray());
                    }

                    if (ioPen != null)
                    {
                        vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
                        vioCanvas.DrawPolygon(lioSiberixPoints.ToArray());
                    }
                    break;
            }
        }

        #endregion

        #endregion

        #region ivblnIntersect

        /// <summary>
        /// Hit testing works only through the delegate shape. Markers without one, such as polygon
        /// kinds and cross or Tilde kinds with no brush, never report an intersection.
        /// </summary>
        public override bool ivblnIntersect(CyladorShape vioCyladorShape)
        {
            if (mioCyladorShape == null) return false;
            return mioCyladorShape.ivblnIntersect(vioCyladorShape);
        }

        public override bool ivblnIntersect(Rect vioRect)
        {
            if (mioCyladorShape == null) return false;
            return mioCyladorShape.ivblnIntersect(vioRect);
        }

        #endregion

        #region Contains

        /// <summary>
        /// With a delegate shape, its own test decides; otherwise the test falls back to the
        /// bounding square. Example: point (10,10), width 6 accepts points from 7 to 13 on both
        /// axes, edges included.
        /// </summary>
        public override bool Contains(Point vioPt)
        {
            if (mioCyladorShape == null)
            {
                Rect lioRectPoint = new Rect(ioPoint.X - ivvalTotalWidth / 2, ioPoint.Y - ivvalTotalWidth / 2, ivvalTotalWidth, ivvalTotalWidth);
                return lioRectPoint.Contains(vioPt);
            }
            else
            {
                return mioCyladorShape.Contains(vioPt);
            }
        }

        #endregion

        #region ToSvg

        /// <summary>
        /// Writes SVG at the final position: one line element per stroke for the line kinds and a
        /// polygon element for the polygon kinds. Every element takes class and id from ioTag when
        /// these are non-empty.
        /// </summary>
        public override void Render(XmlWriter vioXml)
        {
            double lvalX0, lvalX1, lvalY0, lvalY1;
            // The fill string is computed once for all kinds, but only the polygon branch writes
            // it.
            string lvalBrush = GetSVGFillDeWpfBrush(ioBrush, vioXml);

            switch (ieTipoDrPoint)
            {
                case eTipoDrPoint.Circulo:
                case eTipoDrPoint.Cuadrado:
                    // Gives the delegate this marker's tag so its SVG element carries the same
                    // class and id.
                    mioCyladorShape.ioTag = this.ioTag;
                    mioCyladorShape.Render(vioXml);
                    break;
                case eTipoDrPoint.Cruz:
                    lvalX0 = ioPoint.X;
                    lvalX1 = lvalX0;
                    lvalY0 = ioPoint.Y - ivvalTotalWidth / 2;
                    lvalY1 = ioPoint.Y + ivvalTotalWidth / 2;

                    vioXml.WriteStartElement("line");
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
                    // Three decimals in the invariant culture keep a dot as the decimal separator
                    // in any locale; example: 2.5 is written as 2.500.
                    vioXml.WriteAttributeString("x1", lvalX0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", lvalX1.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", lvalY0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", lvalY1.ToString("0.000", CultureInfo.InvariantCulture));
                    // Stroke attributes come from the pen and are written before the element is
                    // closed.
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();

                    // Second Cruz stroke: horizontal through the centre.
                    lvalY0 = ioPoint.Y;
                    lvalY1 = lvalY0;
                    lvalX0 = ioPoint.X - ivvalTotalWidth / 2;
                    lvalX1 = ioPoint.X + ivvalTotalWidth / 2;

                    vioXml.WriteStartElement("line");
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
                    vioXml.WriteAttributeString("x1", lvalX0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", lvalX1.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", lvalY0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", lvalY1.ToString("0.000", CultureInfo.InvariantCulture));
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();

                    break;
                case eTipoDrPoint.Tilde:
                    // First Tilde stroke runs from left centre down to bottom centre.
                    lvalX0 = ioPoint.X - ivvalTotalWidth / 2;
                    lvalX1 = ioPoint.X;
                    lvalY0 = ioPoint.Y;
                    lvalY1 = ioPoint.Y + ivvalTotalWidth / 2;

                    vioXml.WriteStartElement("line");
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
                    vioXml.WriteAttributeString("x1", lvalX0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", lvalX1.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", lvalY0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", lvalY1.ToString("0.000", CultureInfo.InvariantCulture));
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();

                    // Second Tilde stroke runs from bottom centre up to the top-right corner.
                    lvalY0 = ioPoint.Y + ivvalTotalWidth / 2;
                    lvalY1 = ioPoint.Y - ivvalTotalWidth / 2;

                    lvalX0 = ioPoint.X;
                    lvalX1 = ioPoint.X + ivvalTotalWidth / 2;

                    vioXml.WriteStartElement("line");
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
                    vioXml.WriteAttributeString("x1", lvalX0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", lvalX1.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", lvalY0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", lvalY1.ToString("0.000", CultureInfo.InvariantCulture));
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();
                    break;
                case eTipoDrPoint.Cruz45:
                    // First Cruz45 diagonal runs from top-left to bottom-right.
                    lvalX0 = ioPoint.X - ivvalTotalWidth / 2;
                    lvalX1 = ioPoint.X + ivvalTotalWidth / 2;
                    lvalY0 = ioPoint.Y - ivvalTotalWidth / 2;
                    lvalY1 = ioPoint.Y + ivvalTotalWidth / 2;

                    vioXml.WriteStartElement("line");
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
                    vioXml.WriteAttributeString("x1", lvalX0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", lvalX1.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", lvalY0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", lvalY1.ToString("0.000", CultureInfo.InvariantCulture));
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();

                    // Second Cruz45 diagonal runs from bottom-left to top-right.
                    lvalX0 = ioPoint.X - ivvalTotalWidth / 2;
                    lvalX1 = ioPoint.X + ivvalTotalWidth / 2;
                    lvalY0 = ioPoint.Y + ivvalTotalWidth / 2;
                    lvalY1 = ioPoint.Y - ivvalTotalWidth / 2;

                    vioXml.WriteStartElement("line");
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
                    vioXml.WriteAttributeString("x1", lvalX0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("x2", lvalX1.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y1", lvalY0.ToString("0.000", CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y2", lvalY1.ToString("0.000", CultureInfo.InvariantCulture));
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();
                    break;
                case eTipoDrPoint.Rombo:
                case eTipoDrPoint.TrianguloHaciaAbajo:
                case eTipoDrPoint.TrianguloHaciaArriba:
                case eTipoDrPoint.TrianguloHaciaArribaYAbajo:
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

                    List<string> lioSVGPointstr = new List<string>();
                    PathFigure lioWpfFigure = mioPathGeometry.Figures[0];

                    // Points are space-separated x,y pairs beginning at the figure's start point.
                    // An SVG polygon closes itself, so the first vertex is not repeated.
                    lioSVGPointstr.Add(lioWpfFigure.StartPoint.X.ToString("0.000", CultureInfo.InvariantCulture) + ","
                         + lioWpfFigure.StartPoint.Y.ToString("0.000", CultureInfo.InvariantCulture));

                    foreach (PathSegment lioSegment in lioWpfFigure.Segments)
                    {
                        LineSegment lioLine = lioSegment as LineSegment;
                        lioSVGPointstr.Add(lioLine.Point.X.ToString("0.000", CultureInfo.InvariantCulture) + ","
                        + lioLine.Point.Y.ToString("0.000", CultureInfo.InvariantCulture));
                    }

                    vioXml.WriteAttributeString("points", String.Join(" ", lioSVGPointstr.ToArray()));
                    // Without a brush, a fully transparent fill is written, because SVG fills a
                    // polygon black when no fill is given.
                    if (ioBrush != null)
                        vioXml.WriteAttributeString("fill", lvalBrush);
                    else
                        vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");
                    GetSVGStrokeDeWpfPen(ioPen, vioXml);
                    vioXml.WriteEndElement();

                    break;
            }
        }

        #endregion
    }
}
