/*
 * A multiline text box for display: it keeps its own default font, blocks typing unless Ctrl is
 * held, and turns bare line feeds into CR LF. Colorear matches its colours to the parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class miclblObs: TextBox, IColorable
    {
		Font mioFont = null;

		public miclblObs()
		{
			mioFont = FontHelper.GetFontRegular(8.0f);
			Font = mioFont;
			BackColor = Color.FromArgb(215, 212, 162);
			ForeColor = System.Drawing.Color.Black;
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
			BorderStyle = BorderStyle.FixedSingle;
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

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl shortcuts such as copy get through. Because the base handler is not called,
            // KeyDown subscribers get no event.
            if (!e.Control) e.SuppressKeyPress = true;
        }

        public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Example: "a\nb" becomes "a\r\nb". Text that already contains a CR LF anywhere is
				// left as is.
				if (value != null)
					if (!value.Contains(Environment.NewLine))
						value = value.Replace("\n", "\r\n");
                base.Text = value;
			}
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{
			// Needs a parent and does not look past a transparent one. On a data panel, the box
			// takes the panel's own colours.
			Color parentBackColor = this.Parent.BackColor;

			if (vioColorPattern.ioClrBGDataPanel == parentBackColor)
			{
				BackColor = vioColorPattern.ioClrBGDataPanel;
				ForeColor = vioColorPattern.ioClrFGDataPanel;
			}
			else
			{
				BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
				ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
			}
			Invalidate();
		}

		#endregion
	}
}
