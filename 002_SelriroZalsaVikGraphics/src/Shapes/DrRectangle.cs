/*
 * Holds an axis-aligned rectangle, optionally rounded and optionally animated, and draws it to
 * WPF, GDI+, a Siberix canvas and SVG. Only WPF output uses the animation, and only WPF and the
 * Siberix outline use the corner radius; everything else, hit testing included, works from ioRect.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using Siberix.Report;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
	public class DrRectangle : CyladorShape
	{
		public override ICyladorDVTag ioTag { get; set; }

		public Rect ioRect;
		/// <summary>
		/// Start rectangle for the animated constructor; WPF draws this one with the clock instead
		/// of ioRect.
		/// </summary>
		public Rect ioRectOrigen;
		public Brush ioBrush = null;
		public Pen ioPen = null;
		/// <summary>
		/// Zero means square corners; any other value is used as both the X and the Y radius.
		/// </summary>
		public double ivvalRadious = 0;

		/// <summary>
		/// Set only by the animation constructor; null selects the static WPF drawing.
		/// </summary>
		RectAnimation mioAnim = null;

		public DrRectangle(Rect vioRect, Pen vioPen, Brush vioBrush) 
		{
			ioRect = vioRect;
			ioBrush = vioBrush;
			ioPen = vioPen;
		}

		public DrRectangle(Rect vioRect, Pen vioPen, Brush vioBrush, RectAnimation vioAnim, Rect vioRectOrigen)
		{
			ioRect = vioRect;
			ioBrush = vioBrush;
			ioPen = vioPen;
			this.mioAnim = vioAnim;
			this.ioRectOrigen = vioRectOrigen;
		}

		public override void Render(DrawingContext vioCtx)
		{
			if (ivvalRadious == 0)
			{
				if (mioAnim != null)
				{
					// A new clock is created from the animation on each Render call and handed to
					// WPF along with the origin rectangle.
					AnimationClock mioClock = mioAnim.CreateClock();
					vioCtx.DrawRectangle(ioBrush, ioPen, ioRectOrigen, mioClock);
				}
				else
				{
					vioCtx.DrawRectangle(ioBrush, ioPen, ioRect);
				}
			}
			else
			{
				if (mioAnim != null)
				{
					AnimationClock mioClock = mioAnim.CreateClock();
					// The null clocks leave the corner radii fixed while the rectangle itself
					// animates.
					vioCtx.DrawRoundedRectangle(ioBrush, ioPen, ioRectOrigen, 
						mioClock, ivvalRadious, null, ivvalRadious, null);
				}
				else
				{
					vioCtx.DrawRoundedRectangle(ioBrush, ioPen, ioRect, ivvalRadious, ivvalRadious);
				}
			}
		}

		public override void Render(System.Drawing.Graphics vioG)
		{
			// GDI+ draws ioRect with square corners whatever the radius or animation; the brush
			// converter also receives the rectangle.
			System.Drawing.RectangleF mioRectF = CyladorShape.GetGDIRectDeWpfRect(ioRect);
			if (ioBrush != null)
			{
				System.Drawing.Brush mioBrush = CyladorShape.GetGDIBrushDeWpfBrush(ioBrush, mioRectF);
				vioG.FillRectangle(mioBrush, mioRectF);
				mioBrush.Dispose();
			}

			

			if (ioPen != null)
			{
				System.Drawing.Pen mioPen = CyladorShape.GetGDIPenDeWpfPen(ioPen);
				vioG.DrawRectangle(mioPen, mioRectF.Left, mioRectF.Top, mioRectF.Width, mioRectF.Height);
				mioPen.Brush.Dispose();
				mioPen.Dispose();
			}
		}

		public override void Render(Siberix.Report.ICanvas vioCanvas)
		{
			System.Drawing.RectangleF mioRectF = CyladorShape.GetGDIRectDeWpfRect(ioRect);
			if (ioBrush != null)
			{
				vioCanvas.Brush = CyladorShape.GetSiberixBrushDeWpfBrush(ioBrush);
				// The fill is always a plain rectangle; only the outline below honours
				// ivvalRadious.
				vioCanvas.FillRectangle(mioRectF.Left, mioRectF.Top, mioRectF.Width, mioRectF.Height);
			}

			if (ioPen != null)
			{
				vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
				if (ivvalRadious == 0)
				{
					vioCanvas.DrawRectangle(mioRectF.Left, mioRectF.Top, mioRectF.Width, mioRectF.Height);
				}
				else
				{
					vioCanvas.DrawRoundRect(mioRectF.Left, mioRectF.Top, mioRectF.Width, mioRectF.Height, Convert.ToSingle(ivvalRadious), Convert.ToSingle(ivvalRadious));
				}
			}
		}

		public override bool ivblnIntersect(CyladorShape vioCyladorShape)
		{
			// Hit and intersection tests use ioRect, never the animation's origin rectangle.
			return vioCyladorShape.ivblnIntersect(ioRect);
		}

		public override bool ivblnIntersect(Rect vioRect)
		{
			return vioRect.IntersectsWith(ioRect);
		}

		public override bool Contains(Point vioPt)
		{
			return ioRect.Contains(vioPt);
		}

		public override void Render(System.Xml.XmlWriter vioXml)
		{
			string fill = CyladorShape.GetSVGFillDeWpfBrush(ioBrush, vioXml);

			vioXml.WriteStartElement("rect");
			if (ioTag != null )
			{
				if (!string.IsNullOrEmpty(ioTag.ivstrSvgClass))
				{
					vioXml.WriteAttributeString("class", ioTag.ivstrSvgClass);
				}
				if (!string.IsNullOrEmpty(ioTag.ivstrSvgId))
				{
					vioXml.WriteAttributeString("id", ioTag.ivstrSvgId);
				}
			}
			// Geometry is written as x, y, width and height with three decimals in invariant
			// culture; no corner radius is emitted.
			vioXml.WriteAttributeString("x", ioRect.Left.ToString("0.000", CultureInfo.InvariantCulture));
			vioXml.WriteAttributeString("y", ioRect.Top.ToString("0.000", CultureInfo.InvariantCulture));
			vioXml.WriteAttributeString("width", ioRect.Width.ToString("0.000", CultureInfo.InvariantCulture));
			vioXml.WriteAttributeString("height", ioRect.Height.ToString("0.000", CultureInfo.InvariantCulture));
			if (ioBrush != null) vioXml.WriteAttributeString("fill", fill);
			else vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");
			CyladorShape.GetSVGStrokeDeWpfPen(ioPen, vioXml);
			vioXml.WriteEndElement();// rect
		}
	}
}
