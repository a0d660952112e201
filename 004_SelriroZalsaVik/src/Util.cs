/*
 * Color and shape helpers for owner-drawn controls, with no shared state. HSL2RGB turns hue,
 * saturation and luminance, each on a 0 to 1 scale, into an opaque RGB color. GetColor feeds
 * HSL2RGB a softened HSL version of a given color and then scales the channels by a brightness
 * factor. RoundedRect builds a closed outline with a chosen set of rounded corners and returns the
 * path to the caller. DrawRoundRectangle and FillRoundRectangle each build their own outline with
 * all corners rounded, paint it and dispose of it.
 */
using System.Drawing.Drawing2D;
using System.Drawing;






namespace Selriro.ZalsaVik
{
    public class Util
    {
        #region HSL2RGB
        /// <summary>
        /// Converts HSL, with hue as a fraction of a full turn, into an opaque Color. Zero
        /// luminance and zero saturation are handled as special cases before the general formula
        /// runs.
        /// </summary>
        public static Color HSL2RGB(double hue, double saturation, double luminance)
        {
            double r = 0;
            double g = 0;
            double b = 0;

            // black, white, and all shades ofgrey
            if (luminance == 0)
            {
                // Zero luminance gives black whatever the hue and saturation are.
                r = g = b = 0;
            }
            else if (saturation == 0)
            {
                // With no saturation the hue is ignored, and all three channels equal the
                // luminance, which gives a grey.
                r = g = b = luminance;
            }
            else
            {
                // It has some color, calculate temporary values
                double lvalNivelAlto = (luminance <= 0.5) ? luminance * ( 1.0 + saturation ) : 
                                                  luminance + saturation - ( luminance * saturation );
                // lvalNivelAlto and lvalNivelBajo are the upper and lower channel levels. Each
                // channel ramps between them depending on its hue offset.
                double lvalNivelBajo = 2 * luminance - lvalNivelAlto;

                // Calculate temporary values for the RGB values
                double[] lavvalTonos = { (hue + 0.333333333333333), hue, 
                                      (hue - 0.333333333333333) };
                // The slots follow the hue offsets above: red is read at hue+1/3, green at hue and
                // blue at hue-1/3.
                double[] color = { 0, 0, 0 };
                for (int pivint = 0; pivint < 3; ++pivint)
                {
                    // Only one unit is added or removed, so an offset is brought into 0..1 only if
                    // it lies within one unit of that range.
                    if (lavvalTonos[pivint] < 0)
                        lavvalTonos[pivint] += 1.0;
                    if (lavvalTonos[pivint] > 1)
                        lavvalTonos[pivint] -= 1.0;

                    // The offset t falls into four bands: below 1/6 it ramps up from low to high,
                    // below 1/2 it stays high, below 2/3 it ramps back down, and beyond that it
                    // stays low. For hue 0, S 1 and L 0.5, high is 1 and low is 0. Red (t=1/3)
                    // lands in the high band, giving 1. Green (t=0) starts its ramp at 0. Blue (t
                    // wrapped to 2/3) falls through to low, giving 0. The result is pure red.
                    if ((6.0 * lavvalTonos[pivint]) < 1)
                        color[pivint] = lvalNivelBajo + (lvalNivelAlto - lvalNivelBajo) * lavvalTonos[pivint] * 6.0;
                    else if ((2.0 * lavvalTonos[pivint]) < 1)
                        color[pivint] = lvalNivelAlto;
                    else if ((3.0 * lavvalTonos[pivint]) < 2)
                        color[pivint] = lvalNivelBajo + (lvalNivelAlto - lvalNivelBajo) * ((0.666666666666667) - lavvalTonos[pivint] ) * 6.0;
                    else
                        color[pivint] = lvalNivelBajo;
                }
                r = color[0];
                g = color[1];
                b = color[2];
            }
            // Only values above 1 are capped here; no lower bound is applied.
            if (r > 1) r = 1;
            if (g > 1) g = 1;
            if (b > 1) b = 1;

            // The int casts truncate, so a channel of 0.5 becomes 127, not 128. The three-argument
            // FromArgb always yields full alpha.
            return Color.FromArgb((int)(255.0 * r),
                                  (int)(255.0 * g),
                                  (int)(255.0 * b));
        }
        #endregion

        #region GetColor
        /// <summary>
        /// Converts the color to HSL with hue scaled from degrees to 0..1, saturation halved and
        /// brightness raised by 2.5%. It rebuilds the color through HSL2RGB and multiplies every
        /// channel by vivvalLuminance. Any alpha in vioColor is lost.
        /// </summary>
        public static Color GetColor(double vivvalLuminance, Color vioColor)
        {
            // Hue: Stands for the basic color of light, such as red, green, orange, etc. Regardless of how bright or dark it's, it's still red, if it's red.
            // Saturation: Stands for the intensity of the color. Colors with low saturation seems to be gray. With high saturation the color seems clear. 
            // Luminance: Stands for the brightness of the color. Dark colors have low luminance and bright colors have high luminance.

            // https://en.wikipedia.org/wiki/HSL_and_HSV


            // Conversión de HSL a RGB
            Color pioClrBase = HSL2RGB(vioColor.GetHue() / (360.0), vioColor.GetSaturation() / 2.0, vioColor.GetBrightness() * 1.025);

            // Escalado por luminancia
            double pivdblR = pioClrBase.R * vivvalLuminance;
            double pivdblG = pioClrBase.G * vivvalLuminance;
            double pivdblB = pioClrBase.B * vivvalLuminance;

            // Channels are capped at 255 after scaling. For example, a channel of 220 with a
            // factor of 1.2 gives 264, which becomes 255.
            if (pivdblR > 255.0) pivdblR = 255.0;
            if (pivdblG > 255.0) pivdblG = 255.0;
            if (pivdblB > 255.0) pivdblB = 255.0;

            // The casts truncate any fraction left by the scaling.
            return Color.FromArgb((int)pivdblR, (int)pivdblG, (int)pivdblB);
        }
        #endregion




        #region RoundedRect
        /// <summary>
        /// Traces the outline clockwise from the top-left corner. Each corner flagged in vieCorners
        /// gets a quarter arc of the given radius. An unflagged corner gets two lines that meet at
        /// the rectangle's corner point. The caller owns and must dispose of the returned path.
        /// </summary>
        public static GraphicsPath RoundedRect(RectangleF vioRect,
                                               int vivnumCornerRadious,
                                               eCorners vieCorners)
        {
            GraphicsPath pioPath = new GraphicsPath();
            float x = vioRect.X;
            float y = vioRect.Y;
            float w = vioRect.Width;
            float h = vioRect.Height;

            // Every straight edge runs between points inset by the radius, so arc ends and
            // square-corner lines join into one continuous figure. For a 100 by 40 rectangle at
            // the origin with radius 10, the top edge runs from x 10 to x 90.
            pioPath.StartFigure();
            // Each flag is tested on its own, so any combination of corners, including none, can
            // be rounded.
            if ((vieCorners & eCorners.TopLeft) == eCorners.TopLeft)
                pioPath.AddArc(new RectangleF(x, y, 2 * vivnumCornerRadious, 2 * vivnumCornerRadious), 180, 90);
            else
            {
                pioPath.AddLine(new PointF(x, y + vivnumCornerRadious), new PointF(x, y));
                pioPath.AddLine(new PointF(x, y), new PointF(x + vivnumCornerRadious, y));
            }
            pioPath.AddLine(new PointF(x + vivnumCornerRadious, y), new PointF(x + w - vivnumCornerRadious, y));


            if ((vieCorners & eCorners.TopRight) == eCorners.TopRight)
                pioPath.AddArc(new RectangleF(x + w - 2 * vivnumCornerRadious, y, 2 * vivnumCornerRadious, 2 * vivnumCornerRadious), 270, 90);
            else
            {
                pioPath.AddLine(new PointF(x + w - vivnumCornerRadious, y), new PointF(x + w, y));
                pioPath.AddLine(new PointF(x + w, y), new PointF(x + w, y + vivnumCornerRadious));
            }
            pioPath.AddLine(new PointF(x + w, y + vivnumCornerRadious), new PointF(x + w, y + h - vivnumCornerRadious));

            if ((vieCorners & eCorners.BottomRight) == eCorners.BottomRight)
                pioPath.AddArc(new RectangleF(x + w - 2 * vivnumCornerRadious, y + h - 2 * vivnumCornerRadious,
                        2 * vivnumCornerRadious, 2 * vivnumCornerRadious), 0, 90);
            else
            {
                pioPath.AddLine(new PointF(x + w, y + h - vivnumCornerRadious), new PointF(x + w, y + h));
                pioPath.AddLine(new PointF(x + w, y + h), new PointF(x + w - vivnumCornerRadious, y + h));
            }
            pioPath.AddLine(new PointF(x + w - vivnumCornerRadious, y + h), new PointF(x + vivnumCornerRadious, y + h));

            if ((vieCorners & eCorners.BottomLeft) == eCorners.BottomLeft)
                pioPath.AddArc(new RectangleF(x, y + h - 2 * vivnumCornerRadious, 2 * vivnumCornerRadious, 2 * vivnumCornerRadious), 90, 90);
            else
            {
                pioPath.AddLine(new PointF(x + vivnumCornerRadious, y + h), new PointF(x, y + h));
                pioPath.AddLine(new PointF(x, y + h), new PointF(x, y + h - vivnumCornerRadious));
            }
            pioPath.AddLine(new PointF(x, y + h - vivnumCornerRadious), new PointF(x, y + vivnumCornerRadious));
            // Joins the last edge back to the start of the first corner.
            pioPath.CloseFigure();

            return pioPath;
        }
        #endregion



        #region DrawRoundRectangle
        /// <summary>
        /// Strokes a rectangle with all four corners rounded, where d is the corner diameter.
        /// GraphicsPath links each arc to the previous one with a straight segment, so no edge
        /// lines are added.
        /// </summary>
        public static void DrawRoundRectangle(Graphics g, Pen pen, Rectangle rectangle, float radius)
        {
            float d = radius * 2.0F;
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(rectangle.X, rectangle.Y, d, d, 180, 90);
            gp.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y, d, d, 270, 90);
            gp.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y + rectangle.Height - d, d, d, 0, 90);
            gp.AddArc(rectangle.X, rectangle.Y + rectangle.Height - d, d, d, 90, 90);
            gp.CloseFigure();
            g.DrawPath(pen, gp);
            // The path is used only for this call and is released right after drawing.
            gp.Dispose();
        }
        #endregion

        #region FillRoundRectangle
        /// <summary>
        /// Same outline as DrawRoundRectangle, but filled with the brush instead of stroked.
        /// </summary>
        public static void FillRoundRectangle(Graphics g, Brush brush, Rectangle rectangle, float radius)
        {
            float d = radius * 2.0F;
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(rectangle.X, rectangle.Y, d, d, 180, 90);
            gp.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y, d, d, 270, 90);
            gp.AddArc(rectangle.X + rectangle.Width - d, rectangle.Y + rectangle.Height - d, d, d, 0, 90);
            gp.AddArc(rectangle.X, rectangle.Y + rectangle.Height - d, d, d, 90, 90);
            gp.CloseFigure();
            g.FillPath(brush, gp);
            gp.Dispose();
        }
        #endregion
    }
}
