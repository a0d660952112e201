/*
 * Holds a closed polygon given as a point array and draws it to WPF, GDI+, a Siberix canvas and
 * SVG from the same vertices. The constructor builds the WPF path and an axis-aligned bounding box
 * once. Hit testing combines that box with an even-odd ray test, while both intersection tests use
 * the box alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Siberix.Report;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
	public class DrPolygon : CyladorShape
	{
		public PathGeometry mioPathGeometry;
		private Rect mioBoundingRect;
		public Brush ioBrush = null;
		public Pen ioPen = null;
		/// <summary>
		/// Keeps the caller's array itself, so later edits to it change GDI+, Siberix and SVG
		/// output and Contains, but not the WPF path already built, which copied the point values.
		/// </summary>
		private Point[] maoPoints = null;
		public override ICyladorDVTag ioTag { get; set; }

		/// <summary>
		/// Needs at least one point, since element 0 becomes the start point and seeds the box; the
		/// closing edge back to it comes from IsClosed, not from a repeated point.
		/// </summary>
		public DrPolygon(Point[] vaoPoints, Pen vioPen, Brush vioBrush)
		{
			maoPoints = vaoPoints;
			mioPathGeometry = new PathGeometry();
			PathFigure mioPathFigure = new PathFigure();
			mioPathFigure.StartPoint = vaoPoints[0];
			for (int i = 1; i < vaoPoints.Length; i++) mioPathFigure.Segments.Add(new LineSegment(vaoPoints[i], true));

			CalculateOuterBounds();
			mioPathFigure.IsClosed = true;
			if (vioBrush != null) mioPathFigure.IsFilled = true;
			mioPathGeometry.Figures.Add(mioPathFigure);
			ioBrush = vioBrush;
			ioPen = vioPen;
		}

		public override void Render(DrawingContext vioCtx)
		{
			vioCtx.DrawGeometry(ioBrush, ioPen, mioPathGeometry);
		}

		public override void Render(System.Drawing.Graphics vioG)
		{
			List<System.Drawing.PointF> mioLst = new List<System.Drawing.PointF>(maoPoints.Length);
			foreach (Point mioPt in maoPoints) mioLst.Add(CyladorShape.GetGDIPointDeWpfPoint(mioPt));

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
			List<Siberix.Graphics.Point> mioLst = new List<Siberix.Graphics.Point>(maoPoints.Length);
			foreach (Point mioPt in maoPoints) mioLst.Add(CyladorShape.GetSiberixPointDeWpfPoint(mioPt));

			Siberix.Graphics.Point[] maoPt = mioLst.ToArray();
			if (ioBrush != null)
			{
				vioCanvas.Brush = CyladorShape.GetSiberixBrushDeWpfBrush(ioBrush);
				vioCanvas.FillPolygon(maoPt);
			}

			if (ioPen != null)
			{
				vioCanvas.Pen = CyladorShape.GetSiberixPenDeWpfPen(ioPen);
				vioCanvas.DrawPolygon(maoPt);
			}
		}

		private void CalculateOuterBounds()
		{
			double mivvalLeft, mivvalRight;
			// Seeding with the first vertex keeps the box exact for any non-empty array; points
			// (2,3), (8,1), (5,9) give left 2, top 1, right 8, bottom 9.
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

		public override bool ivblnIntersect(CyladorShape vioCyladorShape)
		{
			// Both intersection tests compare bounding boxes only, so a polygon can report overlap
			// where only its box overlaps.
			return vioCyladorShape.ivblnIntersect(mioBoundingRect);
		}

		public override bool ivblnIntersect(Rect vioRect)
		{
			return vioRect.IntersectsWith(mioBoundingRect);
		}

		public override void Render(System.Xml.XmlWriter vioXml)
		{
			List<string> mioLst = new List<string>();
			string fill = CyladorShape.GetSVGFillDeWpfBrush(ioBrush, vioXml);

			vioXml.WriteStartElement("polygon");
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
			// Each vertex becomes x,y with three decimals and a dot separator in every culture, so
			// (1.5, 2) is written as 1.500,2.000.
			foreach (Point mioPt in maoPoints) mioLst.Add(mioPt.X.ToString("0.000", CultureInfo.InvariantCulture) + "," + mioPt.Y.ToString("0.000", CultureInfo.InvariantCulture));
			vioXml.WriteAttributeString("points", string.Join(" ", mioLst.ToArray()));
			if (ioBrush != null) vioXml.WriteAttributeString("fill", fill);
			else vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");
			CyladorShape.GetSVGStrokeDeWpfPen(ioPen, vioXml);
			vioXml.WriteEndElement();// polygon
		}

		public override bool Contains(Point vioPt)
		{
			bool mioResult = false;
			// The box test is a cheap early exit, since a point outside it can never be inside the
			// polygon.
			if (mioBoundingRect.Contains(vioPt))
			{
				int i, j;
				j = maoPoints.Length - 1;
				// Even-odd ray cast to the right: j trails i, so each pass checks the edge from j
				// to i and flips the result when that edge crosses the point's horizontal line to
				// its right. The half-open Y comparison counts a vertex on the line once and skips
				// horizontal edges, so the division never sees a zero height. For square
				// (0,0),(10,0),(10,10),(0,10) and point (5,5), only the edge at x = 10 crosses to
				// the right of 5, giving one flip: inside.
				for (i = 0; i < maoPoints.Length; j = i++)
				{
					if (
						((maoPoints[i].Y <= vioPt.Y && vioPt.Y < maoPoints[j].Y) || (maoPoints[j].Y <= vioPt.Y && vioPt.Y < maoPoints[i].Y))
						&& (vioPt.X < (maoPoints[j].X - maoPoints[i].X) * (vioPt.Y - maoPoints[i].Y) / (maoPoints[j].Y - maoPoints[i].Y) + maoPoints[i].X)
					) mioResult = !mioResult;
				}
			}
			return mioResult;
		}
	}
}
