/*
 * A transparent label that draws its text over the background of its parent, or of its grandparent
 * when the parent is transparent. The window is created with extended style bit 0x20. The hiding
 * Invalidate also invalidates the parent's area under the label, so the parent repaints behind it.
 * OnPaintBackground does all the drawing: it replays the parent's painting, then draws
 * word-wrapped, vertically centred text with the chosen alignment. Colorear changes only the text
 * colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class miclbl: Control, IColorable
    {
		/// <summary>
		/// Horizontal text alignment, left by default, read in OnPaintBackground.
		/// </summary>
		HorizontalAlignment mieTextAlign;
		/// <summary>
		/// Transparent brush that is recreated on every call to this class's Invalidate and
		/// disposed with the control.
		/// </summary>
		SolidBrush mioBr;
		public miclbl()
        {
			Font = FontHelper.GetFontRegular(9.0f);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
			mieTextAlign = HorizontalAlignment.Left;

		}

		[DefaultValue(typeof(System.Windows.Forms.HorizontalAlignment),"Left")]
		[Description("Alineación"), Category("Appearance")]
		public HorizontalAlignment ieTextAlign
        {
            get { return mieTextAlign; }
            set
            {
				mieTextAlign = value;
				Invalidate();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // This calls the base overload directly, which also invalidates child controls but
                // not the parent's area.
                base.Invalidate(true);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Wrapping and centring depend on the client area, so a size change repaints the
            // label.
            base.Invalidate(true);
        }
        /// <summary>
        /// Hides Control.Invalidate(). Calls to this version also rebuild the brush and invalidate
        /// the parent's region under Bounds, so that the background behind the transparent label is
        /// redrawn.
        /// </summary>
        protected void Invalidate()
        {
            CrearObjetosParaOnPaint();
            if (Parent != null) Parent.Invalidate(Bounds);
            base.Invalidate();
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The extended style is read only when the window handle is created, so it applies
                // from handle creation on.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

		private void CrearObjetosParaOnPaint()
		{
			Disposar();
			mioBr = new SolidBrush(Color.Transparent);
		}

		private void PaintParentBackground(PaintEventArgs e)
        {
            if (Parent != null)
            {
                Control parentControl = Parent;
                int x;
                int y;

                // Skips exactly one transparent parent and adds that parent's position to the
                // offset. With no parent, the system control colour is used instead.
                if (parentControl.BackColor == Color.Transparent)
                {
                    parentControl = parentControl.Parent;
                    x = Parent.Left + Left;
                    y = Parent.Top + Top;
                }
                else
                {
                    x = Left;
                    y = Top;
                }
                Rectangle rect = new Rectangle(x, y, Width, Height);
                // The origin is shifted so the parent's painting lands in this control's area, and
                // the finally block restores it.
                e.Graphics.TranslateTransform(-rect.X, -rect.Y);
                try
                {
                    using (PaintEventArgs newArgs = new PaintEventArgs(e.Graphics, rect))
                    {
                        newArgs.Graphics.SetClip(rect);
                        InvokePaintBackground(parentControl, newArgs);
                        InvokePaint(parentControl, newArgs);
                    }
                }
                finally
                {
                    e.Graphics.TranslateTransform(rect.X, rect.Y);
                }
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
            }
        }

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (pevent.ClipRectangle.IsEmpty) return;
			if (mioBr == null) CrearObjetosParaOnPaint();

			Graphics g = pevent.Graphics;
			PaintParentBackground(pevent);

			// WordBreak wraps long text onto more lines inside ClientRectangle, and VerticalCenter
			// centres the whole block vertically.
			TextFormatFlags selTxtFrmtFlag = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
			switch (mieTextAlign)
			{
				case HorizontalAlignment.Center:
					selTxtFrmtFlag |= TextFormatFlags.HorizontalCenter;
					break;
				case HorizontalAlignment.Left:
                    // Default adds no bits, so left alignment needs no flag.
                    selTxtFrmtFlag |= TextFormatFlags.Default;
					break;
                case HorizontalAlignment.Right:
					selTxtFrmtFlag |= TextFormatFlags.Right;
					break;
			}

			TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor, selTxtFrmtFlag);
		}

        #region IColorable Miembros

        public void Colorear(ColorPattern vioColorPattern)
        {
			Control control = Parent;
			if (Parent != null) if (control.BackColor == Color.Transparent) control = control.Parent;
			// On a data panel, the text takes the panel's foreground colour. With no effective
			// parent, or on any other background, it takes the title colour. BackColor stays
			// transparent.
			if (control != null && vioColorPattern.ioClrBGDataPanel == control.BackColor)
            {
                ForeColor = vioColorPattern.ioClrFGDataPanel;
            }
            else
            {
                ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
            }
			CrearObjetosParaOnPaint();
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
