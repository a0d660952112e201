/*
 * Stores one ellipse as a center and two radii and draws it to four targets: a WPF DrawingContext,
 * a GDI+ Graphics, a Siberix ICanvas and an SVG XmlWriter. The constructors take either a center
 * with radii or a bounding Rect. The animating overloads also store starting values and WPF
 * animations, and only the DrawingContext path reads them. Hit testing and rectangle intersection
 * use the plain center and radii, never the starting values. The GDI+ and ICanvas paths skip the
 * fill when the brush is null and the outline when the pen is null.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    using Siberix.Report;

    public class DrEllipse : CyladorShape
    {
        /// <summary>
        /// Center read by the non-animated WPF path, the GDI+, ICanvas and SVG output, and the hit
        /// tests.
        /// </summary>
        public Point ioPointCenter;
        /// <summary>
        /// Base center passed to DrawEllipse next to the center clock; read only while mivblnAnimar
        /// is true.
        /// </summary>
        public Point ioPointCenterOrigen;

        /// <summary>
        /// Half-width and half-height, not diameters; the GDI+ and ICanvas paths double them to get
        /// the box size.
        /// </summary>
        public double ivvalRadiousX;
        public double ivvalRadiousY;

        /// <summary>
        /// Base radii for the animated draw. Render overwrites each with the plain radius whenever
        /// that axis has no animation, so they need not be set in that case.
        /// </summary>
        public double ivvalRadiousXOrigen;
        public double ivvalRadiousYOrigen;

        public Pen ioPen = null;
        public Brush ioBrush = null;
        private System.Windows.Media.Animation.PointAnimation mioAnim = null;
        private System.Windows.Media.Animation.DoubleAnimation mioAnimRX = null;
        private System.Windows.Media.Animation.DoubleAnimation mioAnimRY = null;
        /// <summary>
        /// Set only by the animating constructors; it picks the clock-driven branch in the WPF
        /// Render.
        /// </summary>
        private bool mivblnAnimar = false;

        public DrEllipse(Point vioPointCenter, double vivvalRadiousX, double vivvalRadiousY, Pen vioPen, Brush vioBrush) 
        {
            ioPen = vioPen;
            ioPointCenter = vioPointCenter;
            ivvalRadiousX = vivvalRadiousX;
            ivvalRadiousY = vivvalRadiousY;
            ioBrush = vioBrush;
        }

        /// <summary>
        /// Turns on the animated branch with a center animation only. The radius animations stay
        /// null, so Render falls back to the plain radii.
        /// </summary>
        public DrEllipse(Point vioPointCenter, double vivvalRadiousX, double vivvalRadiousY, Pen vioPen, Brush vioBrush, System.Windows.Media.Animation.PointAnimation vioAnim, Point vioPointCenterOrigen)
            : this(vioPointCenter, vivvalRadiousX, vivvalRadiousY, vioPen, vioBrush)
        {
            mioAnim = vioAnim;
            ioPointCenterOrigen = vioPointCenterOrigen;
            mivblnAnimar = true;
        }

        /// <summary>
        /// Adds a separate animation and base value for each radius on top of the center animation.
        /// </summary>
        public DrEllipse(Point vioPointCenter, double vivvalRadiousX, double vivvalRadiousY, Pen vioPen, Brush vioBrush, System.Windows.Media.Animation.PointAnimation vioAnimPointCenter, Point vioPointCenterOrigen, System.Windows.Media.Animation.DoubleAnimation vioAnimRadiousX, double vivvalRadiousXOrigen,  System.Windows.Media.Animation.DoubleAnimation vioAnimRadiousY, double vivvalRadiousYOrigen)
            : this(vioPointCenter, vivvalRadiousX, vivvalRadiousY, vioPen, vioBrush, vioAnimPointCenter,  vioPointCenterOrigen)
        {
            this.mioAnimRX = vioAnimRadiousX;
            this.mioAnimRY = vioAnimRadiousY;
            this.ivvalRadiousXOrigen = vivvalRadiousXOrigen;
            this.ivvalRadiousYOrigen = vivvalRadiousYOrigen;
            this.ioPointCenterOrigen = vioPointCenterOrigen;
        }

        /// <summary>
        /// Converts a bounding box into the center and radii form. Rect(10, 20, 40, 30) gives
        /// center (30, 35), radius X 20 and radius Y 15.
        /// </summary>
        public DrEllipse(Rect vioRect, Pen vioPen, Brush vioBrush)
            :this(new Point((vioRect.Left + vioRect.Right)/2, (vioRect.Top + vioRect.Bottom)/2) 
                 ,vioRect.Width / 2
                 ,vioRect.Height / 2
                 ,vioPen
                 ,vioBrush)
        {}

        /// <summary>
        /// Animated shapes go to the DrawEllipse overload that takes a base value and an
        /// AnimationClock for each of center, radius X and radius Y. A null clock leaves that value
        /// at its base.
        /// </summary>
        public override void Render(DrawingContext vioCtx)
        {
            if (this.mivblnAnimar)
            {
                // A fresh clock is created from each animation on every Render call.
                System.Windows.Media.Animation.AnimationClock ioClockCenter= null;
                System.Windows.Media.Animation.AnimationClock ioClockRadiousX = null;
                System.Windows.Media.Animation.AnimationClock ioClockRadiousY = null;

                if (this.mioAnim != null)
                    ioClockCenter = this.mioAnim.CreateClock();

                if (this.mioAnimRX != null)
                {
                    ioClockRadiousX = this.mioAnimRX.CreateClock();
                }
                else
                {
                    // With no radius animation, copying the plain radius into the base value keeps
                    // the animated draw at the shape's actual size.
                    this.ivvalRadiousXOrigen = this.ivvalRadiousX;
                }

                if (this.mioAnimRY != null)
                    ioClockRadiousY = this.mioAnimRY.CreateClock();
                else
                {
                    this.ivvalRadiousYOrigen = this.ivvalRadiousY;
                }

                // The center always comes from ioPointCenterOrigen here, whether or not a center
                // animation exists.
                vioCtx.DrawEllipse( this.ioBrush
                                  , this.ioPen
                                  , this.ioPointCenterOrigen
                                  , ioClockCenter
                                  , this.ivvalRadiousXOrigen
                                  , ioClockRadiousX
                                  , this.ivvalRadiousYOrigen
                                  , ioClockRadiousY
                                  );
            }
            else
                vioCtx.DrawEllipse(ioBrush, ioPen, this.ioPointCenter, ivvalRadiousX, ivvalRadiousY);
        }

        /// <summary>
        /// GDI+ wants the top-left corner and size, so the rectangle is derived from the center.
        /// Center (50, 40) with radii 20 and 10 gives x 30, y 30, width 40, height 20.
        /// </summary>
        public override void Render(System.Drawing.Graphics vioG)
        {
            System.Drawing.PointF ioPointF = CyladorShape.GetGDIPointDeWpfPoint(ioPointCenter);
            System.Drawing.RectangleF ioRectF = new System.Drawing.RectangleF( Convert.ToSingle(ioPointF.X - ivvalRadiousX    )
                                               , Convert.ToSingle(ioPointF.Y - ivvalRadiousY    )
                                               , Convert.ToSingle(2*ivvalRadiousX               )
                                               , Convert.ToSingle(2*ivvalRadiousY               ) );
            if (this.ioBrush != null)
            {
                // The rectangle is passed along with the WPF brush to the brush converter.
                System.Drawing.Brush ioDrawingBrush = CyladorShape.GetGDIBrushDeWpfBrush(ioBrush, ioRectF);
                vioG.FillEllipse(ioDrawingBrush, ioRectF.X, ioRectF.Y, ioRectF.Width, ioRectF.Height);
                // The converted brush is disposed right after the fill, so each call pays for a
                // new one.
                ioDrawingBrush.Dispose();
            }
            // The fill runs before the outline, so the stroke is painted on top of it.
            if (this.ioPen != null)
            {
                System.Drawing.Pen ioDrawingPen = CyladorShape.GetGDIPenDeWpfPen(this.ioPen);
                vioG.DrawEllipse(ioDrawingPen, ioRectF);
                // Both the pen and its Brush are disposed once the outline is drawn.
                ioDrawingPen.Brush.Dispose();
                ioDrawingPen.Dispose();
            }
        }

        /// <summary>
        /// Uses the same center-to-rectangle math as the GDI+ path, then sets the canvas Brush and
        /// Pen properties before each call that uses them.
        /// </summary>
        public override void Render(ICanvas vioCanvas)
        {
            System.Drawing.PointF ioPointF = CyladorShape.GetGDIPointDeWpfPoint(ioPointCenter);
            System.Drawing.RectangleF ioRectF = new System.Drawing.RectangleF(Convert.ToSingle(ioPointF.X - ivvalRadiousX)
                                               , Convert.ToSingle(ioPointF.Y - ivvalRadiousY)
                                               , Convert.ToSingle(2 * ivvalRadiousX)
                                               , Convert.ToSingle(2 * ivvalRadiousY));
            if (this.ioBrush != null)
            {
                vioCanvas.Brush = CyladorShape.GetSiberixBrushDeWpfBrush(ioBrush);
                vioCanvas.FillEllipse( ioRectF.Left    , ioRectF.Top
                                     , ioRectF.Width   , ioRectF.Height);
            }
            if (this.ioPen != null)
            {
                vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(this.ioPen);
                vioCanvas.DrawEllipse( ioRectF.Left    , ioRectF.Top
                                     , ioRectF.Width   , ioRectF.Height);
            }
        }

        /// <summary>
        /// Tests against a circle whose radius is the larger of the two radii, with a strict
        /// less-than. For radii 20 and 10, a point 15 units straight above the center counts as
        /// inside.
        /// </summary>
        public override bool Contains(Point vioPt)
        {
            if (ivvalRadiousX > ivvalRadiousY)
                return (vioPt - ioPointCenter).Length < ivvalRadiousX;
            else
                return (vioPt - ioPointCenter).Length < ivvalRadiousY;
        }

        public override bool ivblnIntersect(CyladorShape vioCyladorShape)
        {
            // Builds the ellipse's axis-aligned bounding box from its two opposite corners. The
            // intersection tests work on that box, not on the curve.
            Point ioPointECorner1 = new Point(ioPointCenter.X - ivvalRadiousX, ioPointCenter.Y - ivvalRadiousY);
            Point ioPointECorner2 = new Point(ioPointCenter.X + ivvalRadiousX, ioPointCenter.Y + ivvalRadiousY);
            Rect ioERect = new Rect(ioPointECorner1, ioPointECorner2);

            // Only a DrRectangle gets an answer. Any other shape type, DrText included, reaches
            // the NotImplementedException.
            if (vioCyladorShape is DrRectangle)
            {
                return ((vioCyladorShape as DrRectangle).ioRect.IntersectsWith(ioERect));
            }
            else if(vioCyladorShape is DrText)
            {
                
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// True when the given rectangle overlaps the bounding box, so a rectangle that touches
        /// only a box corner outside the curve still counts.
        /// </summary>
        public override bool  ivblnIntersect(Rect vioRect)
        {
            Point ioPointECorner1 = new Point(ioPointCenter.X - ivvalRadiousX, ioPointCenter.Y - ivvalRadiousY);
            Point ioPointECorner2 = new Point(ioPointCenter.X + ivvalRadiousX, ioPointCenter.Y + ivvalRadiousY);
            Rect ioERect = new Rect(ioPointECorner1, ioPointECorner2);
            return (vioRect.IntersectsWith(ioERect));
        }

        public override ICyladorDVTag ioTag { get; set; }

        #region Interfaz ICyladorSVGRenderer
        public override void Render(System.Xml.XmlWriter vioXml)
        {

            // Receives the writer and runs before ellipse is opened, so anything it writes falls
            // outside that element.
            string vstrFill = CyladorShape.GetSVGFillDeWpfBrush(this.ioBrush, vioXml);

            vioXml.WriteStartElement("ellipse");

            // The class and id attributes come from the tag and are skipped when the tag is null
            // or the value is empty.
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
            // Invariant culture with three decimals keeps a dot separator in every locale, so 12.5
            // is written as "12.500".
            vioXml.WriteAttributeString("cx", this.ioPointCenter.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
            vioXml.WriteAttributeString("cy", this.ioPointCenter.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
            vioXml.WriteAttributeString("rx", this.ivvalRadiousX.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
            vioXml.WriteAttributeString("ry", this.ivvalRadiousY.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
            // A null brush writes an explicit transparent fill, because SVG fills shapes black
            // when fill is left out.
            if (this.ioBrush != null)
                vioXml.WriteAttributeString("fill", vstrFill);
            else
                vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");
            CyladorShape.GetSVGStrokeDeWpfPen(this.ioPen, vioXml);

            vioXml.WriteEndElement();
        }

        #endregion
    }
}
