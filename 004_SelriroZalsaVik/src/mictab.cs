/*
 * A custom-drawn tab strip that paints its own background, a raised shape for the selected tab and
 * a highlighted shape for the tab under the pointer, and takes its colours from a ColorPattern.
 * The mouse handlers keep a hover index and a pressed flag, and OnPaint reads them through
 * OnPaintTop at the next repaint. The four colour fields start with fixed defaults, and Colorear
 * swaps them depending on the parent's background. mictabPage reads the background back through
 * ioClrFondo to clear its own surface. The static helpers build rounded outlines whose rounded
 * corners follow the tab alignment, on the side away from the page.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class mictab : TabControl, IColorable
    {
        /// <summary>
        /// Text colour of the selected tab; Colorear replaces this and the other three colours
        /// together.
        /// </summary>
        Color mioClrTxtSelected = Color.White;
        /// <summary>
        /// Text colour for tabs not drawn as selected, which is every tab when the control is 26
        /// pixels high or less.
        /// </summary>
        Color mioClrTxtFondo = Color.FromArgb(255, 30, 39, 10);
        /// <summary>
        /// Fill of the selected tab's shape.
        /// </summary>
        Color mioClrPaginas = Color.FromArgb(255, 115, 111, 53);
        /// <summary>
        /// Background painted behind the tabs; each mictabPage reads it through ioClrFondo and
        /// clears its own surface with it.
        /// </summary>
        Color mioClrFondo = Color.FromArgb(255, 215, 212, 162);
        /// <summary>
        /// Index of the tab under the pointer; -1 means none, and OnCreateControl and OnMouseLeave
        /// set that value.
        /// </summary>
        int mivnroHoverIdx;
        /// <summary>
        /// True between a mouse press and its release anywhere on the control; it chooses the
        /// pressed variant of the hover highlight.
        /// </summary>
        bool mivblnPressed;

        //--------------------------------------------------
        public mictab()
        {
            // UserPaint hands all drawing to OnPaint. AllPaintingInWmPaint and DoubleBuffer put
            // the background clear and the tab drawing into one buffered pass, and ResizeRedraw
            // repaints the whole strip when the size changes.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Font = FontHelper.GetFontRegular(9);
        }
        //--------------------------------------------------
        internal Color ioClrFondo
        {
            // Read-only; only Colorear changes this colour.
            get { return mioClrFondo;}
        }
        //--------------------------------------------------
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            mivnroHoverIdx = -1;
        }
        //--------------------------------------------------
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Any other child type raises a warning dialog, but base.OnControlAdded still runs.
            // The control is added anyway, and OnPaintTop then draws it like any other page.
            if (!(e.Control is mictabPage))
                MessageBox.Show("EL TABCONTROL " + Name + " solo puede tener paginas tipo CyladorTabPage!, en Diseño se debe cambiar el tipo en el form.designer.cs"
                    + Environment.NewLine
                    + "Pasos: "+ Environment.NewLine
					+ "   1) renombrar [System.Windows.Forms.TabPage] a [Selriro.ZalsaVik.CyladorTabPage]"
                    );

            base.OnControlAdded(e);
        }

        //--------------------------------------------------
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Keeps the first tab whose rectangle holds the pointer. No repaint is requested here,
            // so the new hover state appears at the next paint, for example after a press, a
            // release or a leave. Moving onto no tab leaves the previous index in place.
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.X, e.Y))
                {
                    mivnroHoverIdx = i;
                    break;
                }
            }
        }

        //--------------------------------------------------------
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Set before the repaint so OnPaintTop picks the pressed look.
            mivblnPressed = true;
            this.Invalidate();
        }

        //--------------------------------------------------------
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            mivblnPressed = false;
            this.Invalidate();
        }

        //--------------------------------------------------------
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            mivnroHoverIdx = -1;
            this.Invalidate();
        }

        //--------------------------------------------------
        private void CrearObjetosParaOnPaint()
        {
        }

        //--------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            // The shapes are antialiased curves and translucent layers, which these quality
            // settings apply to.
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

            // UserPaint means the base class paints no background, so clearing first removes the
            // previous frame.
            e.Graphics.Clear(mioClrFondo);

            Rectangle rectangle = new Rectangle(0, 0, Width, Height);
            // Below 27 pixels there is no room for the shadow or the raised selected tab, so
            // neither is drawn. Two alpha-32 black bands overlap, which makes the upper 16 rows
            // darker than the last row. With Width 300 and Height 200 the bands start at (5, 180)
            // and span 290 pixels.
            if (Height > 26)
            {
                // shadow
                Util.FillRoundRectangle(
                    e.Graphics,
                    new SolidBrush(Color.FromArgb(32, Color.Black)),
                    new Rectangle(5, Height - 20, Width - 10, 17), 3);
                // shadow
                Util.FillRoundRectangle(
                    e.Graphics,
                    new SolidBrush(Color.FromArgb(32, Color.Black)),
                    new Rectangle(5, Height - 20, Width - 10, 16), 3);
            }
            // Tabs are drawn last so they sit on top of the shadow bands.
            OnPaintTop(e);
        }
        //--------------------------------------------------------
        private void OnPaintTop(PaintEventArgs e)
        {
            TabAlignment alignment = Alignment;
            int i = 0;
            // i counts in step with the foreach, so GetTabRect gets the index of the page being
            // drawn.
            foreach (TabPage page in TabPages)
            {
                Rectangle rectangle = GetTabRect(i);
                // The tab grows by 4 pixels toward the page. For Top the extra height lies below;
                // for Bottom the Offset moves the rectangle up, so the extra height lies above.
                // For Left and Right the helper methods add no segments, so no shape is drawn.
                rectangle.Height += 4;
                if (alignment == TabAlignment.Bottom)
                    rectangle.Offset(0, -4);
                Color color;
                // The selected branch needs a selection and the same 26-pixel height as the
                // shadows. The text colour check below repeats this condition so that text and
                // shape agree.
                if (SelectedIndex >= 0 && this.Height > 26 && page == SelectedTab)
                {
                    // Two translucent layers, 4 and 2 pixels wider and 4 pixels taller than the
                    // tab, form a soft shadow around it before the fill covers the middle.
                    FillTopRoundRectangle(e.Graphics,
                        new SolidBrush(Color.FromArgb(32, Color.Black)),
                        new Rectangle(rectangle.X - 2, rectangle.Y, rectangle.Width + 4, rectangle.Height + 4), 3, alignment);
                    FillTopRoundRectangle(e.Graphics,
                        new SolidBrush(Color.FromArgb(16, Color.Black)),
                        new Rectangle(rectangle.X - 1, rectangle.Y, rectangle.Width + 2, rectangle.Height + 4), 3, alignment);

                    Color colorPaginaActiva1 = Color.White;
                    Color colorPaginaActiva2 = Color.White;

                    // Fill first, then the outline in a colour that Util.GetColor derives from the
                    // background with factor 0.75.
                    FillTopRoundRectangle(e.Graphics, new SolidBrush(mioClrPaginas), rectangle, 3, alignment);
                    DrawTopRoundRectangle(e.Graphics, new Pen(Util.GetColor(0.75, mioClrFondo)), rectangle, 3, alignment);

                    // For Top the rectangle moves 1 right and 1 down and loses 1 row, so (10, 2,
                    // 80, 24) becomes (11, 3, 78, 23). For Bottom it moves 1 right and 1 up and
                    // gains 1 row, giving (11, 1, 78, 25). The bottom edge stays at 26 in both
                    // cases, and each side narrows by one pixel.
                    switch (alignment)
                    {
                        case TabAlignment.Top:
                            rectangle.Offset(1, 1);
                            rectangle.Width -= 2;
                            rectangle.Height--;
                            break;
                        case TabAlignment.Bottom:
                            rectangle.Offset(1, -1);
                            rectangle.Width -= 2;
                            rectangle.Height++;
                            break;
                    }
                    // The rim uses Util.DrawRoundRectangle, which rounds all four corners. Its pen
                    // is a diagonal gradient from a GetColor(1.105) shade of the background fading
                    // to transparent.
                    Util.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rectangle, Util.GetColor(1.105, mioClrFondo), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rectangle, 3);

                    // A parameterless Region covers everything. Excluding one band and assigning
                    // the result to page.Region stops the page from painting there, so the page's
                    // outline does not cross the selected tab. Top removes the page's first two
                    // rows along the tab's X range; Bottom removes the rows from page.Height - 1
                    // down.
                    Region region = new Region();
                    switch (alignment)
                    {
                        case TabAlignment.Top:
                            region.Exclude(new Rectangle(rectangle.X - 4, 0, rectangle.Width + 1, 2));
                            break;
                        case TabAlignment.Bottom:
                            region.Exclude(new Rectangle(rectangle.X - 4, page.Height - 1, rectangle.Width + 1, page.Height));
                            break;
                    }
                    page.Region = region;
                }
                else if (i == mivnroHoverIdx)
                {
                    // Narrowed by one pixel only for the highlight and restored before the text is
                    // drawn, so the text keeps the full tab width.
                    rectangle.Width--;
                    RenderTopSelection(e.Graphics, rectangle, 3, mivblnPressed, alignment);
                    rectangle.Width++;
                }
                
                // mueve el rectangulo un poco para compensar.
                rectangle.Height -= 2;

                if (SelectedIndex >= 0 && this.Height > 26 && page == SelectedTab) color = mioClrTxtSelected;
                else color = mioClrTxtFondo;

                TextFormatFlags flags = TextFormatFlags.HorizontalCenter
                    | TextFormatFlags.VerticalCenter;

                // TextRenderer draws with GDI using each page's own Font, centred both ways in the
                // adjusted rectangle.
                TextRenderer.DrawText(e.Graphics, page.Text, page.Font, rectangle, color, flags);

                i++;
            }
        }

        //-------------------------------------------------------------
        public static void RenderSelection(Graphics g, Rectangle rectangle, float radius, bool pressed, TabAlignment vieTabAlignment)
        {
            // Draws a full rounded highlight: a gradient fill with radius 2, a border with the
            // given radius, then a rim one pixel inside. Unlike RenderTopSelection it rounds all
            // four corners and does not read vieTabAlignment.
            if (pressed)
            {
                // fill
                Color[] colors = new Color[] {
                    Color.FromArgb(254, 216, 170),
                    Color.FromArgb(251, 181, 101),
                    Color.FromArgb(250, 157, 52),
                    Color.FromArgb(253, 238, 170)
                };
                // Two stops at 0.4 give a hard step: the first two colours blend over the top 40%
                // and the last two over the rest. In a 20-pixel rectangle the step falls 8 pixels
                // down.
                float[] positions = new float[] { 0f, 0.4f, 0.4f, 1f };

                ColorBlend colorBlend = new ColorBlend();
                colorBlend.Colors = colors;
                colorBlend.Positions = positions;
                // Both end colours are placeholders, because InterpolationColors replaces them
                // with the four-stop blend.
                LinearGradientBrush lgb = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical);
                lgb.InterpolationColors = colorBlend;

                Util.FillRoundRectangle(g, lgb, rectangle, 2);

                // border
                Util.DrawRoundRectangle(g, new Pen(Color.FromArgb(171, 161, 140)), rectangle, radius);

                // Shrinking by one pixel on every side puts the rim just inside the border.
                rectangle.Offset(1, 1);
                rectangle.Width -= 2;
                rectangle.Height -= 2;

                // rim
                Util.DrawRoundRectangle(
                    g,
                    new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(223, 183, 136), Color.Transparent, LinearGradientMode.ForwardDiagonal)),
                    rectangle, radius);
            }
            else
            {
                // fill
                Color[] colors = new Color[] {
                    Color.FromArgb(255, 254, 227),
                    Color.FromArgb(255, 231, 151 ),
                    Color.FromArgb(255, 215, 80 ),
                    Color.FromArgb(255, 231, 150 )
                };
                float[] positions = new float[] { 0f, 0.4f, 0.4f, 1f };

                ColorBlend colorBlend = new ColorBlend();
                colorBlend.Colors = colors;
                colorBlend.Positions = positions;

                Util.FillRoundRectangle(g, new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical) { InterpolationColors = colorBlend }, rectangle, 2);

                // border
                Util.DrawRoundRectangle(g, new Pen(Color.FromArgb(210, 192, 141)), rectangle, radius);

                rectangle.Offset(1, 1);
                rectangle.Width -= 2;
                rectangle.Height -= 2;

                // rim
                Util.DrawRoundRectangle(
                    g,
                    new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(255, 255, 247), Color.Transparent, LinearGradientMode.ForwardDiagonal)),
                    rectangle, 2);
            }
        }
        //-------------------------------------------------------------
        public static void RenderTopSelection(Graphics g, Rectangle rectangle, float radius, bool pressed, TabAlignment vieTabAlignment)
        {
            // Uses the same colours and layering as RenderSelection, and OnPaintTop calls it for
            // the hovered tab. It is built from the Top helpers, so only the corners on the outer
            // side of the tab are rounded, as vieTabAlignment selects.
            if (pressed)
            {
                // fill
                Color[] colors = new Color[] {
                    Color.FromArgb(254, 216, 170),
                    Color.FromArgb(251, 181, 101),
                    Color.FromArgb(250, 157, 52),
                    Color.FromArgb(253, 238, 170)
                };
                float[] positions = new float[] { 0f, 0.4f, 0.4f, 1f };

                ColorBlend colorBlend = new ColorBlend();
                colorBlend.Colors = colors;
                colorBlend.Positions = positions;
                LinearGradientBrush lgb = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical);
                lgb.InterpolationColors = colorBlend;

                FillTopRoundRectangle(g, lgb, rectangle, 2, vieTabAlignment);

                // border
                DrawTopRoundRectangle(g, new Pen(Color.FromArgb(171, 161, 140)), rectangle, radius, vieTabAlignment);

                rectangle.Offset(1, 1);
                rectangle.Width -= 2;
                rectangle.Height -= 2;

                // rim
                DrawTopRoundRectangle(
                    g,
                    new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(223, 183, 136), Color.Transparent, LinearGradientMode.ForwardDiagonal)),
                    rectangle, radius, vieTabAlignment);
            }
            else
            {
                // fill
                Color[] colors = new Color[] {
                    Color.FromArgb(255, 254, 227),
                    Color.FromArgb(255, 231, 151 ),
                    Color.FromArgb(255, 215, 80 ),
                    Color.FromArgb(255, 231, 150 )
                };
                float[] positions = new float[] { 0f, 0.4f, 0.4f, 1f };

                ColorBlend colorBlend = new ColorBlend();
                colorBlend.Colors = colors;
                colorBlend.Positions = positions;
                LinearGradientBrush lgb = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical);
                lgb.InterpolationColors = colorBlend;

                FillTopRoundRectangle(g, lgb, rectangle, 2, vieTabAlignment);

                // border
                DrawTopRoundRectangle(g, new Pen(Color.FromArgb(210, 192, 141)), rectangle, radius, vieTabAlignment);

                rectangle.Offset(1, 1);
                rectangle.Width -= 2;
                rectangle.Height -= 2;

                // rim
                DrawTopRoundRectangle(
                    g,
                    new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(255, 255, 247), Color.Transparent, LinearGradientMode.ForwardDiagonal)),
                    rectangle, 2, vieTabAlignment);
            }
        }
        //-------------------------------------------------------------
        public static void DrawTopRoundRectangle(Graphics g, Pen pen, Rectangle rectangle, float radius, TabAlignment vieTabAlignment)
        {
            // d is the arc diameter; radius 3 gives 6 × 6 bounding boxes for the corner arcs.
            float d = radius * 2f;
            var path = new GraphicsPath();
            switch (vieTabAlignment)
            {
                case TabAlignment.Top:
                    // Top adds arcs at the upper-left and upper-right corners, then a line along
                    // the bottom from right to left. GraphicsPath joins the arc end to the line
                    // start, which forms the right side, and CloseFigure adds the left side.
                    path.AddArc(rectangle.X, rectangle.Y, d, d, 180, 90);
                    path.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y, d, d, 270, 90);
                    path.AddLine(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height, rectangle.X, rectangle.Y + rectangle.Height);
                    break;
                case TabAlignment.Bottom:
                    // Bottom uses negative sweeps to trace the lower corners, then a line along
                    // the top, which mirrors the Top shape vertically. Left and Right add nothing,
                    // so an empty path is drawn.
                    path.AddArc(rectangle.X, rectangle.Y + rectangle.Height - d, d, d, 180, -90);
                    path.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y + rectangle.Height - d, d, d, 90, -90);
                    path.AddLine(rectangle.X + rectangle.Width, rectangle.Y, rectangle.X, rectangle.Y);
                    break;
            }
            path.CloseFigure();
            g.DrawPath(pen, path);
            // The path is disposed right away; the pen remains the caller's.
            path.Dispose();
        }
        //-------------------------------------------------------------
        public static void FillTopRoundRectangle(Graphics g, Brush brush, Rectangle rectangle, float radius, TabAlignment vieTabAlignment)
        {
            // Builds exactly the same outline as DrawTopRoundRectangle and fills it, so the two
            // must change together for fill and border to line up.
            float d = radius * 2f;
            var path = new GraphicsPath();
            switch (vieTabAlignment)
            {
                case TabAlignment.Top:
                    path.AddArc(rectangle.X, rectangle.Y, d, d, 180, 90);
                    path.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y, d, d, 270, 90);
                    path.AddLine(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height, rectangle.X, rectangle.Y + rectangle.Height);
                    break;
                case TabAlignment.Bottom:
                    path.AddArc(rectangle.X, rectangle.Y + rectangle.Height - d, d, d, 180, -90);
                    path.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y + rectangle.Height - d, d, d, 90, -90);
                    path.AddLine(rectangle.X + rectangle.Width, rectangle.Y, rectangle.X, rectangle.Y);
                    break;
            }
            path.CloseFigure();
            g.FillPath(brush, path);
            path.Dispose();
        }
        //--------------------------------------------------
        public void Colorear(ColorPattern vioColorPattern)
        {
            // With no parent the colours stay as they are, but the repaint still happens.
            if (Parent != null)
            {
                // When the pattern's data-panel colour differs from the parent's background, the
                // strip takes the form colour as background and the data-panel colour for the
                // selected tab. Otherwise the pair is swapped, so the selected tab contrasts with
                // its surroundings in both cases. mictabPage.Colorear compares against ioClrFondo,
                // so colouring the tab control before its pages gives them the new value.
                if (vioColorPattern.ioClrBGDataPanel != Parent.BackColor)
                {
                    mioClrFondo = vioColorPattern.ioClrBGFormYBGInputDataBox;
                    mioClrPaginas = vioColorPattern.ioClrBGDataPanel;
                    mioClrTxtSelected = vioColorPattern.ioClrFGDataPanel;
                    mioClrTxtFondo = vioColorPattern.ioClrFGTitleYInputDataBox;
                }
                else
                {
                    mioClrFondo = vioColorPattern.ioClrBGDataPanel;
                    mioClrPaginas = vioColorPattern.ioClrBGFormYBGInputDataBox;
                    mioClrTxtSelected = vioColorPattern.ioClrFGTitleYInputDataBox;
                    mioClrTxtFondo = vioColorPattern.ioClrFGDataPanel;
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
            // Disposar runs only on explicit disposal, not on the finalizer path.
            if (disposing) Disposar();
            base.Dispose(disposing);
        }
    }
}
