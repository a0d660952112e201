/*
 * A tab page that paints itself as a rounded panel in its BackColor over the owning mictab's
 * background colour. Its Colorear picks the BackColor from the same pattern the tab control uses.
 * It must sit inside a mictab, because both OnPaint and Colorear cast Parent to that type to read
 * ioClrFondo.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class mictabPage : TabPage, IColorable
    {
        //--------------------------------------------------
        public mictabPage()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Font = FontHelper.GetFontRegular(9);
            // Same value as mictab's default page colour, so an uncoloured page matches the
            // selected tab's shape.
            BackColor = Color.FromArgb(255, 115, 111, 53);
        }

        //--------------------------------------------------
        private void CrearObjetosParaOnPaint()
        {
        }

        //--------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

            // Clearing with the tab control's background first makes the corners outside the
            // rounded panel show that colour.
            e.Graphics.Clear((Parent as mictab).ioClrFondo);

            // One pixel smaller than the client area, so the right and bottom border lines fall
            // inside the page.
            Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
            SolidBrush fondoFormulario = new SolidBrush(BackColor);
            // fill
            Util.FillRoundRectangle(e.Graphics, fondoFormulario, rectangle, 3);

            // border
            Util.DrawRoundRectangle(e.Graphics, new Pen(Util.GetColor(0.75, BackColor)), rectangle, 3);

            // Inset by one pixel on each side so the gradient rim sits just inside the border.
            rectangle.Offset(1, 1);
            rectangle.Width -= 2;
            rectangle.Height -= 2;

            // rim
            Util.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rectangle, Util.GetColor(1.05, BackColor), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rectangle, 3);
        }
        //--------------------------------------------------
        public void Colorear(ColorPattern vioColorPattern)
        {
            if (Parent != null)
            {
                // The page takes the data-panel colour unless the tab control's background already
                // is that colour, in which case it uses the form colour, so page and surroundings
                // differ.
                if (vioColorPattern.ioClrBGDataPanel != (Parent as mictab).ioClrFondo)
                {
                    BackColor = vioColorPattern.ioClrBGDataPanel;
                }
                else
                {
                    BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
                }
            }

            CrearObjetosParaOnPaint();
            this.Invalidate();
        }
        //--------------------------------------------------
        private void Disposar()
        {
        }
        //--------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing) Disposar();
            base.Dispose(disposing);
        }
    }
}
