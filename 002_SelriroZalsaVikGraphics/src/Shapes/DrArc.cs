/*
 * Builds an annular sector, or a plain circular arc when both radii match, from a centre, start
 * and end angles in radians and two radii, then renders that one shape to WPF, GDI+, a Siberix
 * canvas and SVG. The constructor does all the geometry work once. It stores the corner points in
 * maoPoints and builds the WPF PathGeometry, and every Render overload and hit test reads only
 * those stored results plus the brush and pen. Radii and angles are fixed after construction,
 * while ioBrush, ioPen, ioTag and mioPathGeometry are public and can be changed later.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Siberix.Report;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
	public class DrArc : CyladorShape
	{
		public override ICyladorDVTag ioTag { get; set; }

		/// <summary>
		/// Built once by the constructor; WPF rendering, Contains and both intersection tests read
		/// it.
		/// </summary>
		public PathGeometry mioPathGeometry;
		private Point mioPtCenter;
		private double mivvalRadiousInternal = 0;
		private double mivvalRadiousExternal = 0;
		private double mivvalFiStart = 0;
		private double mivvalFiEnd = 0;
		private Rect mioBoundingRect;
		public Brush ioBrush = null;
		public Pen ioPen = null;
		/// <summary>
		/// Holds two points (the arc ends) when the radii are equal, otherwise four corners in the
		/// order inner start, outer start, outer end, inner end; GDI+ and SVG output walk these.
		/// </summary>
		private Point[] maoPoints = null;

		public DrArc(Point vioPtCenter, double vivvalFiStart, double vivvalFiEnd, double vivvalRadiousInternal, double vivvalRadiousExternal, Pen vioPen, Brush vioBrush)
		{
			mioPtCenter = vioPtCenter;
			mivvalFiStart = vivvalFiStart;
			mivvalFiEnd = vivvalFiEnd;
			mivvalRadiousExternal = vivvalRadiousExternal;
			mivvalRadiousInternal = vivvalRadiousInternal;

			// Large-arc flag for the WPF ArcSegment: a sweep over half a turn must go the long way
			// round. Start 0 and end 3π/2 give 4.71 > 3.14, so true; end π/2 gives false.
			bool isLargeArc = Math.Abs(mivvalFiEnd - mivvalFiStart) > Math.PI;

			mioPathGeometry = new PathGeometry();
			PathFigure mioPathFigure = new PathFigure();

			// Equal radii yield an open two-point arc with no line segments; only the other branch
			// computes the corner box and closes and fills the figure.
			if (mivvalRadiousExternal == mivvalRadiousInternal)
			{
				maoPoints = new Point[2];
				// Angles follow the ring-sector convention below: Sin for X and Cos for Y, so 0
				// points straight up and angles grow clockwise. With radius 10 and angle 0 the
				// point lies at center plus (0, -10).
				maoPoints[0] = new Point(vioPtCenter.X + vivvalRadiousInternal * Math.Sin(vivvalFiStart), vioPtCenter.Y - vivvalRadiousInternal * Math.Cos(vivvalFiStart));
				maoPoints[1] = new Point(vioPtCenter.X + vivvalRadiousInternal * Math.Sin(vivvalFiEnd), vioPtCenter.Y - vivvalRadiousInternal * Math.Cos(vivvalFiEnd));
				mioPathFigure.StartPoint = maoPoints[0];
				mioPathFigure.Segments.Add(
					new ArcSegment(
						maoPoints[1],
						new Size(vivvalRadiousExternal, vivvalRadiousExternal),
						0,
						isLargeArc,
						SweepDirection.Clockwise,
						true
						)
				);
			}
			else
			{
				// With centre (0,0), inner radius 5, outer radius 10, start 0 and end π/2, the
				// corners come out as (0,-5), (0,-10), (10,0) and (5,0), give or take cosine
				// rounding.
				maoPoints = new Point[4];
				maoPoints[0] = new Point(vioPtCenter.X + vivvalRadiousInternal * Math.Sin(vivvalFiStart), vioPtCenter.Y - vivvalRadiousInternal * Math.Cos(vivvalFiStart));
				maoPoints[1] = new Point(vioPtCenter.X + vivvalRadiousExternal * Math.Sin(vivvalFiStart), vioPtCenter.Y - vivvalRadiousExternal * Math.Cos(vivvalFiStart));
				maoPoints[2] = new Point(vioPtCenter.X + vivvalRadiousExternal * Math.Sin(vivvalFiEnd), vioPtCenter.Y - vivvalRadiousExternal * Math.Cos(vivvalFiEnd));
				maoPoints[3] = new Point(vioPtCenter.X + vivvalRadiousInternal * Math.Sin(vivvalFiEnd), vioPtCenter.Y - vivvalRadiousInternal * Math.Cos(vivvalFiEnd));

				mioPathFigure.StartPoint = maoPoints[0];

				mioPathFigure.Segments.Add(new LineSegment(maoPoints[1], true));
				// ***el tratament de ArcSegment amb angles exactes de 0 , 90 , 180 , ... graus no funciona en Wpf ***
				if (Math.Round(maoPoints[1].X, 2) == (Math.Round(maoPoints[2].X, 2)) && Math.Round(maoPoints[1].Y, 2) == (Math.Round(maoPoints[2].Y, 2))) maoPoints[2].Offset(-1, 0);
				// The nudge above moves the outer end 1 unit left when it matches the outer start
				// to two decimals, as with a sweep from 0 to 2π, so this arc segment never gets
				// identical end points; the moved point stays in maoPoints for the other outputs.
				mioPathFigure.Segments.Add(
					new ArcSegment(
						maoPoints[2],
						new Size(vivvalRadiousExternal, vivvalRadiousExternal),
						0,
						isLargeArc,
						SweepDirection.Clockwise,
						true
						)
				);
				mioPathFigure.Segments.Add(new LineSegment(maoPoints[3], true));
				// The inner edge runs back counterclockwise to the first corner, so the outline
				// goes out along the start ray, clockwise on the outer circle, in along the end
				// ray and back along the inner circle.
				mioPathFigure.Segments.Add(
					new ArcSegment(
						maoPoints[0],
						new Size(vivvalRadiousInternal, vivvalRadiousInternal),
						0,
						isLargeArc,
						SweepDirection.Counterclockwise,
						true
						)
				);
				CalculateOuterBounds();
				mioPathFigure.IsClosed = true;
				if (vioBrush != null) mioPathFigure.IsFilled = true;
			}
			mioPathGeometry.Figures.Add(mioPathFigure);

			ioBrush = vioBrush;
			ioPen = vioPen;
		}

		public override void Render(DrawingContext vioCtx)
		{
			// WPF accepts a null brush or pen here, drawing just the outline or just the fill.
			vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);
		}

		public override void Render(System.Drawing.Graphics vioG)
		{
			// GDI+ output joins the stored points with straight edges instead of arcs, so a ring
			// sector becomes a quadrilateral and a plain arc a single chord; each converted brush
			// and pen is disposed right after use.
			System.Collections.Generic.List<System.Drawing.PointF> mioLst = new System.Collections.Generic.List<System.Drawing.PointF>(maoPoints.Length);
			foreach (System.Windows.Point mioPt in maoPoints) mioLst.Add(CyladorShape.GetGDIPointDeWpfPoint(mioPt));

			System.Drawing.PointF[] maoPt = mioLst.ToArray();
			if (ioBrush != null)
			{
				System.Drawing.Brush mioBrush = CyladorShape.GetGDIBrushDeWpfBrush(ioBrush);
				vioG.FillPolygon(mioBrush, maoPt);
				mioBrush.Dispose();
			}

			if (ioPen != null)
			{
				System.Drawing.Pen mioPen = CyladorShape.GetGDIPenDeWpfPen(ioPen);
				vioG.DrawPolygon(mioPen, maoPt);
				mioPen.Brush.Dispose();
				mioPen.Dispose();
			}
		}

		public override void Render(ICanvas vioCanvas)
		{
			// Top-left corner of the outer circle's bounding square; the canvas arc call takes
			// that corner plus a width and height of twice the outer radius.
			Siberix.Graphics.Point ptPos = CyladorShape.GetSiberixPointDeWpfPoint(new Point(mioPtCenter.X - mivvalRadiousExternal, mioPtCenter.Y - mivvalRadiousExternal));
			float fltStart;
			float fltSweepAngle;

			if (mivvalRadiousExternal == mivvalRadiousInternal)
			{
				// For a plain arc, the end angle goes in first and the start angle second, both
				// converted to degrees with no shift.
				fltStart = Convert.ToSingle(mivvalFiEnd * 180 / Math.PI);
				fltSweepAngle = Convert.ToSingle(mivvalFiStart * 180 / Math.PI);
				if (ioPen != null)
				{
					vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
				}

				vioCanvas.DrawArc(ptPos.X, ptPos.Y, 2 * Convert.ToSingle(mivvalRadiousExternal), 2 * Convert.ToSingle(mivvalRadiousExternal), fltStart,
					fltSweepAngle, Siberix.Graphics.PaintMode.Stroke);
				return;
			}
			// Stroke is the fallback when neither brush nor pen is set; both together give
			// StrokeAndFill, and a brush alone gives Fill.
			Siberix.Graphics.PaintMode enmPaint = Siberix.Graphics.PaintMode.Stroke;
			if (ioBrush != null)
			{
				vioCanvas.Brush = CyladorShape.GetSiberixBrushDeWpfBrush(ioBrush);
			}

			if (ioPen != null)
			{
				vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
			}

			if (ioBrush != null && ioPen != null) { enmPaint = Siberix.Graphics.PaintMode.StrokeAndFill; }
			else if (ioBrush != null) { enmPaint = Siberix.Graphics.PaintMode.Fill; }
			else if (ioPen != null) { enmPaint = Siberix.Graphics.PaintMode.Stroke; }


			// Subtracting π/2 turns the up-is-zero angles into degrees from the positive X axis,
			// so start 0 becomes -90 and end π/2 becomes 0. Only the outer radius reaches the
			// canvas call.
			fltStart = Convert.ToSingle((-Math.PI / 2 + mivvalFiStart) * 180 / Math.PI);
			fltSweepAngle = Convert.ToSingle((-Math.PI / 2 + mivvalFiEnd) * 180 / Math.PI);

			vioCanvas.DrawArc(ptPos.X, ptPos.Y, 2 * Convert.ToSingle(mivvalRadiousExternal), 2 * Convert.ToSingle(mivvalRadiousExternal), fltStart,
				fltSweepAngle, enmPaint);
		}

		public override void Render(System.Xml.XmlWriter vioXml)
		{
			System.Collections.Generic.List<string> mioLst = new System.Collections.Generic.List<string>();
			// Fill is resolved before the path element opens, so anything the helper writes to
			// vioXml lands ahead of the element, not inside it.
			string fill = CyladorShape.GetSVGFillDeWpfBrush(ioBrush, vioXml);

			vioXml.WriteStartElement("path");
			if (ioTag != null)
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

			// Same large-arc rule as the constructor, written as the SVG flag 1 or 0.
			string large = Math.Abs(mivvalFiEnd - mivvalFiStart) > Math.PI ? "1" : "0";
			string rExt = mivvalRadiousExternal.ToString("0.000", CultureInfo.InvariantCulture);
			string rInt = mivvalRadiousInternal.ToString("0.000", CultureInfo.InvariantCulture);
			mioLst.Add("M " + GetSVGPointDePoint(maoPoints[0]));
			// Outer arcs use SVG sweep flag 1 and the inner return arc uses 0, matching the
			// clockwise and counterclockwise WPF segments.
			if (maoPoints.Length == 2)
			{
				mioLst.Add("A " + rExt + "," + rExt + " 0 " + large + ",1 " + GetSVGPointDePoint(maoPoints[1]));
			}
			else
			{
				mioLst.Add("L " + GetSVGPointDePoint(maoPoints[1]));
				mioLst.Add("A " + rExt + "," + rExt + " 0 " + large + ",1 " + GetSVGPointDePoint(maoPoints[2]));
				mioLst.Add("L " + GetSVGPointDePoint(maoPoints[3]));
				mioLst.Add("A " + rInt + "," + rInt + " 0 " + large + ",0 " + GetSVGPointDePoint(maoPoints[0]) + " Z");
			}

			vioXml.WriteAttributeString("d", string.Join(" ", mioLst.ToArray()));

			// A sector with no brush is written with a fully transparent fill instead of leaving
			// the fill attribute out.
			if (ioBrush != null) vioXml.WriteAttributeString("fill", fill);
			else vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");

			CyladorShape.GetSVGStrokeDeWpfPen(ioPen, vioXml);
			vioXml.WriteEndElement(); // path
		}

		public override bool Contains(Point vioPt)
		{
			// Hit testing uses the WPF geometry's fill region, so a point between both radii and
			// both angles counts, but one inside the inner radius does not.
			if (mioPathGeometry.FillContains(vioPt)) return true;
			return false;
		}

		public override bool ivblnIntersect(CyladorShape vioCyladorShape)
		{
			// Double dispatch: hands this arc's geometry bounds to the other shape's rectangle
			// test, so the other shape's own extent logic decides.
			return vioCyladorShape.ivblnIntersect(mioPathGeometry.Bounds);
		}

		public override bool ivblnIntersect(Rect vioRect)
		{
			// Uses the tight WPF geometry bounds, which include the arc's bulge, not the corner
			// box from CalculateOuterBounds.
			return mioPathGeometry.Bounds.IntersectsWith(vioRect);
		}

		/// <summary>
		/// Boxes only the corner points, so an outer arc bulging past them lies outside
		/// mioBoundingRect; corners (0,-5), (0,-10), (10,0), (5,0) give a box from (0,-10) to
		/// (10,0).
		/// </summary>
		private void CalculateOuterBounds()
		{
			double mivvalLeft, mivvalRight;
			mivvalLeft = mivvalRight = maoPoints[0].X;

			double mivvalTop, mivvalBottom;
			mivvalTop = mivvalBottom = maoPoints[0].Y;

			foreach (Point mioPt in maoPoints)
			{
				if (mivvalLeft > mioPt.X) mivvalLeft = mioPt.X;
				if (mivvalRight < mioPt.X) mivvalRight = mioPt.X;
				if (mivvalTop > mioPt.Y) mivvalTop = mioPt.Y;
				if (mivvalBottom < mioPt.Y) mivvalBottom = mioPt.Y;
			}

			mioBoundingRect = new Rect(new Point(mivvalLeft, mivvalTop), new Point(mivvalRight, mivvalBottom));
		}
	}
}
