/*
 * A date picker that keeps its own default font and paints its own background with a cached brush.
 * The brush is rebuilt from BackColor whenever BackColor is set. The window procedure fills the
 * client area with that brush for message 0x14 instead of passing that message on. Colorear picks
 * its colours by comparing the effective parent background with the pattern's data panel colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class micdtp : DateTimePicker, IColorable
    {
        /// <summary>
        /// Font used whenever Font is set to null or to Control.DefaultFont, and the value
        /// ShouldSerializeFont compares against.
        /// </summary>
        private Font mioFont = null;
        private SolidBrush mioBr = null;
        public micdtp()
        {
			mioFont = FontHelper.GetFontRegular(9.0f);
			Font = mioFont;
			BackColor = Color.FromArgb(215, 212, 162);
			ForeColor = System.Drawing.Color.Black;
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override System.Drawing.Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				// The brush holds the colour, so it has to be rebuilt here for the new value to
				// show.
				CrearObjetosParaOnPaint();
				Invalidate();
			}
		}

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
					// Reference comparison: an inherited default font is replaced by mioFont, so
					// the control keeps its own font unless another one is set explicitly.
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
			// The designer writes Font out only when it differs from mioFont.
			return !Font.Equals(mioFont);
		}
		private void CrearObjetosParaOnPaint()
		{
			Disposar();
			mioBr = new SolidBrush(BackColor);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x14)
			{
				// WParam carries the device context to draw on; the base procedure is skipped, so
				// this fill is all that paints the background for this message.
				using (Graphics g = Graphics.FromHdc(m.WParam))
				{
                    if (mioBr == null)
                    {
						CrearObjetosParaOnPaint();
                    }
                    g.FillRectangle(mioBr, ClientRectangle);
				}
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{
			Control control = this.Parent;
			// When the parent is transparent the color is taken from the grandparent.
			if (Parent != null) if (control.BackColor == Color.Transparent) control = control.Parent;

			// With no parent, or a transparent parent that has no parent, the current BackColor is
			// kept. That background then picks the scheme: if it equals ioClrBGDataPanel, the
			// picker switches to the input box colours so that it contrasts with the panel.
			BackColor = control != null ? control.BackColor : BackColor;
			
			if (vioColorPattern.ioClrBGDataPanel == BackColor)
			{
				BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
				ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
			}
			else
			{
				BackColor = vioColorPattern.ioClrBGDataPanel;
				ForeColor = vioColorPattern.ioClrFGDataPanel;
			}
			Invalidate();
		}

		#endregion

		private void Disposar()
		{
			if (mioBr != null) mioBr.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Disposar();
			base.Dispose(disposing);
		}
    }
}
