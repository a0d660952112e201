/*
 * A transparent control that shows an image over whatever is painted behind it, which is its
 * parent or, when the parent is transparent, its grandparent. All drawing happens in
 * OnPaintBackground. First the parent's background and paint are replayed into this control's
 * area. Then the image is drawn at the top-left through a cached bitmap the size of the client
 * area. Setting ioImg drops that bitmap, so it is rebuilt at the next paint. Colorear does nothing
 * here.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
    public class micimg: Control, IColorable, IDisposable
    {
        /// <summary>
        /// Offscreen 32-bit premultiplied ARGB buffer the size of the client area, created at the
        /// first paint after being cleared.
        /// </summary>
        protected Bitmap mioBmp = null;
        Image mioImg = null;
		public micimg()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
		}

		[DefaultValue(typeof(System.Windows.Forms.HorizontalAlignment), "Right")]
        [Description("Imagen"), Category("Appearance")]
        public Image ioImg
        {
            get { return mioImg; }
            set
            {
                mioImg = value;
				mioBmp = null;
				Invalidate();
			}
        }

        private void PaintParentBackground(PaintEventArgs e)
        {
            if (Parent != null)
            {
                Control parentControl = Parent;
                int x;
                int y;

                // Only one transparent level is skipped, and the offset then adds the parent's
                // position to this control's. Example: at (10, 5) inside a transparent parent at
                // (100, 50), rect starts at (110, 55) in the grandparent's coordinates.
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
                // Shifting the origin by -rect makes the parent's drawing land inside this
                // control. The finally block restores the origin even if the parent's paint
                // throws.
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

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Nothing is drawn when there is no area to repaint.
            if (pevent.ClipRectangle.IsEmpty) return;

            Graphics g = pevent.Graphics;
            PaintParentBackground(pevent);

            if (mioBmp == null) mioBmp = new Bitmap(ClientRectangle.Width, ClientRectangle.Height, PixelFormat.Format32bppPArgb);
			using (Graphics lg = Graphics.FromImage(mioBmp))
			{
				// Clearing to transparent on each paint lets the parent background show wherever
				// the image has no pixels. The image is drawn at its own size and clipped to the
				// bitmap.
				lg.Clear(Color.Transparent);
				if (mioImg != null) lg.DrawImage(mioImg, new Point(0, 0));
				g.DrawImageUnscaled(mioBmp, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
			}
        }

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{
		}

		#endregion

		private void Disposar()
		{
            if (mioBmp != null) mioBmp.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Disposar();
			base.Dispose(disposing);
		}
    }
}
