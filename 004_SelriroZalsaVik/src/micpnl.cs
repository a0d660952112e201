/*
 * A panel that paints a rounded shape with an inner outline, filled either with a vertical
 * gradient or with a solid colour. CrearObjetosParaOnPaint builds all the brushes, the pen and
 * both rectangles from the client area and the current colours. It runs on resize, on each
 * property change and in Colorear, and OnPaint only uses what it built. Colorear swaps BackColor
 * and the border colour depending on the parent's background.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Selriro.ZalsaVik
{

    public class micpnl : Panel, IColorable
    {

		/// <summary>
		/// Colour painted around the rounded shape, also used for the outline and the bottom of the
		/// gradient.
		/// </summary>
		private Color mioColorBorde = Color.FromArgb(215, 212, 162);

		SolidBrush mioGBrushBackGround;
		SolidBrush mioGBrushBorde;
		LinearGradientBrush mioGLBrush = null;
		Pen mioPen;
		Rectangle mioRect;
		Rectangle mioRect2;
		private bool mivblnCrearGradiente;
		private eCorners mieCorners = eCorners.All;

		public micpnl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			mivblnCrearGradiente = true;
			BackColor = Color.FromArgb(115, 111, 53);
			Font = Selriro.ZalsaVik.Fonts.FontHelper.GetFontRegular(9.0f);
		}
		[DefaultValue(typeof(eCorners), "All")]
		[Description("Esquinas"), Category("Appearance")]
		public eCorners ieCorners
		{
			get { return mieCorners; }
			set
			{
				mieCorners = value;
				CrearObjetosParaOnPaint();
				Invalidate();

			}
		}

		[DefaultValue(typeof(bool), "true")]
		[Description("CrearGradiente"), Category("Appearance")]
		public bool ivblnCrearGradiente
		{
			get { return mivblnCrearGradiente; }
			set
			{
				mivblnCrearGradiente = value;
				CrearObjetosParaOnPaint();
				Invalidate();

			}
		}

		protected override void OnResize(EventArgs e)
		{
			CrearObjetosParaOnPaint();
			base.OnResize(e);
			Invalidate(true);
		}

		private void CrearObjetosParaOnPaint()
		{
			Disposar();
			mioRect = ClientRectangle;
			if (mioRect.Width == 0 || mioRect.Height == 0) return;

			if (mivblnCrearGradiente)
			{
				mioGLBrush = new LinearGradientBrush(new PointF(0, mioRect.Top), new PointF(0, mioRect.Bottom), BackColor, mioColorBorde);
				// The blend runs from pure BackColor at the top to 60 % of the way toward the
				// border colour at 95 % of the height, then stays there. Example: for a height of
				// 100, the row at y 95 is 60 % border colour.
				float[] factors = new float[] { 0F, 0.6F, 0.6F };
				float[] pos = new float[] { 0F, 0.95F, 1.0F };
				Blend trBlend = new Blend();
				trBlend.Factors = factors;
				trBlend.Positions = pos;
				mioGLBrush.Blend = trBlend;
			}
			mioGBrushBorde = new SolidBrush(mioColorBorde);
			mioGBrushBackGround = new SolidBrush(BackColor);

			mioPen = new Pen(mioColorBorde);
			mioRect2 = mioRect;
			// The outline rectangle sits 3 pixels inside the edge: a 200 by 100 client area gives
			// (3, 3, 194, 94).
			mioRect2.Inflate(-3, -3);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (e.ClipRectangle.IsEmpty || mioGBrushBorde == null) return;
			if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0) return;

			Graphics g = e.Graphics;
			// Filling the clip area with the border colour first makes the corners outside the
			// rounded path show the border colour.
			g.FillRectangle(mioGBrushBorde, e.ClipRectangle);
			// Util.RoundedRect receives 10 together with mieCorners, which chooses the corners
			// that are rounded.
			if (mivblnCrearGradiente) g.FillPath(mioGLBrush, Util.RoundedRect(mioRect, 10, mieCorners));
			else g.FillPath(mioGBrushBackGround, Util.RoundedRect(mioRect, 10, mieCorners));
			g.DrawPath(mioPen, Util.RoundedRect(mioRect2, 10, mieCorners));
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{
			if (this.Parent != null)
			{
				// When the parent is not on a data panel, the panel takes the data panel colour
				// with an input box border; otherwise the two are swapped. With no parent the
				// colours stay, but the drawing objects are still rebuilt.
				if (vioColorPattern.ioClrBGDataPanel != this.Parent.BackColor)
				{
					mioColorBorde = vioColorPattern.ioClrBGFormYBGInputDataBox;
					BackColor = vioColorPattern.ioClrBGDataPanel;
				}
				else
				{
					BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
					mioColorBorde = vioColorPattern.ioClrBGDataPanel;
				}
			}

			// Setting BackColor alone does not rebuild the brushes, so this call is what makes the
			// new colours show.
			CrearObjetosParaOnPaint();
			Invalidate();
		}

		#endregion

		private void Disposar()
		{
			if (mioGBrushBackGround != null) mioGBrushBackGround.Dispose();
			if (mioGLBrush != null) mioGLBrush.Dispose();
			if (mioGBrushBorde != null) mioGBrushBorde.Dispose();
			if (mioPen != null) mioPen.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Disposar();
			base.Dispose(disposing);
		}
    }

}
