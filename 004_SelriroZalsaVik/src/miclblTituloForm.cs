/*
 * A title bar docked to the top of its container, 47 pixels high, that fills itself with a
 * vertical gradient and draws its text centred in a 16-point font. The gradient brush is tied to
 * the client rectangle. It is rebuilt on each resize and each Colorear call, and OnPaintBackground
 * paints with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Selriro.ZalsaVik.Fonts;



namespace Selriro.ZalsaVik
{
	public class miclblTituloForm : Control, IColorable
	{
		
		Font mioFont = null;
		LinearGradientBrush mioGBrush;
		Rectangle mioRect;

		/// <summary>
		/// The centre colour peaks in the middle of the bar and the periphery colour at its top and
		/// bottom edges; Colorear replaces both.
		/// </summary>
		protected Color mioColorCentro = Color.White;
		protected Color mioColorPeriferia = Color.FromArgb(215, 212, 162);

		public miclblTituloForm()
		{
			mioFont = FontHelper.GetFontRegular(16.0f);
			Font = mioFont;
			Dock = DockStyle.Top;
			BackColor = Color.Black;
			Height = 47;
			MinimumSize = new Size(0, 47);
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				if (value == null)
					base.Font = mioFont;
				else
				{
					if (value == Control.DefaultFont)
						base.Font = mioFont;
					else
						base.Font = value;
				}
			}
		}
		public override void ResetFont()
		{
			Font = null;
		}
		private bool ShouldSerializeFont()
		{
			return !Font.Equals(mioFont);
		}


		protected override void OnResize(EventArgs e)
		{	
			// The brush is rebuilt before the base handler runs, so it matches the new size.
			CrearObjetosParaOnPaint();
			base.OnResize(e);
			Invalidate(true);
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size MinimumSize
		{
			get
			{
				return base.MinimumSize;
			}
			// Every assignment is discarded; the getter reports base.MinimumSize.
			set
			{
			}
		}

		private void CrearObjetosParaOnPaint()
		{
			Disposar();
			mioRect = ClientRectangle;
			// A zero-width or zero-height client area gets no new brush.
			if (mioRect.Width == 0 || mioRect.Height == 0) return;
			mioGBrush = new LinearGradientBrush(mioRect, mioColorPeriferia,
				mioColorCentro, LinearGradientMode.Vertical);
			//sigma bell shape using a factor of 0.5
			mioGBrush.SetSigmaBellShape(0.5F, 0.5F);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (pevent.ClipRectangle.IsEmpty) return;
			Graphics g = pevent.Graphics;

			g.FillRectangle(mioGBrush, mioRect);
			// The text is drawn with mioFont rather than Font, centred both ways in mioRect.
			TextRenderer.DrawText(g, Text, mioFont, mioRect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}

		private void Disposar()
		{
			if (mioGBrush != null) mioGBrush.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Disposar();
				// The font is disposed here along with the brush.
				if (mioFont != null) mioFont.Dispose();
			}
			base.Dispose(disposing);
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{
			// The gradient colours are fixed when the brush is created, so the rebuild below is
			// what makes these new values show.
			mioColorCentro = vioColorPattern.ioClrFGDataPanel;
			ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
			mioColorPeriferia = vioColorPattern.ioClrBGFormYBGInputDataBox;
			CrearObjetosParaOnPaint();
			Invalidate();
		}
		#endregion
	}
}
